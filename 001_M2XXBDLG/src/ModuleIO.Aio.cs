/*
 * Reads a device-description XML to size the CPU's I/O, holds range-limited analog channel values
 * for the CPU, expansion modules and cartridges, and classifies a cartridge from its own
 * description file. CpuConfiguration loads the CPU file once in its constructor and derives input,
 * output, analog and cartridge-slot counts. As a side effect it writes the digital counts into
 * Module1.i_max and Module1.o_max. AnalogInput is a lazily created single instance whose arrays
 * are sized from HwConfigurationXml.ModulesCount on the first getInstance call, so that value has
 * to be in place before then. Each channel is an AnalogValue, which clamps writes to its range and
 * hides its value while disabled. CartridgeConf opens a per-cartridge file under
 * HwConfigurationXml.CatalogDirectory and derives port count, type and direction from its text.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

/// <summary>
/// Parses one CPU device-description file; every count is fixed in the constructor and exposed
/// read-only afterwards.
/// </summary>
class CpuConfiguration
{
    #region Helper functions
    /// <summary>
    /// Returns the inner text of the first node matching xpath, using the ns prefix, or an empty
    /// string when nothing matches, so callers see a missing key as "".
    /// </summary>
    String getInnerTextFromNode(String xpath)
    {
        String innerText = "";
        XmlNode cnode = doc.DocumentElement.SelectSingleNode(xpath, nsmgr);
        if (cnode != null)
            innerText = cnode.InnerText;

        return innerText;
    }

    /// <summary>
    /// Keeps only the text before the first space and parses it, e.g. "16 inputs" gives 16; text
    /// without a leading number makes Convert.ToInt32 throw FormatException.
    /// </summary>
    int toInt(String str)
    {
        int spaceIndex = str.IndexOf(' ');
        if (spaceIndex != -1)
            str = str.Remove(spaceIndex);
        return Convert.ToInt32(str);
    }
    #endregion

	/// <summary>
	/// Loaded document and namespace table, kept as fields so getInnerTextFromNode can query them
	/// after the constructor.
	/// </summary>
	private XmlDocument doc;
	private XmlNamespaceManager nsmgr;

    int digInputsCount;
    int digOutputsCount;
    int anInputsCount;
    int cartSlotsCount;

	public CpuConfiguration(String xmlFile)
	{
        String DeviceDescriptionString, outputString, anInputString, analogInputsText;

        Regex reg = null;
        Match match = null;

        doc = new XmlDocument();
        // With XmlResolver null, Load does not resolve external entities or DTD references named
        // in the file.
        doc.XmlResolver = null;
        doc.Load(xmlFile);
        nsmgr = new XmlNamespaceManager(doc.NameTable);
        // Every XPath below uses the ns prefix, so it has to be bound to the namespace the
        // description files declare, or no query matches.
        nsmgr.AddNamespace("ns", "http://www.3s-software.com/schemas/DeviceDescription-1.0.xsd");

        // The description string's identifier is the file name without extension plus
        // ".DeviceDescription", e.g. C:\cat\Foo.xml looks up Foo.DeviceDescription.
        String cpuText = Path.GetFileNameWithoutExtension(xmlFile) + ".DeviceDescription";

        // Accepts en-GB or en text; a missing string gives "", which skips the regex and leaves
        // match null so the fallback below runs.
        DeviceDescriptionString = getInnerTextFromNode
        (
            @"//ns:Strings/ns:Language[@lang='en-GB' or @lang='en']/ns:String[@identifier='" + cpuText + "']"
        );

        if(DeviceDescriptionString.Length != 0)
        {
            // Captures the single digit 1 or 2 before " analog input", e.g. "... 2 analog inputs
            // ..." yields 2.
            reg = new Regex("(?<inputs>[1-2]) analog input");
            match = reg.Match(DeviceDescriptionString);
        }

        if((match != null) && match.Success)
        {
            analogInputsText = reg.Match(DeviceDescriptionString).Result("${inputs}");

            int spaceIndex = analogInputsText.IndexOf(' ');
            if (spaceIndex != -1)
                analogInputsText = analogInputsText.Remove(spaceIndex);

            anInputsCount = Convert.ToInt32(analogInputsText);
        }
        else
        {
            // Fallback when no analog count is found: a FormatKey equal to Book in any case means
            // 2 analog inputs, and any other or missing value means 0. This lookup reads en-GB
            // only.
            DeviceDescriptionString = getInnerTextFromNode(@"//ns:Strings/ns:Language[@lang='en-GB']/ns:String[@identifier='FormatKey']");
            
            if (String.Compare(DeviceDescriptionString, "Book", true) == 0)
                anInputsCount = 2;
            else
                anInputsCount = 0;
        }

        // InputKey carries the digital input count as its leading token, e.g. "14 inputs" gives
        // 14; if the key is missing, the empty string makes Convert.ToInt32 throw FormatException
        // and the constructor fails.
        anInputString = getInnerTextFromNode(@"//ns:Strings/ns:Language[@lang='en-GB']/ns:String[@identifier='InputKey']");

        int inputSpaceIndex = anInputString.IndexOf(' ');
        if (inputSpaceIndex != -1)
            anInputString = anInputString.Remove(inputSpaceIndex);

        int tempInputs = Convert.ToInt32(anInputString);

        digInputsCount = tempInputs;
        // The count also goes into Module1.i_max, narrowed to a byte, so constructing this class
        // changes that shared value.
        Module1.i_max = (byte) tempInputs;

        // Same parsing as the inputs, from OutputKey; the result also goes into Module1.o_max as a
        // byte.
        outputString = getInnerTextFromNode(@"//ns:Strings/ns:Language[@lang='en-GB']/ns:String[@identifier='OutputKey']");

        int outputSpaceIndex = outputString.IndexOf(' ');
        if (outputSpaceIndex != -1)
            outputString = outputString.Remove(outputSpaceIndex);
        
        int tempOutputs = Convert.ToInt32(outputString);

        digOutputsCount = tempOutputs;
        Module1.o_max = (byte) tempOutputs;

        // Cartridge_2 is tested first, so a file declaring both fixed cartridge modules counts 2
        // slots; neither module gives 0.
        if (doc.DocumentElement.SelectSingleNode(@"//ns:Fixed/ns:Module[@basename='Cartridge_2']", nsmgr) != null)
            cartSlotsCount = 2;
        else if (doc.DocumentElement.SelectSingleNode(@"//ns:Fixed/ns:Module[@basename='Cartridge_1']", nsmgr) != null)
            cartSlotsCount = 1;
        else
            cartSlotsCount = 0;
	}

    public int DigitalInputsCount
    {
        get { return digInputsCount; }
    }

    public int DigitalOutputsCount
    {
        get { return digOutputsCount; }
    }

    public int AnalogInputsCount
    {
        get { return anInputsCount; }
    }
    
	public int CartridgeSlotsCount
    {
        get { return cartSlotsCount; }
    }
}

/// <summary>
/// One analog channel: while disabled, reads return 0 and writes are dropped; while enabled, writes
/// are clamped to minRange and maxRange.
/// </summary>
class AnalogValue
{
    int value;

    public int maxRange { get; set; }
    public int minRange { get; set; }
    public bool Enabled { get; set; }

    public int Value
    {
        get
        {
            int ReturnValue = 0;

            if (Enabled)
                ReturnValue = value;

            return ReturnValue;
        }

        set
        {
            // The minimum is tested first. With min 0 and max 1000, a write of -5 stores 0, 1200
            // stores 1000 and 400 stores 400. If minRange exceeds maxRange, values below min store
            // min and all others store max.
            if (Enabled)
            {
                int MinCopy = minRange;

                if (value < MinCopy)
                    this.value = MinCopy;
                else
                {
                    int MaxCopy = maxRange;
                    if (value > MaxCopy)
                        this.value = MaxCopy;
                    else
                        this.value = value;
                }
            }
        }
    }

    /// <summary>
    /// The initial value is stored as given, without clamping or an Enabled check, so it can lie
    /// outside the range until the next enabled write.
    /// </summary>
    public AnalogValue(int minRange, int maxRange, int value, bool enabled)
    {
        this.minRange = minRange;
        this.maxRange = maxRange;
        this.value = value;
        this.Enabled = enabled;
    }
}

/// <summary>
/// Analog channels for the CPU, each appended expansion module and up to two cartridges; modules
/// and cartridges are addressed by the order they were appended.
/// </summary>
class AnalogInput
{
    static AnalogInput instance;
    /// <summary>
    /// One ArrayList of AnalogValue per appended module, in append order; slots not yet appended
    /// stay null.
    /// </summary>
    ArrayList[] expModules;
    AnalogValue[] cpu;
    ArrayList[] cartridges;

    int appendedModules, maxModulesNumber;
    int appendedCartridges, maxCartridgesNumber;

    /// <summary>
    /// Private, so instances come only from getInstance; module capacity is read once from
    /// HwConfigurationXml.ModulesCount, and cartridge capacity is fixed at 2.
    /// </summary>
    AnalogInput()
    {
        maxModulesNumber = HwConfigurationXml.ModulesCount;
        appendedModules = 0;
        expModules = new ArrayList[HwConfigurationXml.ModulesCount];
        maxCartridgesNumber = 2;
        appendedCartridges = 0;
        cartridges = new ArrayList[2];
    }

    /// <summary>
    /// Creates the instance on the first call, without locking, and returns that same instance on
    /// every later call.
    /// </summary>
    public static AnalogInput getInstance()
    {
        if (instance == null)
            instance = new AnalogInput();
        return instance;
    }

    //Cpu
    public void addCpu(int inputsNumber)
    {
        int i;

        // Replaces any earlier CPU array, so values and ranges set before a second call are lost.
        // CPU channels start enabled with range 0 to 1000, unlike module and cartridge channels.
        cpu = new AnalogValue[inputsNumber];

        for (i = 0; i < inputsNumber; i++)
            cpu[i] = new AnalogValue(0, 1000, 0, true);
    }

    //Module
    public void appendModule(int moduleInputsNumber)
    {
        // Calls beyond ModulesCount are ignored, so the n-th accepted call fills offset n-1.
        // Module channels start disabled with range 0 to 511 and read 0 until enableModulePort.
        if (appendedModules < maxModulesNumber)
        {
            expModules[appendedModules] = new ArrayList();
            for (int i = 0; i < moduleInputsNumber; i++)
            {
                AnalogValue analogValue = new AnalogValue(0, 511, 0, false);
                expModules[appendedModules].Add(analogValue);
            }
            appendedModules++;
        }
    }

    //Cartridge
    public void appendCartridge(int numberOfInputs)
    {
        // Same as appendModule, capped at two cartridges; a third call is ignored.
        if (appendedCartridges < maxCartridgesNumber)
        {
            cartridges[appendedCartridges] = new ArrayList();
            for (int i = 0; i < numberOfInputs; i++)
            {
                AnalogValue analogValue = new AnalogValue(0, 511, 0, false);
                cartridges[appendedCartridges].Add(analogValue);
            }
            appendedCartridges++;
        }
    }

    /// <summary>
    /// Writes go through AnalogValue.Value, so they are clamped, and dropped on a disabled channel;
    /// a port at or past the CPU count, or a CPU never added, is ignored.
    /// </summary>
    public void writeCpuPort(int port, int value)
    {
        if ((cpu != null) && (port < cpu.Length))
        {
            if (cpu[port] != null)
                cpu[port].Value = value;
        }
    }

    /// <summary>
    /// Returns 0 for a missing CPU, a port past the count or a disabled channel, so a 0 result
    /// cannot be told apart from a real zero reading.
    /// </summary>
    public int readCpuPort(int port)
    {
        if ((cpu != null) && (port < cpu.Length))
        {
            if (cpu[port] != null)
                return cpu[port].Value;
        }
        return 0;
    }

    /// <summary>
    /// Changing a range does not re-clamp the stored value; the new limit applies from the next
    /// write.
    /// </summary>
    public void writeCpuPortMinRange(int port, int value)
    {
        if ((cpu != null) && (port < cpu.Length))
        {
            if (cpu[port] != null)
                cpu[port].minRange = value;
        }
    }

    public void writeCpuPortMaxRange(int port, int value)
    {
        if ((cpu != null) && (port < cpu.Length))
        {
            if (cpu[port] != null)
                cpu[port].maxRange = value;
        }
    }

    public int readCpuPortMinRange(int port)
    {
        if ((cpu != null) && (port < cpu.Length))
        {
            if (cpu[port] != null)
                return cpu[port].minRange;
        }
        return 0;
    }

    public int readCpuPortMaxRange(int port)
    {
        if ((cpu != null) && (port < cpu.Length))
        {
            if (cpu[port] != null)
                return cpu[port].maxRange;
        }
        return 0;
    }

    /// <summary>
    /// An offset at or past the capacity, or a slot not yet appended, is ignored. Elements are cast
    /// with as, so each list is expected to hold only AnalogValue objects.
    /// </summary>
    public void writeModulePort(int moduleOffset, int port, int value)
    {
        if (moduleOffset >= maxModulesNumber)
            return;

        if (expModules[moduleOffset] != null)
        {
            if (port < expModules[moduleOffset].Count)
                (expModules[moduleOffset][port] as AnalogValue).Value = value;
        }
    }

    public int readModulePort(int moduleOffset, int port)
    {
        if (moduleOffset >= maxModulesNumber)
            return 0;

        if (expModules[moduleOffset] != null)
        {
            if (port < expModules[moduleOffset].Count)
                return (expModules[moduleOffset][port] as AnalogValue).Value;
        }
        return 0;
    }

    public void writeModulePortMinRange(int moduleOffset, int port, int minRange)
    {
        if (moduleOffset >= maxModulesNumber)
            return;

        if (expModules[moduleOffset] != null)
        {
            if (port < expModules[moduleOffset].Count)
                (expModules[moduleOffset][port] as AnalogValue).minRange = minRange;
        }
    }

    public void writeModulePortMaxRange(int moduleOffset, int port, int maxRange)
    {
        if (moduleOffset >= maxModulesNumber)
            return;

        if (expModules[moduleOffset] != null)
        {
            if (port < expModules[moduleOffset].Count)
                (expModules[moduleOffset][port] as AnalogValue).maxRange = maxRange;
        }
    }

    public int readModulePortMinRange(int moduleOffset, int port)
    {
        if (moduleOffset >= maxModulesNumber)
            return 0;

        if (expModules[moduleOffset] != null)
        {
            if (port < expModules[moduleOffset].Count)
                return (expModules[moduleOffset][port] as AnalogValue).minRange;
        }
        return 0;
    }

    public int readModulePortMaxRange(int moduleOffset, int port)
    {
        if (moduleOffset >= maxModulesNumber)
            return 0;

        if (expModules[moduleOffset] != null)
        {
            if (port < expModules[moduleOffset].Count)
                return (expModules[moduleOffset][port] as AnalogValue).maxRange;
        }
        return 0;
    }

    /// <summary>
    /// Cartridge accessors use the same offset, slot and port checks as the module ones, against a
    /// capacity of 2.
    /// </summary>
    public void writeCartridgePort(int cartridgeOffset, int port, int value)
    {
        if (cartridgeOffset >= maxCartridgesNumber)
            return;

        if (cartridges[cartridgeOffset] != null)
        {
            if (port < cartridges[cartridgeOffset].Count)
                (cartridges[cartridgeOffset][port] as AnalogValue).Value = value;
        }
    }

    public int readCartridgePort(int cartridgeOffset, int port)
    {
        if (cartridgeOffset >= maxCartridgesNumber)
            return 0;

        if (cartridges[cartridgeOffset] != null)
        {
            if (port < cartridges[cartridgeOffset].Count)
                return (cartridges[cartridgeOffset][port] as AnalogValue).Value;
        }
        return 0;
    }

    public void writeCartridgePortMinRange(int cartridgeOffset, int port, int minRange)
    {
        if (cartridgeOffset >= maxCartridgesNumber)
            return;

        if (cartridges[cartridgeOffset] != null)
        {
            if (port < cartridges[cartridgeOffset].Count)
                (cartridges[cartridgeOffset][port] as AnalogValue).minRange = minRange;
        }
    }

    public void writeCartridgePortMaxRange(int cartridgeOffset, int port, int maxRange)
    {
        if (cartridgeOffset >= maxCartridgesNumber)
            return;

        if (cartridges[cartridgeOffset] != null)
        {
            if (port < cartridges[cartridgeOffset].Count)
                (cartridges[cartridgeOffset][port] as AnalogValue).maxRange = maxRange;
        }
    }

    public int readCartridgePortMinRange(int cartridgeOffset, int port)
    {
        if (cartridgeOffset >= maxCartridgesNumber)
            return 0;

        if (cartridges[cartridgeOffset] != null)
        {
            if (port < cartridges[cartridgeOffset].Count)
                return (cartridges[cartridgeOffset][port] as AnalogValue).minRange;
        }
        return 0;
    }

    public int readCartridgePortMaxRange(int cartridgeOffset, int port)
    {
        if (cartridgeOffset >= maxCartridgesNumber)
            return 0;

        if (cartridges[cartridgeOffset] != null)
        {
            if (port < cartridges[cartridgeOffset].Count)
                return (cartridges[cartridgeOffset][port] as AnalogValue).maxRange;
        }
        return 0;
    }

    public int getCpuLength(){
        int len = 0;

        if (cpu != null)
            len = cpu.Length;

        return len;
    }

    /// <summary>
    /// Returns 0 both for an offset past capacity and for a slot not yet appended.
    /// </summary>
    public int getModuleLength(int moduleOffset)
    {
        int len = 0;

        if (moduleOffset >= maxModulesNumber)
            return 0;
        if (expModules[moduleOffset] != null)
            len = expModules[moduleOffset].Count;

        return len;
    }

    /// <summary>
    /// Counts accepted appends, which is also one more than the highest usable module offset.
    /// </summary>
    public int getNumberOfModules()
    {
        return appendedModules;
    }

    /// <summary>
    /// Module channels can only be enabled this way; AnalogInput has no method that disables them
    /// again.
    /// </summary>
    public void enableModulePort(int moduleOffset, int port)
    {
        if (moduleOffset >= maxModulesNumber)
            return;

        if (expModules[moduleOffset] != null)
        {
            if (port < expModules[moduleOffset].Count)
                (expModules[moduleOffset][port] as AnalogValue).Enabled = true;
        }
    }

    public bool getModulePortEnabledStatus(int moduleOffset, int port)
    {
        if (moduleOffset >= maxModulesNumber)
            return false;

        if (expModules[moduleOffset] != null)
        {
            if (port < expModules[moduleOffset].Count)
                return (expModules[moduleOffset][port] as AnalogValue).Enabled;
        }
        return false;
    }

    //Cartridge
    public int getCartridgeLength(int cartridgeOffset)
    {
        int len = 0;

        if (cartridgeOffset >= maxCartridgesNumber)
            return 0;
        if (cartridges[cartridgeOffset] != null)
            len = cartridges[cartridgeOffset].Count;

        return len;
    }

    public int getNumberOfCartridges()
    {
        return appendedCartridges;
    }

    /// <summary>
    /// Cartridge counterpart of enableModulePort; without this call, cartridge reads stay 0 and
    /// writes are dropped.
    /// </summary>
    public void enableCartridgePort(int cartridgeOffset, int port)
    {
        if (cartridgeOffset >= maxCartridgesNumber)
            return;

        if (cartridges[cartridgeOffset] != null)
        {
            if (port < cartridges[cartridgeOffset].Count)
                (cartridges[cartridgeOffset][port] as AnalogValue).Enabled = true;
        }
    }

    public bool getCartridgePortEnabledStatus(int cartridgeOffset, int port)
    {
        if (cartridgeOffset >= maxCartridgesNumber)
            return false;

        if (cartridges[cartridgeOffset] != null)
        {
            if (port < cartridges[cartridgeOffset].Count)
                return (cartridges[cartridgeOffset][port] as AnalogValue).Enabled;
        }
        return false;
    }
}

/// <summary>
/// One cartridge's port count, type and direction, derived from its description file in the
/// constructor; the property setters let callers replace them afterwards.
/// </summary>
class CartridgeConf
{
	String name;
	int nPorts;
	CARTRIDGE_PORT_DIRECTION direction;
	CARTRIDGE_TYPE type;

	#region Helper functions
	/// <summary>
	/// Same lookup as CpuConfiguration's helper, but the document and namespace table are passed in
	/// because this class does not keep them.
	/// </summary>
	String getInnerTextFromNode(String xpath, XmlDocument doc, XmlNamespaceManager nsmgr)
	{
		String innerText = "";
		XmlNode cnode = doc.DocumentElement.SelectSingleNode(xpath, nsmgr);
		if(cnode != null)
			innerText = cnode.InnerText;

		return innerText;
	}

	int toInt(String str)
	{
		int spaceIndex = str.IndexOf(' ');
		if(spaceIndex != -1)
			str = str.Remove(spaceIndex);
		return Convert.ToInt32(str);
	}
	#endregion

	#region Properties
	public String Name{
		get{return name;}
		set{name = value;}
	}

	public int NumberOfPorts{
		get{return nPorts;}
		set{nPorts = value;}
	}

	public CARTRIDGE_PORT_DIRECTION PortDirection{
		get{return direction;}
		set{direction = value;}
	}

	public CARTRIDGE_TYPE Type{
		get{return type;}
		set{type = value;}
	}
	#endregion

	public CartridgeConf(String name)
	{
		this.name = name;
		String DeviceDescriptionString, featureString;

		// Slashes become underscores, and this form is stored as Name and used for the file name,
		// e.g. "A/B" loads CatalogDirectory + "A_B.devdesc.xml". CatalogDirectory is concatenated
		// directly, so it has to end with a path separator.
		String cname = name.Replace("/", "_");

		this.name = cname;

		String xmlPath = HwConfigurationXml.CatalogDirectory + cname + ".devdesc.xml";

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(xmlPath);
		XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
		nsmgr.AddNamespace("ns", "http://www.3s-software.com/schemas/DeviceDescription-1.0.xsd");

		featureString = "";

		XmlNode cnode = doc.DocumentElement.SelectSingleNode(@"//ns:Strings/ns:Language[@lang='en-GB' or @lang='en']/ns:String[@identifier='FeaturesKey']", nsmgr);
		if (cnode != null)
			featureString = cnode.InnerText;

		DeviceDescriptionString = featureString;

		// An empty features string, or TBD in any case, means a cartridge with no ports, type NONE
		// and direction NONE, and skips all classification below.
		if (featureString.Length == 0 || String.Compare(featureString, "TBD", true) == 0)
        {
            nPorts = 0;
            direction = CARTRIDGE_PORT_DIRECTION.NONE;
            type = CARTRIDGE_TYPE.NONE;
            return;
        }

		// A features string that starts with a number gives the port count directly and is also
		// the text classified below, e.g. "2 inputs" gives 2 ports, type DIGITAL and direction
		// DIN.
		try
		{
			int n = toInt(featureString);
			nPorts = n;
        }
        catch(FormatException){
            // Without a leading number, both the port count and the text to classify come from the
            // DeviceDescription string, whose identifier is built from the name parameter as
            // passed in.
            DeviceDescriptionString = getInnerTextFromNode(@"//ns:Strings/ns:Language[@lang='en-GB' or @lang='en']/ns:String[@identifier='"+name+".DeviceDescription']", doc, nsmgr);
            // Captures the digit after "cartridge with ", e.g. "... cartridge with 2 outputs"
            // gives 2; with no match the port count is 0, but the description is still classified.
            Regex reg = new Regex("cartridge with (?<ports>[1-2]?) ");
            if(reg.Match(DeviceDescriptionString).Success){
                int n = toInt(reg.Match(DeviceDescriptionString).Result("${ports}"));

                nPorts = n;
            }
            else
                nPorts = 0;
        }

		#region Determine cartridge type
		// Contains is case-sensitive, so only lowercase "serial" selects SERIAL, with direction
		// NONE.
		if(DeviceDescriptionString.Contains("serial"))
		{
			type = CARTRIDGE_TYPE.SERIAL;
			direction = CARTRIDGE_PORT_DIRECTION.NONE;
			return;
		}
		else
		{
			// Text naming neither "DC sink/source" nor "Tr. Sink" is a plain digital cartridge.
			// Direction is DIN_DOUT when both "input" and "output" appear, DIN for input alone,
			// and DOUT in every other case, even when neither word is present.
			if(!DeviceDescriptionString.Contains("DC sink/source") && !DeviceDescriptionString.Contains("Tr. Sink"))
			{
				type = CARTRIDGE_TYPE.DIGITAL;
				if(DeviceDescriptionString.Contains("input") && DeviceDescriptionString.Contains("output"))
					direction = CARTRIDGE_PORT_DIRECTION.DIN_DOUT;
				else
					if(DeviceDescriptionString.Contains("input"))
						direction = CARTRIDGE_PORT_DIRECTION.DIN;
					else
						direction = CARTRIDGE_PORT_DIRECTION.DOUT;

				return;
			}
		}


		// Transistor cartridges: both words give sink/source with DIN_DOUT, input alone gives sink
		// with DIN, output alone gives source with DOUT. With neither word, type and direction are
		// not assigned and keep their field defaults.
		if(DeviceDescriptionString.Contains("input") && DeviceDescriptionString.Contains("output"))
		{
			type = CARTRIDGE_TYPE.TRANSISTOR_SINK_SOURCE;
			direction = CARTRIDGE_PORT_DIRECTION.DIN_DOUT;
		}
		else
			if(DeviceDescriptionString.Contains("input"))
			{
				type = CARTRIDGE_TYPE.TRANSISTOR_SINK;
				direction = CARTRIDGE_PORT_DIRECTION.DIN;
			}
			else
				if(DeviceDescriptionString.Contains("output"))
				{
					type = CARTRIDGE_TYPE.TRANSISTOR_SOURCE;
					direction = CARTRIDGE_PORT_DIRECTION.DOUT;
				}
		#endregion
	}
}
