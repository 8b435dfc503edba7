/*
 * Open shows the shared window and starts a 500 ms refresh timer. setSelectedOutputs sorts and
 * stores the list from the configuration window, rebuilds the rows and gives each output the index
 * of its row. Each tick then rewrites only the Value column of those rows. A user close stops the
 * timer and hides the instance instead of disposing it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace M2XXBDLG
{
    /// <summary>
    /// Outputs tracing: one row per output chosen in the tracing configuration window, with its
    /// value read again on every tick of refreshTimer.
    /// </summary>
    public partial class TracingWindow : System.Windows.Forms.Form
    {
        private static TracingWindow instance = null;
        /// <summary>
        /// Starts empty, so ticks before the first configuration change nothing.
        /// </summary>
        private ArrayList selectedOutputs = new ArrayList();
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView outputsListView;
        private System.Windows.Forms.ColumnHeader nameColumn;
        private System.Windows.Forms.ColumnHeader valueColumn;
        private System.Windows.Forms.Button configureButton;
        private System.Windows.Forms.Timer refreshTimer;

        public bool IsFormShown { get; set; }

        private TracingWindow()
        {
            InitializeComponent();
            Text = new ResourceManager("M2XXBDLG.WinFormStrings", GetType().Assembly).GetString("TRC_FORM_TITLE");
        }

        public static TracingWindow getInstance()
        {
            if (instance == null)
            {
                instance = new TracingWindow();
            }
            return instance;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.outputsListView = new System.Windows.Forms.ListView();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.valueColumn = new System.Windows.Forms.ColumnHeader();
            this.configureButton = new System.Windows.Forms.Button();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // outputsListView
            // 
            this.outputsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.valueColumn});
            this.outputsListView.FullRowSelect = true;
            this.outputsListView.Location = new System.Drawing.Point(8, 8);
            this.outputsListView.Name = "outputsListView";
            this.outputsListView.Size = new System.Drawing.Size(200, 200);
            this.outputsListView.TabIndex = 0;
            this.outputsListView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Output";
            this.nameColumn.Width = 100;
            // 
            // valueColumn
            // 
            this.valueColumn.Text = "Value";
            this.valueColumn.Width = 80;
            // 
            // configureButton
            // 
            this.configureButton.Location = new System.Drawing.Point(8, 214);
            this.configureButton.Name = "configureButton";
            this.configureButton.Size = new System.Drawing.Size(200, 23);
            this.configureButton.TabIndex = 1;
            this.configureButton.Text = "Configure...";
            this.configureButton.Click += new System.EventHandler(this.configureButton_Click);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 500;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // TracingWindow
            // 
            this.ClientSize = new System.Drawing.Size(216, 244);
            this.Controls.Add(this.outputsListView);
            this.Controls.Add(this.configureButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TracingWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TracingWindow_FormClosing);
            this.ResumeLayout(false);
        }

        public void Open()
        {
            IsFormShown = true;
            Show();
            Activate();
            // The timer is not enabled in InitializeComponent, so values refresh only between Open
            // and a user close.
            refreshTimer.Start();
        }

        /// <summary>
        /// Replaces the traced outputs. They are sorted with SelectedOutputComparer, and each
        /// output's rowIndex becomes its row in the list.
        /// </summary>
        public void setSelectedOutputs(ArrayList outputs)
        {
            // Sorts the caller's list in place, and that same list object is kept as state.
            outputs.Sort(new SelectedOutputComparer());
            selectedOutputs = outputs;
            outputsListView.Items.Clear();
            for (int i = 0; i < outputs.Count; i++)
            {
                SelectedOutput output = (SelectedOutput)outputs[i];
                // rowIndex and the row are set from the same i after sorting, so each tick's
                // Items[rowIndex] lands on this output's row.
                output.rowIndex = i;
                outputsListView.Items.Add(new ListViewItem(new string[] { output.name, Convert.ToString(output.getOutputValue()) }));
            }
        }

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            foreach (SelectedOutput output in selectedOutputs)
            {
                // SubItems[1] is the Value column; index 0 holds the name and is never rewritten.
                outputsListView.Items[output.rowIndex].SubItems[1].Text = Convert.ToString(output.getOutputValue());
            }
        }

        private void configureButton_Click(object sender, EventArgs e)
        {
            TracingConfigurationWindow.getInstance().Open();
        }

        private void TracingWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                IsFormShown = false;
                refreshTimer.Stop();
                Hide();
            }
        }
    }
}
