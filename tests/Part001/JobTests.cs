/*
 * Checks the shared status dialog end to end on the sample configuration. Each test drives private
 * handlers and fields through Sim's reflection helpers, then reads the I/O singletons and the
 * labels. All tests share one dialog and one set of I/O singletons, so each test that changes an
 * input, output or state puts it back before it ends. Clicks are followed by a manual
 * clickTimer_Tick call, and tests call refresh handlers directly instead of waiting for timers.
 */
using System;
using System.IO;
using System.Windows.Forms;
using M2XXBDLG;
using Xunit;

namespace Tests.Part001
{
    /// <summary>
    /// The jobs of part 001, run on the sample configuration: CPU with 14 inputs, 10 outputs and
    /// 2 analog inputs, cartridge SIMCART2AI in slot 1, one 8-in/8-out digital expansion module.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The dialog is created and shown once, on first use of Sim.Dialog, and every test works
        /// on that same instance.
        /// </summary>
        readonly IDD_STATUS_DIALOG dialog = Sim.Dialog;

        /// <summary>
        /// Reads a non-public Label field by its field name, so a renamed designer field makes the
        /// lookup fail.
        /// </summary>
        Label L(object o, string name) { return Sim.F<Label>(o, name); }

        [Fact]
        public void Start_opens_the_status_window_for_the_configuration()
        {
            Assert.Equal("SIMCPU24R", dialog.Text);
            // The names are zero-based, so with 14 inputs and 10 outputs the last visible labels
            // are iLabel13 and oLabel9.
            Assert.True(L(dialog, "iLabel13").Visible && L(dialog, "oLabel9").Visible && L(dialog, "aLabel3").Visible);
            // The next label in each row, iLabel14 and oLabel10, lies past the configured counts
            // and must stay hidden.
            Assert.False(L(dialog, "iLabel14").Visible || L(dialog, "oLabel10").Visible);
            Assert.Equal("SIMCART2AI", L(dialog, "cart1GroupLabel").Text);
            Assert.IsType<DigitalPanel_2_16>(Sim.F<ExpansionPanel[]>(dialog, "panels")[0]);
        }

        [Fact]
        public void Click_on_a_digital_input_toggles_it()
        {
            // The test calls clickTimer_Tick itself after the click and only then checks the bit,
            // so the toggle does not depend on a running timer.
            Sim.Call(dialog, "iLabel_MouseClick", L(dialog, "iLabel5"), Sim.Left);
            Sim.Call(dialog, "clickTimer_Tick", null, EventArgs.Empty);
            Assert.True(DiscreteInput.getInstance().readCpuBit(5));
            Assert.Equal(Sim.Green, L(dialog, "iLabel5").ForeColor);
            // The second click and tick toggle input 5 back off, leaving the shared input image as
            // it was.
            Sim.Call(dialog, "iLabel_MouseClick", L(dialog, "iLabel5"), Sim.Left);
            Sim.Call(dialog, "clickTimer_Tick", null, EventArgs.Empty);
            Assert.False(DiscreteInput.getInstance().readCpuBit(5));
        }

        [Fact]
        public void Analog_inputs_window_sets_a_value_shown_on_the_status_window()
        {
            // A double click on an analog label opens the AnalogInputsWindow singleton, and
            // IsFormShown reports that it is up.
            Sim.Call(dialog, "aLabel_MouseDoubleClick", L(dialog, "aLabel3"), Sim.Left);
            AnalogInputsWindow window = AnalogInputsWindow.getInstance();
            Assert.True(window.IsFormShown);
            // The value set in the window is written to CPU analog port 1 and copied to aLabel3 on
            // the status dialog.
            Sim.F<NumericUpDown>(window, "valueUpDown").Value = 640;
            Sim.Call(window, "setButton_Click", null, EventArgs.Empty);
            Assert.Equal(640, AnalogInput.getInstance().readCpuPort(1));
            Assert.Equal("640", L(dialog, "aLabel3").Text);
        }

        [Fact]
        public void Discrete_inputs_window_sets_inputs_and_shows_their_byte()
        {
            // A double click on iLabel9 opens a list with one entry per CPU input, and the entry
            // for that input is already selected.
            Sim.Call(dialog, "iLabel_MouseDoubleClick", L(dialog, "iLabel9"), Sim.Left);
            CheckedListBox list = Sim.F<CheckedListBox>(DiscreteInputsWindow.getInstance(), "inputsListBox");
            Assert.Equal(14, list.Items.Count);
            Assert.Equal("%I0.9", list.SelectedItem);
            list.SetItemChecked(9, true);
            Assert.True(DiscreteInput.getInstance().readCpuBit(9));
            Assert.Equal(Sim.Green, L(dialog, "iLabel9").ForeColor);
            // Input 9 falls in byte 9 / 8 = 1 at bit 9 % 8 = 1, so the window's text ends with
            // that byte's current value.
            Assert.EndsWith(" " + DiscreteInput.getInstance().getCpuByte(1), L(DiscreteInputsWindow.getInstance(), "valueLabel").Text);
            // Unchecking clears input 9 again for the tests that follow.
            list.SetItemChecked(9, false);
        }

