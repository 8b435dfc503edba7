/*
 * The Set button stores the picker's value minus the PC's current time in clockOffset, and a
 * one-second timer redraws the label as PC time plus that offset. A user close only hides the
 * shared instance, so the offset and the running timer survive between openings.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace M2XXBDLG
{
    /// <summary>
    /// Time management: shows the simulated controller clock, ticking each second, and sets it to
    /// the date and time chosen in the picker. The clock is kept as an offset from the PC clock.
    /// </summary>
    public partial class IDD_TIME_WINDOW : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created on the first getInstance call and reused after that.
        /// </summary>
        private static IDD_TIME_WINDOW instance = null;
        private TimeSpan clockOffset = TimeSpan.Zero;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label clockLabel;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Button setButton;
        private System.Windows.Forms.Timer clockTimer;

        /// <summary>
        /// Set by whoever shows the window and cleared when the user closes it; the status dialog
        /// restores the window from the tray only while this is set.
        /// </summary>
        public bool F_FormShow { get; set; }

        private IDD_TIME_WINDOW()
        {
            InitializeComponent();
            Text = new ResourceManager("M2XXBDLG.WinFormStrings", GetType().Assembly).GetString("TME_MNG_FORM_TITLE");
            // Fills the label at once, because the timer enabled in InitializeComponent first
            // ticks a second later.
            showClock();
        }

        public static IDD_TIME_WINDOW getInstance()
        {
            if (instance == null)
            {
                instance = new IDD_TIME_WINDOW();
            }
            return instance;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.clockLabel = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.setButton = new System.Windows.Forms.Button();
            this.clockTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // clockLabel
            // 
            this.clockLabel.Location = new System.Drawing.Point(8, 8);
            this.clockLabel.Name = "clockLabel";
            this.clockLabel.Size = new System.Drawing.Size(200, 16);
            this.clockLabel.TabIndex = 0;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(8, 30);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(140, 20);
            this.dateTimePicker1.TabIndex = 1;
            // 
            // setButton
            // 
            this.setButton.Location = new System.Drawing.Point(156, 28);
            this.setButton.Name = "setButton";
            this.setButton.Size = new System.Drawing.Size(52, 23);
            this.setButton.TabIndex = 2;
            this.setButton.Text = "Set";
            this.setButton.Click += new System.EventHandler(this.setButton_Click);
            // 
            // clockTimer
            // 
            this.clockTimer.Enabled = true;
            this.clockTimer.Interval = 1000;
            this.clockTimer.Tick += new System.EventHandler(this.clockTimer_Tick);
            // 
            // IDD_TIME_WINDOW
            // 
            this.ClientSize = new System.Drawing.Size(216, 58);
            this.Controls.Add(this.clockLabel);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.setButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "IDD_TIME_WINDOW";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IDD_TIME_WINDOW_FormClosing);
            this.ResumeLayout(false);
        }

        private void showClock()
        {
            clockLabel.Text = (DateTime.Now + clockOffset).ToString("yyyy-MM-dd HH:mm:ss");
        }

        private void clockTimer_Tick(object sender, EventArgs e)
        {
            showClock();
        }

        private void setButton_Click(object sender, EventArgs e)
        {
            // Example: a picker value one hour ahead of the PC clock gives an offset of +1:00:00,
            // so every later tick shows PC time plus one hour.
            clockOffset = dateTimePicker1.Value - DateTime.Now;
            showClock();
        }

        private void IDD_TIME_WINDOW_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Other close reasons, such as application exit, are left to close the form
                // normally.
                e.Cancel = true;
                F_FormShow = false;
                Hide();
            }
        }
    }
}
