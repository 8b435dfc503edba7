/*
 * Keeps one shared window that shows a unit's digital inputs as check boxes and writes each click
 * back to the DiscreteInput store. Show records which unit is open, rebuilds the list through
 * readBit, and refreshes the packed value. The ItemCheck handler routes each write through the
 * same unit selection, then has the status dialog redraw its inputs. A user close only hides the
 * window, so the one instance and its state are reused by the next Show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace M2XXBDLG
{
    /// <summary>
    /// Lists the digital inputs of one unit, the CPU, a cartridge or an expansion module, as check
    /// boxes with the value of the unit's input bytes (CPU) or words (cartridge, module). Checking
    /// a box sets the input, and the status dialog shows it.
    /// </summary>
    public partial class DiscreteInputsWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created on the first getInstance call; every later call returns this same window.
        /// </summary>
        private static DiscreteInputsWindow instance = null;
        /// <summary>
        /// Together with unitIndex, selects the unit for readBit, updateValue and the ItemCheck
        /// handler; Show must set both before those run.
        /// </summary>
        private bool isModule;
        private int unitIndex;
        private System.Windows.Forms.CheckedListBox inputsListBox;
        private System.Windows.Forms.Label valueLabel;

        public bool IsFormShown { get; set; }

        private DiscreteInputsWindow()
        {
            InitializeComponent();
        }

        public static DiscreteInputsWindow getInstance()
        {
            if (instance == null)
            {
                instance = new DiscreteInputsWindow();
            }
            return instance;
        }

        private void InitializeComponent()
        {
            this.inputsListBox = new System.Windows.Forms.CheckedListBox();
            this.valueLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // inputsListBox
            // 
            this.inputsListBox.CheckOnClick = true;
            this.inputsListBox.Location = new System.Drawing.Point(8, 8);
            this.inputsListBox.Name = "inputsListBox";
            this.inputsListBox.Size = new System.Drawing.Size(160, 184);
            this.inputsListBox.TabIndex = 0;
            this.inputsListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.inputsListBox_ItemCheck);
            // 
            // valueLabel
            // 
            this.valueLabel.Location = new System.Drawing.Point(8, 196);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Size = new System.Drawing.Size(160, 16);
            this.valueLabel.TabIndex = 1;
            // 
            // DiscreteInputsWindow
            // 
            this.ClientSize = new System.Drawing.Size(176, 218);
            this.Controls.Add(this.inputsListBox);
            this.Controls.Add(this.valueLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DiscreteInputsWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Discrete Inputs";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiscreteInputsWindow_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the inputs of expansion module index when isModule is set; otherwise index 0 is
        /// the CPU (%I0.n) and 1 or 2 the cartridge in that slot (%I0.100 + n, %I0.200 + n). The
        /// input bit is selected.
        /// </summary>
        public void Show(bool isModule, int index, int bit)
        {
            DiscreteInput discInput = DiscreteInput.getInstance();
            this.isModule = isModule;
            unitIndex = index;

            // Cartridge slots 1 and 2 map to cartridge indices 0 and 1, hence index - 1.
            int length = isModule ? discInput.getModuleLength(index) : (index == 0 ? discInput.getCpuLength() : discInput.getCartridgeLength(index - 1));
            inputsListBox.Items.Clear();
            for (int i = 0; i < length; i++)
            {
                // Examples: CPU with i = 3 gives %I0.3, cartridge slot 2 with i = 3 gives %I0.203,
                // and module index 0 with i = 3 gives %I1.3.
                string name = isModule ? "%I" + (index + 1) + "." + i : "%I0." + (100 * index + i);
                inputsListBox.Items.Add(name, readBit(i));
            }
            // A bit past the end leaves no selection, since setting SelectedIndex out of range
            // would throw.
            if (bit < length)
            {
                inputsListBox.SelectedIndex = bit;
            }
            updateValue();

            IsFormShown = true;
            Show();
            Activate();
        }

        private bool readBit(int bit)
        {
            DiscreteInput discInput = DiscreteInput.getInstance();
            if (isModule)
                return discInput.readModuleBit(unitIndex, bit);
            else if (unitIndex == 0)
                return discInput.readCpuBit(bit);
            else
                return discInput.readCartridgeBit(unitIndex - 1, bit);
        }

        /// <summary>
        /// Shows the unit's inputs packed as numbers, lowest input in bit 0: bytes for the CPU,
        /// words for a cartridge or module.
        /// </summary>
        private void updateValue()
        {
            DiscreteInput discInput = DiscreteInput.getInstance();
            int count = inputsListBox.Items.Count;
            string text = "Value:";

            if (!isModule && unitIndex == 0)
            {
                // Rounds up to whole bytes: 12 inputs give (12 + 7) / 8 = 2 bytes.
                for (int i = 0; i < (count + 7) / 8; i++)
                    text += " " + discInput.getCpuByte(i);
            }
            else
            {
                // Rounds up to whole words: 20 inputs give (20 + 15) / 16 = 2 words.
                for (int i = 0; i < (count + 15) / 16; i++)
                    text += " " + (isModule ? discInput.getModuleWord(unitIndex, i) : discInput.getCartridgeWord(unitIndex - 1, i));
            }
            valueLabel.Text = text;
        }

        private void inputsListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            DiscreteInput discInput = DiscreteInput.getInstance();
            // ItemCheck runs before the box changes, so the value comes from NewValue rather than
            // the current check state.
            bool value = e.NewValue == CheckState.Checked;

            if (isModule)
                discInput.writeModuleBit(unitIndex, e.Index, value);
            else if (unitIndex == 0)
                discInput.writeCpuBit(e.Index, value);
            else
                discInput.writeCartridgeBit(unitIndex - 1, e.Index, value);

            // The store is written first, so both this refresh and the status dialog read the new
            // bit.
            updateValue();
            IDD_STATUS_DIALOG.getInstance().updateStatusDialogInputs();
        }

        private void DiscreteInputsWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the form alive for reuse; closes for other reasons, such as
                // application exit, go ahead.
                e.Cancel = true;
                IsFormShown = false;
                Hide();
            }
        }
    }
}
