/*
 * Keeps digital input and output images as bit arrays for the CPU, each appended expansion module
 * and up to two cartridges, and converts between those bits and packed bytes or 16-bit words.
 * DiscreteInput and DiscreteOutput are lazily created single instances sized from
 * HwConfigurationXml.ModulesCount at the first getInstance call. Modules and cartridges take
 * offsets in append order, and appends beyond capacity are ignored. Input bits are written one at
 * a time and read singly or packed, while output bits change only through the packed setters and
 * are read singly. In every packed form the lowest-numbered bit sits in the least significant
 * position, and bits past an array's length read as 0 and are never written.
 */
using System.Collections;

class DiscreteInput
{
    static DiscreteInput instance;
    BitArray[] expModules;
    BitArray cpu;
    BitArray[] cartridges;

    int appendedModules, maxModulesNumber;
    int appendedCartridges, maxCartridgesNumber;

    /// <summary>
    /// Private constructor; module capacity is read once from HwConfigurationXml.ModulesCount, and
    /// cartridge capacity is fixed at 2.
    /// </summary>
    DiscreteInput()
    {
        maxModulesNumber = HwConfigurationXml.ModulesCount;
        appendedModules = 0;
        expModules = new BitArray[HwConfigurationXml.ModulesCount];
        maxCartridgesNumber = 2;
        appendedCartridges = 0;
        cartridges = new BitArray[2];
    }

    /// <summary>
    /// Creates the instance on the first call, without locking; later calls return the same one.
    /// </summary>
    public static DiscreteInput getInstance()
    {
        if (instance == null)
            instance = new DiscreteInput();
        return instance;
    }

    //Cpu
    public void addCpu(int inputsNumber)
    {
	    // Replaces any previous CPU bits with a fresh all-false array of the given length.
	    cpu = new BitArray(inputsNumber, false);
    }

    //Module
    public void appendModule(int moduleInputsNumber)
    {
        // Calls past ModulesCount are dropped; the n-th accepted call owns offset n-1 and starts
        // all false.
        if (appendedModules < maxModulesNumber)
        {
            expModules[appendedModules] = new BitArray(moduleInputsNumber, false);
            appendedModules++;
        }
    }

    //Cartridge
    public void appendCartridge(int cartridgeInputsNumber)
    {
        if (appendedCartridges < maxCartridgesNumber)
        {
            cartridges[appendedCartridges] = new BitArray(cartridgeInputsNumber, false);
            appendedCartridges++;
        }
    }

    /// <summary>
    /// A bit at or beyond the array length, or a call before addCpu, is ignored.
    /// </summary>
    public void writeCpuBit(int bit, bool value)
    {
        if (cpu != null && bit < cpu.Count)
            cpu[bit] = value;
    }

    /// <summary>
    /// Returns false for a missing CPU or an out-of-range bit, the same as a cleared input.
    /// </summary>
    public bool readCpuBit(int bit)
    {
        if (cpu != null && bit < cpu.Count)
            return cpu[bit];
        else
            return false;
    }

    public void writeModuleBit(int moduleOffset, int bit, bool value)
    {
        if (moduleOffset >= maxModulesNumber)
            return;
        if (expModules[moduleOffset] != null)
        {
            if (bit < expModules[moduleOffset].Count)
                expModules[moduleOffset][bit] = value;
        }
    }

    public bool readModuleBit(int moduleOffset, int bit)
    {
        if (moduleOffset >= maxModulesNumber)
            return false;
        if (expModules[moduleOffset] != null)
        {
            if (bit < expModules[moduleOffset].Count)
                return expModules[moduleOffset][bit];
            else
                return false;
        }
        else
            return false;
    }

    public int getCpuLength()
    {
        int len = 0;

        if (cpu != null)
            len = cpu.Count;

        return len;
    }

    public int getModuleLength(int moduleOffset)
    {
        int len = 0;

        if (moduleOffset >= maxModulesNumber)
            return 0;
        if (expModules[moduleOffset] != null)
            len = expModules[moduleOffset].Count;

        return len;
    }

    public int getNumberOfModules()
    {
        return appendedModules;
    }

    /// <summary>
    /// Packs bits byteIndex*8 through byteIndex*8+7, with the first into bit 0. Each pass shifts
    /// right and then sets bit 7, so after eight passes the first bit read has moved to bit 0.
    /// Example: byte 1 with only bits 8 and 10 set returns 0x05.
    /// </summary>
    public byte getCpuByte(int byteIndex)
    {
        int bitOffset;
        byte buf = 0;
        uint bit_mask = 8;

        bitOffset = byteIndex << 3;

        // The loop runs all eight passes even past the array end, because the right shift on each
        // pass is what moves earlier bits into place; missing bits contribute 0.
        do
        {
            buf >>= 1;

            int len = 0;
            if (cpu != null)
                len = cpu.Count;

            if (bitOffset < len)
            {
                if (cpu[bitOffset])
                    buf |= 0x80;
            }

            bitOffset++;
            bit_mask--;
        }
        while (bit_mask > 0);

        return buf;
    }

