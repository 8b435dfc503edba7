/*
 * On its first Open it reads the DiscreteOutput and AnalogOutput singletons and adds one checkable
 * name per output. OK wraps each checked name in a SelectedOutput and passes the whole list to the
 * shared TracingWindow, which sorts it and rebuilds its rows. IsFormShown follows visibility: Open
 * sets it, and OK or a user close clears it. A user close hides the single instance instead of
 * disposing it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace M2XXBDLG
{
    /// <summary>
    /// Chooses the outputs to trace from every output the I/O models hold: CPU and module digital
    /// outputs (%Q0.n, %Qm.n) and module and cartridge analog outputs (%QWm.n, %QW0.100 + n for
    /// slot 1, %QW0.200 + n for slot 2). OK hands them to the tracing window.
    /// </summary>
    public partial class TracingConfigurationWindow : System.Windows.Forms.Form
    {
        private static TracingConfigurationWindow instance = null;
        private System.Windows.Forms.CheckedListBox outputsListBox;
        private System.Windows.Forms.Button okButton;

        public bool IsFormShown { get; set; }

        private TracingConfigurationWindow()
        {
            InitializeComponent();
        }

        public static TracingConfigurationWindow getInstance()
        {
            if (instance == null)
            {
                instance = new TracingConfigurationWindow();
            }
            return instance;
        }

        private void InitializeComponent()
        {
            this.outputsListBox = new System.Windows.Forms.CheckedListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // outputsListBox
            // 
            this.outputsListBox.CheckOnClick = true;
            this.outputsListBox.Location = new System.Drawing.Point(8, 8);
            this.outputsListBox.Name = "outputsListBox";
            this.outputsListBox.Size = new System.Drawing.Size(160, 214);
            this.outputsListBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(8, 226);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(160, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // TracingConfigurationWindow
            // 
            this.ClientSize = new System.Drawing.Size(176, 256);
            this.Controls.Add(this.outputsListBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TracingConfigurationWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Outputs Tracing Configuration";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TracingConfigurationWindow_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The list is filled on the first opening; the I/O models do not change afterwards, so
        /// later openings keep the user's choice.
        /// </summary>
        public void Open()
        {
            // If the models report no outputs, the list stays empty and the fill is tried again on
            // every opening.
            if (outputsListBox.Items.Count == 0)
            {
                DiscreteOutput discOutput = DiscreteOutput.getInstance();
                AnalogOutput analogOutput = AnalogOutput.getInstance();

                for (int i = 0; i < discOutput.getCpuLength(); i++)
                    outputsListBox.Items.Add("%Q0." + i);
                // Module numbers start at 1 because 0 names the CPU: module index 1 with output 3
                // gives %Q2.3.
                for (int m = 0; m < discOutput.getNumberOfModules(); m++)
                    for (int i = 0; i < discOutput.getModuleLength(m); i++)
                        outputsListBox.Items.Add("%Q" + (m + 1) + "." + i);
                for (int m = 0; m < analogOutput.getNumberOfModules(); m++)
                    for (int i = 0; i < analogOutput.getModuleLength(m); i++)
                        outputsListBox.Items.Add("%QW" + (m + 1) + "." + i);
                // Example: the second cartridge (c = 1) with i = 4 gives %QW0.204.
                for (int c = 0; c < analogOutput.getNumberOfCartridges(); c++)
                    for (int i = 0; i < analogOutput.getCartridgeLength(c); i++)
                        outputsListBox.Items.Add("%QW0." + (100 * (c + 1) + i));
            }
            IsFormShown = true;
            Show();
            Activate();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            ArrayList outputs = new ArrayList();
            foreach (string name in outputsListBox.CheckedItems)
            {
                // The second argument counts the checked names seen so far: 0, 1, 2 in list order.
                // Unchecked items are skipped, and with nothing checked an empty list clears the
                // tracing rows.
                outputs.Add(new SelectedOutput(name, outputs.Count));
            }
            TracingWindow.getInstance().setSelectedOutputs(outputs);
            IsFormShown = false;
            Hide();
        }

        private void TracingConfigurationWindow_FormClosing(object sender, FormClosingEventArgs e)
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