        [Fact]
        public void Tracing_shows_the_configured_outputs_and_their_values()
        {
            // The Tracing window opens from the menu item's MouseUp handler, and its Configure
            // button opens the output chooser.
            Sim.Call(dialog, "toolStripMenuItem2_MouseUp", null, Sim.Left);
            TracingWindow tracing = TracingWindow.getInstance();
            Sim.Call(tracing, "configureButton_Click", null, EventArgs.Empty);
            CheckedListBox choices = Sim.F<CheckedListBox>(TracingConfigurationWindow.getInstance(), "outputsListBox");
            Assert.Equal(18, choices.Items.Count);   // 10 CPU + 8 module outputs
            // %Q1.2 is checked before %Q0.1, yet the rows read back further down come out as %Q0.1
            // first and %Q1.2 second.
            choices.SetItemChecked(choices.Items.IndexOf("%Q1.2"), true);
            choices.SetItemChecked(choices.Items.IndexOf("%Q0.1"), true);
            Sim.Call(TracingConfigurationWindow.getInstance(), "okButton_Click", null, EventArgs.Empty);
            // 0x02 sets only bit 1 of CPU byte 0, so the trace shows 1 for %Q0.1 and 0 for the
            // untouched module output %Q1.2.
            DiscreteOutput.getInstance().setCpuByte(0, 0x02);
            Sim.Call(tracing, "refreshTimer_Tick", null, EventArgs.Empty);
            ListView rows = Sim.F<ListView>(tracing, "outputsListView");
            Assert.Equal("%Q0.1 1 %Q1.2 0", rows.Items[0].Text + " " + rows.Items[0].SubItems[1].Text + " " + rows.Items[1].Text + " " + rows.Items[1].SubItems[1].Text);
            // Clears the CPU outputs again, since the output image is shared by all tests.
            DiscreteOutput.getInstance().setCpuByte(0, 0);
        }

        [Fact]
        public void Time_window_sets_the_simulated_clock()
        {
            // The clock window opens from the menu item's MouseUp handler and reports being shown
            // through F_FormShow.
            Sim.Call(dialog, "toolStripMenuItem1_MouseUp", null, Sim.Left);
            IDD_TIME_WINDOW window = IDD_TIME_WINDOW.getInstance();
            Assert.True(window.F_FormShow);
            Sim.F<DateTimePicker>(window, "dateTimePicker1").Value = new DateTime(2030, 1, 2, 3, 4, 5);
            Sim.Call(window, "setButton_Click", null, EventArgs.Empty);
            // The prefix stops at the tens digit of the minutes, so the label still matches if the
            // running clock moves on a few minutes after the set.
            Assert.StartsWith("2030-01-02 03:0", L(window, "clockLabel").Text);
        }

        [Fact]
        public void Info_strip_opens_from_the_top_button_and_shows_its_texts()
        {
            // A click on picTop opens the info strip, and a second click on its own picTop closes
            // it again.
            Sim.Call(dialog, "picTop_MouseClick", null, Sim.Left);
            IDD_INFO_FORM info = IDD_INFO_FORM.getInstance();
            Assert.True(info.IsFormShown);
            // Setting module 0 input 7 makes the last field of the info strip read 1 after the
            // next update tick, while the third field stays 0.
            DiscreteInput.getInstance().writeModuleBit(0, 7, true);
            Sim.Call(info, "updateInfoPanelTimer_Tick", null, EventArgs.Empty);
            Assert.Equal("SIMCPU24R 1.3.2.0 0 1", L(info, "refTextLabel").Text + " " + L(info, "fwVersionTextLabel").Text + " " + L(info, "IoIssueTextLabel").Text + " " + L(info, "fIoCountTextLabel").Text);
            Assert.Equal("Firmware Version:", L(info, "fwVersionLabel").Text);
            // The module input is cleared before the strip is closed, so the shared input image is
            // restored.
            DiscreteInput.getInstance().writeModuleBit(0, 7, false);
            Sim.Call(info, "picTop_MouseClick", null, Sim.Left);
            Assert.False(info.IsFormShown);
            Assert.True(Sim.F<PictureBox>(dialog, "picTop").Visible);
        }