    /// <summary>
    /// 16-bit version of getCpuByte for one module, starting at bit wordIndex*16 with the first bit
    /// in bit 0; an offset past capacity or an unappended module gives 0.
    /// </summary>
    public ushort getModuleWord(int moduleOffset, int wordIndex)
    {
        int bitOffset;
        ushort buf = 0;
        uint bit_mask = 16;

        if (moduleOffset >= maxModulesNumber)
            return 0;

        bitOffset = wordIndex * 16;

        do
        {
            buf >>= 1;
            int len = 0;
            if (moduleOffset < maxModulesNumber)
            {
                if (expModules[moduleOffset] != null)
                    len = expModules[moduleOffset].Count;
            }

            if (bitOffset < len)
            {
                if (expModules[moduleOffset][bitOffset])
                    buf |= 0x8000;
            }

            bitOffset++;
            bit_mask--;
        }
        while (bit_mask > 0);

        return buf;
    }

    /// <summary>
    /// Same guards as writeModuleBit, checked against the two cartridge slots.
    /// </summary>
    public void writeCartridgeBit(int cartridgeOffset, int bit, bool value)
    {
        if (cartridgeOffset >= maxCartridgesNumber)
            return;
        if (cartridges[cartridgeOffset] != null)
        {
            if (bit < cartridges[cartridgeOffset].Count)
                cartridges[cartridgeOffset][bit] = value;
        }
    }

    public bool readCartridgeBit(int cartridgeOffset, int bit)
    {
        if (cartridgeOffset >= maxCartridgesNumber)
            return false;
        if (cartridges[cartridgeOffset] != null)
        {
            if (bit < cartridges[cartridgeOffset].Count)
                return cartridges[cartridgeOffset][bit];
            else
                return false;
        }
        else
            return false;
    }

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
    /// Cartridge version of getModuleWord, with the same bit order and zero fill past the end.
    /// </summary>
    public ushort getCartridgeWord(int cartridgeOffset, int wordIndex)
    {
        int bitOffset;
        ushort buf = 0;
        uint bit_mask = 16;

        if (cartridgeOffset >= maxCartridgesNumber)
            return 0;

        bitOffset = wordIndex * 16;

        do
        {
            buf >>= 1;
            int len = 0;
            if (cartridgeOffset < maxCartridgesNumber)
            {
                if (cartridges[cartridgeOffset] != null)
                    len = cartridges[cartridgeOffset].Count;
            }

            if (bitOffset < len)
            {
                if (cartridges[cartridgeOffset][bitOffset])
                    buf |= 0x8000;
            }

            bitOffset++;
            bit_mask--;
        }
        while (bit_mask > 0);

        return buf;
    }
}

/// <summary>
/// Output image with the same layout and append rules as DiscreteInput; bits change only through
/// setCpuByte, setModuleWord and setCartridgeWord.
/// </summary>
class DiscreteOutput
{
    static DiscreteOutput instance;
    BitArray[] expModules;
    BitArray cpu;
    BitArray[] cartridges;

    int appendedModules, maxModulesNumber;
    int appendedCartridges, maxCartridgesNumber;

    DiscreteOutput()
    {
        maxModulesNumber = HwConfigurationXml.ModulesCount;
        appendedModules = 0;
        expModules = new BitArray[HwConfigurationXml.ModulesCount];
        maxCartridgesNumber = 2;
        appendedCartridges = 0;
        cartridges = new BitArray[2];
    }

    public static DiscreteOutput getInstance()
    {
        if (instance == null)
            instance = new DiscreteOutput();
        return instance;
    }

    //Cpu
    public void addCpu(int outputsNumber)
    {
        cpu = new BitArray(outputsNumber, false);
    }

    //Module
    public void appendModule(int moduleOutputsNumber)
    {
        if (appendedModules < maxModulesNumber)
        {
            expModules[appendedModules] = new BitArray(moduleOutputsNumber, false);
            appendedModules++;
        }
    }

    public bool readCpuBit(int bit)
    {
        if (cpu != null && bit < cpu.Count)
            return cpu[bit];
        else
            return false;
    }

    public bool readModuleBit(int moduleOffset, int bit)
    {
        if (moduleOffset >= maxModulesNumber)
            return false;
        if (expModules[moduleOffset] != null)
        {
            if (bit < expModules[moduleOffset].Count)
                return expModules[moduleOffset][bit];
            else
                return false;
        }
        else
            return false;
    }

