/*
 * Checks the configuration parsers, the I/O images, the analog range clamping and the output
 * address parsing, each on its own input. Device descriptions are written by Sim.DevDesc into the
 * shared temp folder and read back by the configuration classes. The I/O classes are made through
 * their non-public constructors, so these tests never touch the singletons the dialog uses.
 */
using System;
using System.Collections;
using Xunit;

namespace Tests.Part001
{
    public class RuleTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one; reading
        /// Sim.Dir is enough to trigger Sim's static constructor.
        /// </summary>
        public RuleTests()
        {
            GC.KeepAlive(Sim.Dir);   // the configuration is loaded before any I/O singleton is made
        }

        /// <summary>
        /// Activator.CreateInstance with nonPublic true calls the type's non-public parameterless
        /// constructor, giving a fresh object apart from the getInstance singleton.
        /// </summary>
        static T Fresh<T>() { return (T)Activator.CreateInstance(typeof(T), true); }

        [Fact]
        public void CpuConfiguration_reads_counts_and_cartridge_slots()
        {
            // The counts come from the numbers in the input and output strings and in the
            // description text, and each Cartridge_ module under Fixed adds one slot: 24, 16, 2
            // and 2.
            string file = Sim.DevDesc("CPU1.xml", "<String identifier='CPU1.DeviceDescription'>controller, 2 analog inputs</String>"
                + "<String identifier='InputKey'>24 inputs</String><String identifier='OutputKey'>16 outputs</String>",
                "<Fixed><Module basename='Cartridge_1'/><Module basename='Cartridge_2'/></Fixed>");
            CpuConfiguration cpu = new CpuConfiguration(file);
            Assert.Equal(new[] { 24, 16, 2, 2 }, new[] { cpu.DigitalInputsCount, cpu.DigitalOutputsCount, cpu.AnalogInputsCount, cpu.CartridgeSlotsCount });
        }

        [Fact]
        public void CpuConfiguration_takes_analog_count_from_book_format_without_description()
        {
            // With no description, the book format gives 2 analog inputs; the input and output
            // strings here are bare numbers, and the single cartridge module gives 1 slot.
            string file = Sim.DevDesc("CPU2.xml", "<String identifier='FormatKey'>book</String>"
                + "<String identifier='InputKey'>8</String><String identifier='OutputKey'>6</String>",
                "<Fixed><Module basename='Cartridge_1'/></Fixed>");
            CpuConfiguration cpu = new CpuConfiguration(file);
            Assert.Equal(new[] { 8, 6, 2, 1 }, new[] { cpu.DigitalInputsCount, cpu.DigitalOutputsCount, cpu.AnalogInputsCount, cpu.CartridgeSlotsCount });
        }

        [Fact]
        public void CpuConfiguration_takes_book_format_when_description_states_another_analog_count()
        {
            // The description states 4 analog inputs, but the book format still gives 2, so the
            // format wins over the description.
            string file = Sim.DevDesc("CPU3.xml", "<String identifier='CPU3.DeviceDescription'>controller, 4 analog inputs</String>"
                + "<String identifier='FormatKey'>book</String><String identifier='InputKey'>24</String><String identifier='OutputKey'>16</String>");
            CpuConfiguration cpu = new CpuConfiguration(file);
            Assert.Equal(new[] { 24, 16, 2 }, new[] { cpu.DigitalInputsCount, cpu.DigitalOutputsCount, cpu.AnalogInputsCount });
        }

        [Fact]
        public void CartridgeConf_reads_ports_type_and_direction_from_numeric_features()
        {
            // The file is written as T2_X.devdesc.xml, so the configuration named T2/X must be
            // looked up with the slash turned into an underscore, which also becomes its Name.
            Sim.DevDesc("T2/X.devdesc.xml".Replace("/", "_"), "<String identifier='FeaturesKey'>4 Tr. Sink inputs and outputs</String>");
            CartridgeConf conf = new CartridgeConf("T2/X");
            Assert.Equal("T2_X", conf.Name);
            // The port count, 4, is the number at the start of the features text; the rest of that
            // text picks the sink-source transistor type and input-and-output direction.
            Assert.Equal(4, conf.NumberOfPorts);
            Assert.Equal(CARTRIDGE_TYPE.TRANSISTOR_SINK_SOURCE, conf.Type);
            Assert.Equal(CARTRIDGE_PORT_DIRECTION.DIN_DOUT, conf.PortDirection);
        }

        [Fact]
        public void CartridgeConf_reads_ports_from_description_when_features_are_text()
        {
            // The features text RS485 holds no port count, so the count of 1 is taken from the
            // number in the description instead.
            Sim.DevDesc("SER1.devdesc.xml", "<String identifier='FeaturesKey'>RS485</String>"
                + "<String identifier='SER1.DeviceDescription'>cartridge with 1 serial line</String>");
            CartridgeConf conf = new CartridgeConf("SER1");
            Assert.Equal(1, conf.NumberOfPorts);
            Assert.Equal(CARTRIDGE_TYPE.SERIAL, conf.Type);
        }

