/*
 * Checks the bit, hexadecimal, base conversion and string-enum helpers that the monitoring and
 * function-block converters rely on, each by direct calls and expected results.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// The rules that the monitoring and function-block converters rest on; the converters
    /// themselves implement WPF interfaces, which Mono does not have.
    /// </summary>
    public class ConversionRulesTests
    {
        [Fact]
        public void BitExtractionReadsAndReplacesOneBitOfAWord()
        {
            // 10 is binary 1010, so bit 3 reads 1 and bit 2 reads 0; text that is not a number, or
            // a bit index of 32, beyond bits 0 to 31, gives an empty string.
            Assert.Equal("1", ValueTobaseNumberHelper.ExtractBitFromInt32("10", 3));
            Assert.Equal("0", ValueTobaseNumberHelper.ExtractBitFromInt32("10", 2));
            Assert.Equal(string.Empty, ValueTobaseNumberHelper.ExtractBitFromInt32("x", 0));
            Assert.Equal(string.Empty, ValueTobaseNumberHelper.ExtractBitFromInt32("1", 32));
            // Setting bit 2 of 1010 gives 1110, which is 14; clearing bit 3 gives 0010, which is
            // 2.
            Assert.Equal(14, ValueTobaseNumberHelper.Int32ReplaceBit(10, 2, true));
            Assert.Equal(2, ValueTobaseNumberHelper.Int32ReplaceBit(10, 3, false));
            // Setting bit 15 of zero sets the sign bit of a signed 16-bit word, hence -32768,
            // while the unsigned word reads 32768.
            Assert.Equal((short)-32768, ValueTobaseNumberHelper.Int16ReplaceBit(0, 15, true));
            Assert.Equal((ushort)32768, ValueTobaseNumberHelper.UInt16ReplaceBit(0, 15, true));
        }

        [Fact]
        public void HexadecimalValuesAreReadAsWordsThenDoubleWords()
        {
            short word;
            int doubleWord;
            // Only text with the 16# prefix counts as hexadecimal.
            Assert.True(HexaHelper.IsAHexadecimal("16#FFFF"));
            Assert.False(HexaHelper.IsAHexadecimal("FFFF"));
            // FFFF fits a 16-bit word and reads as -1 in two's complement; 10000 needs 17 bits, so
            // only the double-word reader accepts it, as 65536.
            Assert.True(HexaHelper.HexaToInt("16#FFFF", out word));
            Assert.Equal(-1, word);
            Assert.False(HexaHelper.HexaToInt("16#10000", out word));
            Assert.True(HexaHelper.HexaToDInt("16#10000", out doubleWord));
            Assert.Equal(65536, doubleWord);
            Assert.Equal("FF", ValueTobaseNumberHelper.ConvertFromInt32("255", 16));
            // -1 as a 16-bit value converts to FFFF rather than a 32-bit form.
            Assert.Equal("FFFF", ValueTobaseNumberHelper.ConvertFromInt16("-1", 16));
        }

        [Fact]
        public void EnumMembersAreFoundByTheirStringValue()
        {
            Assert.Equal("SingleCoil", StringEnum.GetStringValue(FBComObjTypeParameterEnums.SingleCoil));
            Assert.Equal(FBComObjTypeParameterEnums.IW, StringEnum.Parse(typeof(FBComObjTypeParameterEnums), "IW"));
            // An unknown string value parses to null and is reported as undefined, rather than
            // throwing.
            Assert.Null(StringEnum.Parse(typeof(FBComObjTypeParameterEnums), "XX"));
            Assert.False(StringEnum.IsStringDefined(typeof(FBComObjTypeParameterEnums), "XX"));
        }
    }
}
