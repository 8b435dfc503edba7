/*
 * Describes one output picked by name, parsing an address such as %QW2.5 or %Q0.3 into a module
 * offset and a port, and working out whether it sits on the CPU, an expansion module or a
 * cartridge. Analog outputs copy their range bounds from the shared AnalogOutput table when they
 * are constructed. Values are read fresh on each getOutputValue call from DiscreteOutput or
 * AnalogOutput. Instances sort by name through CompareTo.
 */
using System;

class SelectedOutput : IComparable
{
	DiscreteOutput discOutput = null;
	AnalogOutput analogOutput = null;

	string _name;
	bool _isDigital;
	DEV_TYPE _type;
	int _module_offset;
	int _port;
	int _rowIndex;
	int _maxAnalogRange;
	int _minAnalogRange;

	public string name
	{
		get { return _name; }
		set { _name = value; }
	}

	public bool isDigital
	{
		get { return _isDigital; }
		set { _isDigital = value; }
	}

	public DEV_TYPE Type
	{
		get { return _type; }
		set { _type = value; }
	}

	public int moduleOffset
	{
		get { return _module_offset; }
		set { _module_offset = value; }
	}

	public int port
	{
		get { return _port; }
		set { _port = value; }
	}

	public int rowIndex
	{
		get { return _rowIndex; }
		set { _rowIndex = value; }
	}

	public int MaxAnalogRange
	{
		get { return _maxAnalogRange; }
		set { _maxAnalogRange = value; }
	}
	public int MinAnalogRange
	{
		get { return _minAnalogRange; }
		set { _minAnalogRange = value; }
	}

	/// <summary>
	/// Expects a name with a dot between two integers; a name with no dot, or with parts that are
	/// not numbers, makes the indexing or Convert.ToInt32 throw.
	/// </summary>
	public SelectedOutput(string name, int rowIndex)
	{
		discOutput = DiscreteOutput.getInstance();
		analogOutput = AnalogOutput.getInstance();
		string[] outName;
		outName = name.Split('.');
		int module_offset;
		int port;
		bool isDigital;
		string QString;
		// %QW is tested first because every %QW name also contains %Q; stripping only %Q from %QW2
		// would leave W2, and Convert would then fail.
		if (outName[0].Contains("%QW"))
		{
			QString = "%QW";
			isDigital = false;
		}
		else
		{
			QString = "%Q";
			isDigital = true;
		}
		outName[0] = outName[0].Replace(QString, "");
		module_offset = Convert.ToInt32(outName[0]);
		port = Convert.ToInt32(outName[1]);

		this._name = name;
		this._isDigital = isDigital;
		this._module_offset = module_offset;
		this._port = port;
		this._rowIndex = rowIndex;
		// Module offset 0 means the CPU side, where ports of 100 and above name a cartridge:
		// %QW0.203 is cartridge 2, port 3, and %Q0.7 is CPU port 7.
		if (module_offset > 0)
		{
			// output on expansion module
			this._type = DEV_TYPE.IOMODULE;
		}
		else if (port < 100)
		{
			// output on cpu
			this._type = DEV_TYPE.CPU;
		}
		else
		{
			// output on cartridge
			this._type = DEV_TYPE.CARTRIDGE;
		}

		// get the analog range of this output
		if (isDigital)
		{
			_maxAnalogRange = 0;
			_minAnalogRange = 0;
		}
		else
		{
			// An analog CPU output takes the default branch and keeps both bounds at 0.
			switch (_type)
			{
				case DEV_TYPE.IOMODULE:
					// Address offsets are one-based while the table is zero-based, so %QW2.5 reads
					// module slot 1, port 5.
					int module_idx = module_offset - 1;
					this._maxAnalogRange = analogOutput.readModulePortMaxRange(module_idx, port);
					this._minAnalogRange = analogOutput.readModulePortMinRange(module_idx, port);
					break;
				case DEV_TYPE.CARTRIDGE:
					int cartridge_idx;
					int cartridge_port_idx;
					// Worked through for port 203: tmp is 2, cartridge slot is 1 and cartridge
					// port is 3.
					int tmp = port / 100;
					cartridge_idx = tmp - 1;
					cartridge_port_idx = port - tmp * 100;
					this._maxAnalogRange = analogOutput.readCartridgePortMaxRange(cartridge_idx, cartridge_port_idx);
					this._minAnalogRange = analogOutput.readCartridgePortMinRange(cartridge_idx, cartridge_port_idx);
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Orders by the name string using String.Compare. This instance sorts before null, and an
	/// object of any other exact type, including a subclass, throws.
	/// </summary>
	public int CompareTo(object obj) 
	{
		if (obj == null)
		{
			return -1;
		}

		// If they are the same type, compare the names.
		// Otherwise, throw an exception
		if (obj.GetType() == typeof(SelectedOutput))
		{
			string outName = ((SelectedOutput)obj).name;
			return String.Compare(this._name, outName);
		}
		else
		{
			throw new ArgumentException("object is not a SelectedOutput");
		}
	
	}

	/// <summary>
	/// Reads the current state on every call instead of caching it. A digital output yields 1 or 0.
	/// Combinations with no branch, such as a digital cartridge or an analog CPU output, return 0,
	/// and so does any table lookup that misses.
	/// </summary>
	public int getOutputValue()
	{
		int outVal = 0;
		if (this._isDigital)
		{
			switch (this._type)
			{
				case DEV_TYPE.IOMODULE:
					int port = this._port;
					int module_offset = this._module_offset;
					outVal = discOutput.readModuleBit(module_offset - 1, port) ? 1 : 0;
					break;
				case DEV_TYPE.CPU:
					int out_port = this._port;
					outVal = discOutput.readCpuBit(out_port) ? 1 : 0;
					break;
				default:
					break;
			}
		}
		else
		{
			int cartridge_port_idx;
			int cartridge_idx;
			int analogAddress;
			switch (this._type)
			{
				case DEV_TYPE.IOMODULE:
					int modulePort = this._port;
					int module_offset = this._module_offset;
					outVal = analogOutput.readModulePort(module_offset - 1, modulePort);
					break;
				case DEV_TYPE.CARTRIDGE:
					analogAddress = this._port;
					int tempValue = analogAddress;
					int tempValue2 = analogAddress;
					cartridge_idx = tempValue / 100;
					// Same split as in the constructor: 203 gives cartridge_idx 2 and port 3, and
					// slot 2 - 1 = 1 is then read.
					cartridge_port_idx = tempValue2 - (tempValue / 100) * 100;
					outVal = analogOutput.readCartridgePort(cartridge_idx - 1, cartridge_port_idx);
					break;
				default:
					break;
			}
		}

		return outVal;
	}
}
