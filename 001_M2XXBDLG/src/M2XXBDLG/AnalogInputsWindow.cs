using System;
using System.Drawing;
using System.Windows.Forms;

namespace M2XXBDLG
{
    /// <summary>
    /// Sets the value of one analog input, a CPU input or a cartridge input, chosen by Show. The
    /// value is kept within the input's range, written to AnalogInput and shown on the status
    /// dialog.
    /// </summary>
    public partial class AnalogInputsWindow : System.Windows.Forms.Form
    {
        private static AnalogInputsWindow instance = null;
        private DEV_TYPE devType;
        private int offset;
        private int port;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.NumericUpDown valueUpDown;
        private System.Windows.Forms.Button setButton;

        /// <summary>
        /// Set by Show and cleared when the user closes the window; the status dialog restores and
        /// minimises the window with it only while this is set.
        /// </summary>
        public bool IsFormShown { get; set; }

        private AnalogInputsWindow()
        {
            InitializeComponent();
        }

        public static AnalogInputsWindow getInstance()
        {
            if (instance == null)
            {
                instance = new AnalogInputsWindow();
            }
            return instance;
        }

        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.valueUpDown = new System.Windows.Forms.NumericUpDown();
            this.setButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.valueUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(8, 12);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(60, 13);
            this.nameLabel.TabIndex = 0;
            // 
            // valueUpDown
            // 
            this.valueUpDown.Location = new System.Drawing.Point(80, 9);
            this.valueUpDown.Name = "valueUpDown";
            this.valueUpDown.Size = new System.Drawing.Size(70, 20);
            this.valueUpDown.TabIndex = 1;
            // 
            // setButton
            // 
            this.setButton.Location = new System.Drawing.Point(160, 7);
            this.setButton.Name = "setButton";
            this.setButton.Size = new System.Drawing.Size(50, 23);
            this.setButton.TabIndex = 2;
            this.setButton.Text = "Set";
            this.setButton.Click += new System.EventHandler(this.setButton_Click);
            // 
            // AnalogInputsWindow
            // 
            this.ClientSize = new System.Drawing.Size(220, 40);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.valueUpDown);
            this.Controls.Add(this.setButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AnalogInputsWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Analog Inputs";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AnalogInputsWindow_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.valueUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Shows the window for CPU input index (SIM_NATIVE_ANALOG_INPUT), named %IW0.index, or
        /// for port index of the cartridge in slot offset (SIM_CARTRIDGE_ANALOG_INPUT), named
        /// %IW0.(100 * (offset + 1) + index) as in the outputs tracing.
        /// </summary>
        internal void Show(DEV_TYPE type, int offset, int index)
        {
            AnalogInput analogInput = AnalogInput.getInstance();
            devType = type;
            this.offset = offset;
            port = index;

            if (type == DEV_TYPE.SIM_CARTRIDGE_ANALOG_INPUT)
            {
                nameLabel.Text = "%IW0." + (100 * (offset + 1) + index);
                valueUpDown.Minimum = analogInput.readCartridgePortMinRange(offset, index);
                valueUpDown.Maximum = analogInput.readCartridgePortMaxRange(offset, index);
                valueUpDown.Value = analogInput.readCartridgePort(offset, index);
            }
            else
            {
                nameLabel.Text = "%IW0." + index;
                valueUpDown.Minimum = analogInput.readCpuPortMinRange(index);
                valueUpDown.Maximum = analogInput.readCpuPortMaxRange(index);
                valueUpDown.Value = analogInput.readCpuPort(index);
            }

            IsFormShown = true;
            Show();
            Activate();
        }

        /// <summary>
        /// A cartridge port is enabled when it is first given a value, so that it reads back.
        /// </summary>
        private void setButton_Click(object sender, EventArgs e)
        {
            AnalogInput analogInput = AnalogInput.getInstance();
            int value = (int)valueUpDown.Value;

            if (devType == DEV_TYPE.SIM_CARTRIDGE_ANALOG_INPUT)
            {
                analogInput.enableCartridgePort(offset, port);
                analogInput.writeCartridgePort(offset, port, value);
                IDD_STATUS_DIALOG.getInstance().updateStatusDialogCartridgeInput(offset, port);
            }
            else
            {
                analogInput.writeCpuPort(port, value);
                IDD_STATUS_DIALOG.getInstance().updateStatusDialogAnalogInput(port);
            }
        }

        /// <summary>
        /// The user's close only hides the window, so the single instance stays usable.
        /// </summary>
        private void AnalogInputsWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                IsFormShown = false;
                Hide();
            }
        }
    }
}