        [Fact]
        public void DiscreteInput_packs_bits_lowest_first_into_bytes_and_words()
        {
            DiscreteInput input = Fresh<DiscreteInput>();
            input.addCpu(12);
            input.appendModule(20);
            // Bits 8 and 11 land in byte 1 at positions 0 and 3, giving 0x01 + 0x08 = 0x09.
            input.writeCpuBit(8, true);
            input.writeCpuBit(11, true);
            input.writeCpuBit(12, true);   // past the end: dropped
            // Module bit 17 lands in word 17 / 16 = 1 at bit 1, giving 0x0002, while word 0 stays
            // 0.
            input.writeModuleBit(0, 17, true);
            Assert.Equal(0x09, input.getCpuByte(1));
            Assert.Equal(0x0002, input.getModuleWord(0, 1));
            Assert.Equal(0, input.getModuleWord(0, 0));
        }

        [Fact]
        public void DiscreteOutput_unpacks_bytes_and_words_up_to_its_length()
        {
            DiscreteOutput output = Fresh<DiscreteOutput>();
            output.addCpu(12);
            output.appendModule(8);
            // 0xFF covers bits 8 to 15, but with a length of 12 only bits 8 to 11 exist, and bit 7
            // in byte 0 stays off.
            output.setCpuByte(1, 0xFF);
            // 0x0105 sets bits 0, 2 and 8; the module has 8 bits, so bit 8 is dropped and bit 1
            // reads false.
            output.setModuleWord(0, 0, 0x0105);
            Assert.Equal(new[] { false, true, true, true, true }, new[] { output.readCpuBit(7), output.readCpuBit(8), output.readCpuBit(11), output.readModuleBit(0, 0), output.readModuleBit(0, 2) });
            Assert.False(output.readModuleBit(0, 1));
            Assert.Equal(12, output.getCpuLength());
        }

        [Fact]
        public void AnalogInput_clamps_to_range_and_drops_writes_to_disabled_ports()
        {
            AnalogInput input = Fresh<AnalogInput>();
            input.addCpu(1);
            input.appendCartridge(1);
            // 1500 is above the CPU port range and is stored as 1000.
            input.writeCpuPort(0, 1500);
            Assert.Equal(1000, input.readCpuPort(0));
            // Cartridge ports start disabled, so this write is ignored and the port still reads 0.
            input.writeCartridgePort(0, 0, 100);
            Assert.Equal(0, input.readCartridgePort(0, 0));
            input.enableCartridgePort(0, 0);
            // Once the port is enabled, a negative value is clamped up to 0.
            input.writeCartridgePort(0, 0, -5);
            Assert.Equal(0, input.readCartridgePort(0, 0));
        }

        [Fact]
        public void AnalogOutput_tests_the_minimum_first_on_an_inverted_range()
        {
            AnalogOutput output = Fresh<AnalogOutput>();
            output.appendCartridge(1);
            output.enableCartridgePort(0, 0);
            // The minimum, 10, is set above the maximum, 5, to show the order in which the two
            // bounds are tested.
            output.writeCartridgePortMinRange(0, 0, 10);
            output.writeCartridgePortMaxRange(0, 0, 5);
            // 3 is below the minimum 10, and that bound is tested first, so the result is 10.
            output.writeCartridgePort(0, 0, 3);
            Assert.Equal(10, output.readCartridgePort(0, 0));
            // 12 passes the minimum test, then exceeds the maximum 5, so the result is 5.
            output.writeCartridgePort(0, 0, 12);
            Assert.Equal(5, output.readCartridgePort(0, 0));
        }

        [Fact]
        public void SelectedOutput_parses_Q_and_QW_addresses()
        {
            // The first number selects the device, 0 for the CPU and n for module n, and the
            // second number is the port; the W form stands for a word output and is reported as
            // not digital.
            SelectedOutput cpu = new SelectedOutput("%Q0.3", 0), module = new SelectedOutput("%Q2.5", 1), cartridge = new SelectedOutput("%QW0.203", 2);
            Assert.Equal(new object[] { DEV_TYPE.CPU, true, DEV_TYPE.IOMODULE, 2, 5, DEV_TYPE.CARTRIDGE, false, 203 },
                new object[] { cpu.Type, cpu.isDigital, module.Type, module.moduleOffset, module.port, cartridge.Type, cartridge.isDigital, cartridge.port });
        }

        [Fact]
        public void SelectedOutputComparer_puts_words_before_bits()
        {
            ArrayList list = new ArrayList { new SelectedOutput("%Q0.1", 0), new SelectedOutput("%QW1.0", 1), new SelectedOutput("%Q0.0", 2) };
            list.Sort(new SelectedOutputComparer());
            // The word output sorts ahead of both bit outputs, and the bit outputs follow in
            // address order, %Q0.0 before %Q0.1.
            Assert.Equal(new[] { "%QW1.0", "%Q0.0", "%Q0.1" }, new[] { ((SelectedOutput)list[0]).name, ((SelectedOutput)list[1]).name, ((SelectedOutput)list[2]).name });
        }
    }
}
