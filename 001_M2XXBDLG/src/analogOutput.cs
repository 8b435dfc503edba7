/*
 * Keeps the shared analog port table for expansion modules and for up to two cartridges, as lists
 * of AnalogValue entries reached through one lazily built instance. Callers first size each module
 * or cartridge with the append methods, which fill slots in call order. Later calls read and write
 * a port's value, its min and max range, and its enabled flag by offset and port index. Each
 * accessor checks that the offset is below capacity, that the slot has been appended and that the
 * port is below the list's count. When a check fails, writes do nothing and reads return 0 or
 * false.
 */
using System;
using System.Collections;
using System.Linq;

class AnalogOutput
{

	/// <summary>
	/// Single shared instance, created on the first getInstance call; SelectedOutput reads ranges
	/// and values through it.
	/// </summary>
	private static AnalogOutput instance = null;

	/// <summary>
	/// One list per expansion module slot, indexed by zero-based module offset; a slot stays null
	/// until appendModule reaches it.
	/// </summary>
	ArrayList[] expModules;
	/// <summary>
	/// Same layout as expModules, but for cartridges, with two slots.
	/// </summary>
	ArrayList[] cartridges;

	/// <summary>
	/// Count of filled module slots, which is also the index the next appendModule call fills.
	/// </summary>
	int appendedModules;
	int maxModulesNumber;

	int appendedCartridges;
	int maxCartridgesNumber;

	/// <summary>
	/// Module capacity is taken from HwConfigurationXml.ModulesCount at construction and is not
	/// read again; cartridge capacity is fixed at two.
	/// </summary>
	private AnalogOutput()
	{
		int modulesCount = HwConfigurationXml.ModulesCount;
		maxModulesNumber = modulesCount;
		appendedModules = 0;
		expModules = new ArrayList[modulesCount];

		maxCartridgesNumber = 2;
		appendedCartridges = 0;
		cartridges = new ArrayList[2];
	}

	/// <summary>
	/// Builds the instance on the first call and returns that same one afterwards, so every caller
	/// shares one table.
	/// </summary>
	public static AnalogOutput getInstance()
	{
		if (instance == null)
		{
			instance = new AnalogOutput();
		}
		return instance;
	}

	/// <summary>
	/// Fills the next free module slot with moduleInputsNumber fresh AnalogValue entries; once all
	/// slots are filled, further calls are ignored. A count of zero or less still uses up a slot
	/// and leaves it with an empty list, so getNumberOfModules grows while every port access on
	/// that slot misses.
	/// </summary>
	public void appendModule(int moduleInputsNumber)
	{
		if (appendedModules < maxModulesNumber)
		{
			expModules[appendedModules] = new ArrayList();
			if (0 < moduleInputsNumber)
			{
				int analogInputIdx = moduleInputsNumber;
				// Counts down from the requested number, so an argument of 3 adds three entries,
				// for ports 0, 1 and 2.
				do
				{
					AnalogValue analogValue = new AnalogValue(0, 511, 0, false);
					expModules[appendedModules].Add(analogValue);
					analogInputIdx = analogInputIdx - 1;
				} while (analogInputIdx > 0);
			}
			appendedModules = appendedModules + 1;
		}
		return;
	}

	/// <summary>
	/// Same as appendModule but for cartridge slots, so a third call is ignored.
	/// </summary>
	public void appendCartridge(int numberOfOutputs)
	{
		if (appendedCartridges < maxCartridgesNumber)
		{
			cartridges[appendedCartridges] = new ArrayList();
			if (0 < numberOfOutputs)
			{
				int analogInputIdx = numberOfOutputs;
				do
				{
					AnalogValue analogValue = new AnalogValue(0, 511, 0, false);
					cartridges[appendedCartridges].Add(analogValue);
					analogInputIdx = analogInputIdx - 1;
				} while (analogInputIdx > 0);
			}
			appendedCartridges = appendedCartridges + 1;
		}
		return;
	}

	public void writeModulePort(int moduleOffset, int port, int value)
	{
		// The three checks run left to right, so the array is indexed only after the offset is
		// known to be below capacity, and the list is touched only when the slot is filled.
		if (moduleOffset < maxModulesNumber && expModules[moduleOffset] != null && port < expModules[moduleOffset].Count)
		{
			(expModules[moduleOffset][port] as AnalogValue).Value = value;
		}
		return;
	}