    public int getCpuLength()
    {
        int len = 0;

        if (cpu != null)
            len = cpu.Count;

        return len;
    }

    public int getModuleLength(int moduleOffset)
    {
        int len = 0;

        if (moduleOffset >= maxModulesNumber)
            return 0;
        if (expModules[moduleOffset] != null)
            len = expModules[moduleOffset].Count;

        return len;
    }

    public int getNumberOfModules()
    {
        return appendedModules;
    }

    /// <summary>
    /// Writes bit i of buf to CPU bit byteIndex*8+i for i from 0 to 7, stopping early at the array
    /// end. Example: byteIndex 1 and buf 0x05 on a 12-bit CPU sets bits 8 and 10, clears 9 and 11,
    /// then stops at 12; with no CPU nothing is written.
    /// </summary>
    public void setCpuByte(int byteIndex, byte buf)
    {
        int i;
        int bitOffset;
        byte data_mask = 1;

        for (i = 0, bitOffset = byteIndex << 3; ; i++)
        {
            {
                int len = 0;
                if (cpu != null)
                    len = cpu.Count;

                if (bitOffset >= len)
                    break;
            }
            cpu[bitOffset] = ((ushort)(data_mask & (ushort)buf)) != 0;
            data_mask <<= 1;

            bitOffset++;
            // Stopping after i reaches 7 limits each call to eight bits, so it never touches the
            // next byte's bits.
            if (i >= 7) break;
        }
    }

    /// <summary>
    /// Module counterpart of setCpuByte for 16 bits: bit i of buf goes to bit wordIndex*16+i,
    /// stopping at the module's length. An offset past capacity or an unappended module writes
    /// nothing.
    /// </summary>
    public void setModuleWord(int moduleOffset, int wordIndex, ushort buf)
    {
        int i;
        int bitOffset;
        ushort data_mask = 1;

        if (moduleOffset >= maxModulesNumber)
            return;

        for (i = 0, bitOffset = wordIndex * 16; ; i++)
        {
            {
                int len = 0;
                if (moduleOffset < maxModulesNumber)
                {
                    if (expModules[moduleOffset] != null)
                        len = expModules[moduleOffset].Count;
                }

                if (bitOffset >= len)
                    break;
            }

            expModules[moduleOffset][bitOffset] = ((ushort)(data_mask & buf)) != 0;
            data_mask <<= 1;

            bitOffset++;

            // Stopping after i reaches 15 keeps each call within its own 16-bit word.
            if (i >= 15)
                break;
        }
    }

    public bool readCartridgeBit(int cartridgeOffset, int bit)
    {
        if (cartridgeOffset >= maxCartridgesNumber)
            return false;
        if (cartridges[cartridgeOffset] != null)
        {
            if (bit < cartridges[cartridgeOffset].Count)
                return cartridges[cartridgeOffset][bit];
            else
                return false;
        }
        else
            return false;
    }

    //Cartridge
    public void appendCartridge(int cartridgeInputsNumber)
    {
        // Cartridge bit arrays start all false; calls beyond two are ignored, so offsets follow
        // append order.
        if (appendedCartridges < maxCartridgesNumber)
        {
            cartridges[appendedCartridges] = new BitArray(cartridgeInputsNumber, false);
            appendedCartridges++;
        }
    }

    public int getCartridgeLength(int cartridgeOffset)
    {
        int len = 0;
        if (cartridgeOffset >= maxCartridgesNumber)
            return 0;
        if (cartridges[cartridgeOffset] != null)
            len = cartridges[cartridgeOffset].Count;

        return len;
    }

    /// <summary>
    /// Cartridge counterpart of setModuleWord, with the same bit order and the same stopping rules.
    /// </summary>
    public void setCartridgeWord(int cartridgeOffset, int wordIndex, ushort buf)
    {
        int i;
        int bitOffset;
        ushort data_mask = 1;

        if (cartridgeOffset >= maxCartridgesNumber)
            return;

        for (i = 0, bitOffset = wordIndex * 16; ; i++)
        {
            {
                int len = 0;
                if (cartridgeOffset < maxCartridgesNumber)
                {
                    if (cartridges[cartridgeOffset] != null)
                        len = cartridges[cartridgeOffset].Count;
                }

                if (bitOffset >= len)
                    break;
            }

            cartridges[cartridgeOffset][bitOffset] = ((ushort)(data_mask & buf)) != 0;
            data_mask <<= 1;

            bitOffset++;

            if (i >= 15)
                break;
        }
    }
}