        [Fact]
        public void Expansion_panel_inputs_toggle()
        {
            // The panel is the one the dialog built for the 8-in/8-out expansion module, and its
            // labels map to module 0 bits.
            ExpansionPanel panel = Sim.F<ExpansionPanel[]>(dialog, "panels")[0];
            Sim.Call(panel, "iLabel_MouseClick", L(panel, "iLabel2"), Sim.Left);
            Sim.Call(panel, "clickTimer_Tick", null, EventArgs.Empty);
            Assert.True(DiscreteInput.getInstance().readModuleBit(0, 2));
            Assert.Equal(Sim.Green, L(panel, "iLabel2").ForeColor);
            // The second click and tick toggle module input 2 back off.
            Sim.Call(panel, "iLabel_MouseClick", L(panel, "iLabel2"), Sim.Left);
            Sim.Call(panel, "clickTimer_Tick", null, EventArgs.Empty);
        }

        [Fact]
        public void Pin_on_top_and_minimise_to_tray()
        {
            bool top = dialog.TopMost;
            // ManageTopMost flips TopMost on the dialog and also on the time and info windows, so
            // calling it a second time restores the starting value.
            dialog.ManageTopMost();
            Assert.Equal(!top, IDD_TIME_WINDOW.getInstance().TopMost);
            Assert.Equal(!top, IDD_INFO_FORM.getInstance().TopMost);
            dialog.ManageTopMost();

            // Reading Handle makes sure the label's window exists, so a changed handle after
            // minimizeForm would show the controls were built anew.
            IntPtr label = L(dialog, "iLabel0").Handle;
            dialog.minimizeForm();
            NotifyIcon tray = Sim.F<NotifyIcon>(dialog, "notifyIcon1");
            // Were the window made again, Mono would stack the boxes' pictures above the I/O labels.
            Assert.True(tray.Visible && L(dialog, "iLabel0").Handle == label);
            // Coming back from the tray needs a window manager to have minimised the window.
            tray.Visible = false;
        }

        [Fact]
        public void Output_leds_follow_the_outputs_a_caller_sets()
        {
            // 0x05 sets bits 0 and 2, so oLabel0 and oLabel2 turn green while oLabel1 stays black.
            DiscreteOutput.getInstance().setCpuByte(0, 0x05);
            // 0x80 sets bit 7 of module 0's first word, which lights oLabel7 on the first
            // expansion panel.
            DiscreteOutput.getInstance().setModuleWord(0, 0, 0x80);
            Sim.Call(dialog, "updateStatusDialogOutputs", null, EventArgs.Empty);
            Assert.Equal(new[] { Sim.Green, System.Drawing.Color.Black, Sim.Green }, new[] { L(dialog, "oLabel0").ForeColor, L(dialog, "oLabel1").ForeColor, L(dialog, "oLabel2").ForeColor });
            Assert.Equal(Sim.Green, L(Sim.F<ExpansionPanel[]>(dialog, "panels")[0], "oLabel7").ForeColor);
            // Both output images are cleared so later tests start from all-off outputs.
            DiscreteOutput.getInstance().setCpuByte(0, 0);
            DiscreteOutput.getInstance().setModuleWord(0, 0, 0);
        }

        [Fact]
        public void First_output_refresh_after_starting_from_xml_deletes_the_xml()
        {
            // In the STARTING_FROM_XML state, one output refresh deletes the configuration file
            // Sim wrote and moves the state to STARTED_FROM_XML.
            Module1.simulatorState = SIM_STATES.STARTING_FROM_XML;
            Sim.Call(dialog, "updateStatusDialogOutputs", null, EventArgs.Empty);
            Assert.False(File.Exists(Sim.Xml));
            Assert.Equal(SIM_STATES.STARTED_FROM_XML, Module1.simulatorState);
            // The state goes back to stRUN, the value Sim.Dialog set, for the other tests.
            Module1.simulatorState = SIM_STATES.stRUN;
        }

        [Fact]
        public void Expansion_forms_chain_moves_together()
        {
            ExpansionForm first = new ExpansionForm(), second = new ExpansionForm();
            first.Width = 100;
            first.Next = second;
            second.Previous = first;
            // With true, first is placed to the left of the given point: x = 300 - first.Width =
            // 300 - 100 = 200, and y = 50.
            second.setPreviousFormsLocation(true, 300, 50);
            Assert.Equal(new System.Drawing.Point(200, 50), first.Location);
            first.Location = new System.Drawing.Point(10, 20);
            // With false and first.Right = 10 + 100 = 110, second is placed at (110, 20), right
            // next to first.
            first.setNextFormsLocation(false, first.Right, first.Top);
            Assert.Equal(new System.Drawing.Point(110, 20), second.Location);
        }
    }
}