	/// <summary>
	/// Returns 0 for any lookup that misses, which a caller cannot tell apart from a stored value
	/// of 0.
	/// </summary>
	public int readModulePort(int moduleOffset, int port)
	{
		if (moduleOffset < maxModulesNumber && expModules[moduleOffset] != null && port < expModules[moduleOffset].Count)
		{
			return (expModules[moduleOffset][port] as AnalogValue).Value;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Sets the lower range bound stored with the port; SelectedOutput copies the bounds when it is
	/// built, so outputs created earlier do not see a change made here.
	/// </summary>
	public void writeModulePortMinRange(int moduleOffset, int port, int value)
	{
		if (moduleOffset < maxModulesNumber && expModules[moduleOffset] != null && port < expModules[moduleOffset].Count)
		{
			(expModules[moduleOffset][port] as AnalogValue).minRange = value;
		}
		return;
	}

	public void writeModulePortMaxRange(int moduleOffset, int port, int value)
	{
		if (moduleOffset < maxModulesNumber && expModules[moduleOffset] != null && port < expModules[moduleOffset].Count)
		{
			(expModules[moduleOffset][port] as AnalogValue).maxRange = value;
		}
		return;
	}

	public int readModulePortMinRange(int moduleOffset, int port)
	{
		if (moduleOffset < maxModulesNumber && expModules[moduleOffset] != null && port < expModules[moduleOffset].Count)
		{
			return (expModules[moduleOffset][port] as AnalogValue).minRange;
		}
		else
		{
			return 0;
		}
	}

	public int readModulePortMaxRange(int moduleOffset, int port)
	{
		if (moduleOffset < maxModulesNumber && expModules[moduleOffset] != null && port < expModules[moduleOffset].Count)
		{
			return (expModules[moduleOffset][port] as AnalogValue).maxRange;
		}
		else
		{
			return 0;
		}
	}

	public void writeCartridgePort(int cartridgeOffset, int port, int value)
	{
		if (cartridgeOffset < maxCartridgesNumber && cartridges[cartridgeOffset] != null && port < cartridges[cartridgeOffset].Count)
		{
			(cartridges[cartridgeOffset][port] as AnalogValue).Value = value;
		}
		return;
	}

	public int readCartridgePort(int cartridgeOffset, int port)
	{
		if (cartridgeOffset < maxCartridgesNumber && cartridges[cartridgeOffset] != null && port < cartridges[cartridgeOffset].Count)
		{
			return (cartridges[cartridgeOffset][port] as AnalogValue).Value;
		}
		else
		{
			return 0;
		}
	}

	public void writeCartridgePortMinRange(int cartridgeOffset, int port, int minRange)
	{
		if (cartridgeOffset < maxCartridgesNumber && cartridges[cartridgeOffset] != null && port < cartridges[cartridgeOffset].Count)
		{
			(cartridges[cartridgeOffset][port] as AnalogValue).minRange = minRange;
		}
		return;
	}

	public void writeCartridgePortMaxRange(int cartridgeOffset, int port, int maxRange)
	{
		if (cartridgeOffset < maxCartridgesNumber && cartridges[cartridgeOffset] != null && port < cartridges[cartridgeOffset].Count)
		{
			(cartridges[cartridgeOffset][port] as AnalogValue).maxRange = maxRange;
		}
		return;
	}

	public int readCartridgePortMinRange(int cartridgeOffset, int port)
	{
		if (cartridgeOffset < maxCartridgesNumber && cartridges[cartridgeOffset] != null && port < cartridges[cartridgeOffset].Count)
		{
			return (cartridges[cartridgeOffset][port] as AnalogValue).minRange;
		}
		else
		{
			return 0;
		}
	}

	public int readCartridgePortMaxRange(int cartridgeOffset, int port)
	{
		if (cartridgeOffset < maxCartridgesNumber && cartridges[cartridgeOffset] != null && port < cartridges[cartridgeOffset].Count)
		{
			return (cartridges[cartridgeOffset][port] as AnalogValue).maxRange;
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Number of ports in a module slot, or 0 when the offset is not below capacity or the slot was
	/// never appended.
	/// </summary>
	public int getModuleLength(int moduleOffset)
	{
		int result = 0;
		if (moduleOffset < maxModulesNumber && expModules[moduleOffset] != null)
		{
			result = expModules[moduleOffset].Count;
		}
		return result;
	}

	/// <summary>
	/// Counts appended modules, which can be fewer than the configured capacity.
	/// </summary>
	public int getNumberOfModules()
	{
		return appendedModules;
	}

	/// <summary>
	/// Enabling is one-way in this class: no method sets the flag back to false.
	/// </summary>
	public void enableModulePort(int moduleOffset, int port)
	{
		if (moduleOffset < maxModulesNumber && expModules[moduleOffset] != null && port < expModules[moduleOffset].Count)
		{
			(expModules[moduleOffset][port] as AnalogValue).Enabled = true;
		}
		return;
	}

	/// <summary>
	/// Returns false both for a disabled port and for a lookup that misses.
	/// </summary>
	public bool getModulePortEnabledStatus(int moduleOffset, int port)
	{
		bool result = false;
		if (moduleOffset < maxModulesNumber && expModules[moduleOffset] != null && port < expModules[moduleOffset].Count)
		{
			result = (expModules[moduleOffset][port] as AnalogValue).Enabled;
		}
		return result;
	}

	/// <summary>
	/// Cartridge counterpart of getModuleLength, with the same zero result on a miss.
	/// </summary>
	public int getCartridgeLength(int cartridgeOffset)
	{
		int result = 0;
		if (cartridgeOffset < maxCartridgesNumber && cartridges[cartridgeOffset] != null)
		{
			result = cartridges[cartridgeOffset].Count;
		}
		return result;
	}

	public int getNumberOfCartridges()
	{
		return appendedCartridges;
	}

	public void enableCartridgePort(int cartridgeOffset, int port)
	{
		if (cartridgeOffset < maxCartridgesNumber && cartridges[cartridgeOffset] != null && port < cartridges[cartridgeOffset].Count)
		{
			(cartridges[cartridgeOffset][port] as AnalogValue).Enabled = true;
		}
		return;
	}

	public bool getCartridgePortEnabledStatus(int cartridgeOffset, int port)
	{
		bool result = false;
		if (cartridgeOffset < maxCartridgesNumber && cartridges[cartridgeOffset] != null && port < cartridges[cartridgeOffset].Count)
		{
			result = (cartridges[cartridgeOffset][port] as AnalogValue).Enabled;
		}
		return result;
	}

}
