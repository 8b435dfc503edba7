/*
 * A borderless, always-on-top strip with rounded top corners sits just above the status dialog and
 * shows the hardware reference, firmware version, I/O issue count and forced input count,
 * refreshed by a one-second timer. The form is a lazily created singleton that Open and Shut show
 * and hide. Dragging it moves the status dialog too, keeping the same 20-pixel overlap that Open
 * sets up. Its small picture buttons hand their actions to the status dialog: toggling topmost,
 * minimizing, showing the top buttons, and closing on Alt+F4. A right-click menu opens the time
 * and tracing windows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;
using System.Xml;

namespace M2XXBDLG
{
    public partial class IDD_INFO_FORM : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Outline rebuilt by every roundFormOff call; the form's Region is created from it.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath p;
        private System.Windows.Forms.PictureBox picFix;
        private System.Windows.Forms.ImageList imlFiguras;
        /// <summary>
        /// True from a left mouse-down on the form until the matching mouse-up; MouseMove only
        /// moves the form while it is set.
        /// </summary>
        private bool MDrag;
        /// <summary>
        /// Cursor offset from the form's top-left corner, taken at mouse-down, so the form keeps
        /// the same grab point while it follows the cursor.
        /// </summary>
        private int MouseX, MouseY;
        private ResourceManager langRM;
        /// <summary>
        /// Read by contextMenuStrip1_Closing: while false, a close caused by an item click is
        /// cancelled and the menu stays open.
        /// </summary>
        private bool closeContextMenu;
        
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.PictureBox picTop;
        private System.Windows.Forms.Panel infoPanel;
        private System.Windows.Forms.Label refLabel;
        private System.Windows.Forms.Label fIoCountTextLabel;
        private System.Windows.Forms.Label IoIssueTextLabel;
        private System.Windows.Forms.Label fwVersionTextLabel;
        private System.Windows.Forms.Label refTextLabel;
        private System.Windows.Forms.Label fIoCountLabel;
        private System.Windows.Forms.Label IoIssueLabel;
        private System.Windows.Forms.Label fwVersionLabel;
        private System.Windows.Forms.ImageList imlFiguras02;
        private System.Windows.Forms.PictureBox picMin;
        private System.Windows.Forms.ToolTip picFixToolTip;
        private System.Windows.Forms.Timer updateInfoPanelTimer;
        /// <summary>
        /// Stays null until the first timer tick reads it, and becomes the empty string if the XML
        /// has no Version node, so the catalog file is loaded only once.
        /// </summary>
        private string fwVersion;
        
        /// <summary>
        /// Private so that getInstance is the only way to create the form.
        /// </summary>
        private IDD_INFO_FORM()
        {
            try
	        {
                InitializeComponent();

                langRM = new ResourceManager("M2XXBDLG.WinFormStrings", this.GetType().Assembly);
                IsFormShown = false;

                // Making this form the owner of each window ties them to this form in WinForms, so
                // they are minimized and closed with it and stay in front of it.
                AnalogInputsWindow.getInstance().Owner = this;
                DiscreteInputsWindow.getInstance().Owner = this;
                TracingConfigurationWindow.getInstance().Owner = this;
                TracingWindow.getInstance().Owner = this;
                IDD_TIME_WINDOW.getInstance().Owner = this;
                // Only the two top corners are rounded here; update repeats this call whenever the
                // width changes.
                roundFormOff(true, true, false, false);            
                updateStrings();

                closeContextMenu = true;
	        }
	        catch
	        {
		        // If any step throws, the partly built form is disposed before the exception is
		        // rethrown, so getInstance never stores it and a later call tries again.
		        base.Dispose(true);
		        throw;
	        }
        }

        /// <summary>
        /// When disposing is true, the designer container is released first, and base.Dispose still
        /// runs if that throws. The container owns the image lists, menu, timer and tooltip. The
        /// finalizer path only calls base.Dispose(false).
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
	        if (disposing)
	        {
		        try
		        {
			        disposeComponents( ); 
		        }
		        finally
		        {
			        base.Dispose(true);
		        }
	        }
	        else
	        {
		        base.Dispose(false);
	        }
        }

        /// <summary>
        /// Set only by the constructor, Open and Shut, so it can differ from Visible when
        /// restoreForm or another caller shows the form.
        /// </summary>
        private bool formShown;
        public bool IsFormShown
        {
	        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] get { return formShown; }
	        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] set { formShown = value; }
        }

        private void disposeComponents() { 
	        System.ComponentModel.IContainer container = components;
	        if (container != null)
	        {
		        container.Dispose(); 
	        }
        }

        /// <summary>
        /// The timer is enabled here, so its ticks start once the message loop runs, even before
        /// Open shows the form.
        /// </summary>
        public void InitializeComponent()
        {
	        this.components = new System.ComponentModel.Container();
	        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IDD_INFO_FORM));
	        this.picFix = new System.Windows.Forms.PictureBox();
	        this.imlFiguras = new System.Windows.Forms.ImageList(this.components);
	        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
	        this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
	        this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
	        this.picTop = new System.Windows.Forms.PictureBox();
	        this.infoPanel = new System.Windows.Forms.Panel();
	        this.fIoCountTextLabel = new System.Windows.Forms.Label();
	        this.IoIssueTextLabel = new System.Windows.Forms.Label();
	        this.fwVersionTextLabel = new System.Windows.Forms.Label();
	        this.refTextLabel = new System.Windows.Forms.Label();
	        this.fIoCountLabel = new System.Windows.Forms.Label();
	        this.IoIssueLabel = new System.Windows.Forms.Label();
	        this.fwVersionLabel = new System.Windows.Forms.Label();
	        this.refLabel = new System.Windows.Forms.Label();
	        this.imlFiguras02 = new System.Windows.Forms.ImageList(this.components);
	        this.updateInfoPanelTimer = new System.Windows.Forms.Timer(this.components);
	        this.picMin = new System.Windows.Forms.PictureBox();
	        this.picFixToolTip = new System.Windows.Forms.ToolTip(this.components);
	        ((System.ComponentModel.ISupportInitialize)(this.picFix)).BeginInit();
	        this.contextMenuStrip1.SuspendLayout();
	        ((System.ComponentModel.ISupportInitialize)(this.picTop)).BeginInit();
	        this.infoPanel.SuspendLayout();
	        ((System.ComponentModel.ISupportInitialize)(this.picMin)).BeginInit();
	        this.SuspendLayout();
	        // 
	        // picFix
	        // 
	        this.picFix.Cursor = System.Windows.Forms.Cursors.Hand;
	        this.picFix.Image = ((System.Drawing.Image)(resources.GetObject("picFix.Image")));
	        this.picFix.Location = new System.Drawing.Point(1, 1);
	        this.picFix.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
	        this.picFix.Name = "picFix";
	        this.picFix.Size = new System.Drawing.Size(17, 17);
	        this.picFix.TabIndex = 0;
	        this.picFix.TabStop = false;
	        this.picFix.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picFix_MouseClick);
	        this.picFix.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picFix_MouseDown);
	        this.picFix.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picFix_MouseUp);
	        // 
	        // imlFiguras
	        // 
	        this.imlFiguras.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlFiguras.ImageStream")));
	        this.imlFiguras.TransparentColor = System.Drawing.Color.Transparent;
	        this.imlFiguras.Images.SetKeyName(0, "form_st_right.bmp");
	        this.imlFiguras.Images.SetKeyName(1, "form_st_right_dw.bmp");
	        this.imlFiguras.Images.SetKeyName(2, "form_st_left_fix_off.bmp");
	        this.imlFiguras.Images.SetKeyName(3, "form_st_left_fix_on.bmp");
	        // 
	        // contextMenuStrip1
	        // 
	        this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
	        this.contextMenuStrip1.Name = "contextMenuStrip1";
	        this.contextMenuStrip1.Size = new System.Drawing.Size(176, 70);
	        this.contextMenuStrip1.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.contextMenuStrip1_Closing);
	        this.contextMenuStrip1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.contextMenuStrip1_MouseClick);
	        // 
	        // toolStripMenuItem1
	        // 
	        this.toolStripMenuItem1.Name = "toolStripMenuItem1";
	        this.toolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
	        this.toolStripMenuItem1.Text = "Time Management";
	        this.toolStripMenuItem1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStripMenuItem1_MouseUp);
	        // 
	        // toolStripMenuItem2
	        // 
	        this.toolStripMenuItem2.Name = "toolStripMenuItem2";
	        this.toolStripMenuItem2.Size = new System.Drawing.Size(175, 22);
	        this.toolStripMenuItem2.Text = "Outputs Tracing";
	        this.toolStripMenuItem2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStripMenuItem2_MouseUp);
	        // 
	        // picTop
	        // 
	        this.picTop.Anchor = System.Windows.Forms.AnchorStyles.Top;
	        this.picTop.Cursor = System.Windows.Forms.Cursors.Hand;
	        this.picTop.Image = ((System.Drawing.Image)(resources.GetObject("picTop.Image")));
	        this.picTop.Location = new System.Drawing.Point(101, 1);
	        this.picTop.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
	        this.picTop.Name = "picTop";
	        this.picTop.Size = new System.Drawing.Size(89, 12);
	        this.picTop.TabIndex = 6;
	        this.picTop.TabStop = false;
	        this.picTop.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picTop_MouseClick);
	        // 
	        // infoPanel
	        // 
	        this.infoPanel.BackColor = System.Drawing.Color.White;
	        this.infoPanel.Controls.Add(this.fIoCountTextLabel);
	        this.infoPanel.Controls.Add(this.IoIssueTextLabel);
	        this.infoPanel.Controls.Add(this.fwVersionTextLabel);
	        this.infoPanel.Controls.Add(this.refTextLabel);
	        this.infoPanel.Controls.Add(this.fIoCountLabel);
	        this.infoPanel.Controls.Add(this.IoIssueLabel);
	        this.infoPanel.Controls.Add(this.fwVersionLabel);
	        this.infoPanel.Controls.Add(this.refLabel);
	        this.infoPanel.Cursor = System.Windows.Forms.Cursors.Default;
	        this.infoPanel.Location = new System.Drawing.Point(2, 20);
	        this.infoPanel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
	        this.infoPanel.Name = "infoPanel";
	        this.infoPanel.Size = new System.Drawing.Size(284, 69);
	        this.infoPanel.TabIndex = 7;
	        // 
	        // fIoCountTextLabel
	        // 
	        this.fIoCountTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
	        this.fIoCountTextLabel.AutoSize = true;
	        this.fIoCountTextLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
	        this.fIoCountTextLabel.Location = new System.Drawing.Point(188, 51);
	        this.fIoCountTextLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
	        this.fIoCountTextLabel.Name = "fIoCountTextLabel";
	        this.fIoCountTextLabel.Size = new System.Drawing.Size(78, 12);
	        this.fIoCountTextLabel.TabIndex = 7;
	        this.fIoCountTextLabel.Text = "Forced I/O Text";
	        // 
	        // IoIssueTextLabel
	        // 
	        this.IoIssueTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
	        this.IoIssueTextLabel.AutoSize = true;
	        this.IoIssueTextLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
	        this.IoIssueTextLabel.Location = new System.Drawing.Point(188, 35);
	        this.IoIssueTextLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
	        this.IoIssueTextLabel.Name = "IoIssueTextLabel";
	        this.IoIssueTextLabel.Size = new System.Drawing.Size(71, 12);
	        this.IoIssueTextLabel.TabIndex = 6;
	        this.IoIssueTextLabel.Text = "I/O Issue Text";
	        // 
	        // fwVersionTextLabel
	        // 
	        this.fwVersionTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
	        this.fwVersionTextLabel.AutoSize = true;
	        this.fwVersionTextLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
	        this.fwVersionTextLabel.Location = new System.Drawing.Point(188, 20);
	        this.fwVersionTextLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
	        this.fwVersionTextLabel.Name = "fwVersionTextLabel";
	        this.fwVersionTextLabel.Size = new System.Drawing.Size(82, 12);
	        this.fwVersionTextLabel.TabIndex = 5;
	        this.fwVersionTextLabel.Text = "FW Version Text";
	        // 
	        // refTextLabel
	        // 
	        this.refTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
	        this.refTextLabel.AutoSize = true;
	        this.refTextLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
	        this.refTextLabel.Location = new System.Drawing.Point(188, 4);
	        this.refTextLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
	        this.refTextLabel.Name = "refTextLabel";
	        this.refTextLabel.Size = new System.Drawing.Size(77, 12);
	        this.refTextLabel.TabIndex = 4;
	        this.refTextLabel.Text = "Reference Text";
	        // 
	        // fIoCountLabel
	        // 
	        this.fIoCountLabel.AutoSize = true;
	        this.fIoCountLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
	        this.fIoCountLabel.Location = new System.Drawing.Point(5, 51);
	        this.fIoCountLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
	        this.fIoCountLabel.Name = "fIoCountLabel";
	        this.fIoCountLabel.Size = new System.Drawing.Size(59, 12);
	        this.fIoCountLabel.TabIndex = 3;
	        this.fIoCountLabel.Text = "Forced I/O:";
	        // 
	        // IoIssueLabel
	        // 
	        this.IoIssueLabel.AutoSize = true;
	        this.IoIssueLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
	        this.IoIssueLabel.Location = new System.Drawing.Point(5, 35);
	        this.IoIssueLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
	        this.IoIssueLabel.Name = "IoIssueLabel";
	        this.IoIssueLabel.Size = new System.Drawing.Size(52, 12);
	        this.IoIssueLabel.TabIndex = 2;
	        this.IoIssueLabel.Text = "I/O Issue:";
	        // 
	        // fwVersionLabel
	        // 
	        this.fwVersionLabel.AutoSize = true;
	        this.fwVersionLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
	        this.fwVersionLabel.Location = new System.Drawing.Point(5, 20);
	        this.fwVersionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
	        this.fwVersionLabel.Name = "fwVersionLabel";
	        this.fwVersionLabel.Size = new System.Drawing.Size(95, 12);
	        this.fwVersionLabel.TabIndex = 1;
	        this.fwVersionLabel.Text = "Firmware Version:";
	        // 
	        // refLabel
	        // 
	        this.refLabel.AutoSize = true;
	        this.refLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
	        this.refLabel.Location = new System.Drawing.Point(5, 4);
	        this.refLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
	        this.refLabel.Name = "refLabel";
	        this.refLabel.Size = new System.Drawing.Size(58, 12);
	        this.refLabel.TabIndex = 0;
	        this.refLabel.Text = "Reference:";
	        // 
	        // imlFiguras02
	        // 
	        this.imlFiguras02.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlFiguras02.ImageStream")));
	        this.imlFiguras02.TransparentColor = System.Drawing.Color.Transparent;
	        this.imlFiguras02.Images.SetKeyName(0, "form_sm_superior_up01.bmp");
	        this.imlFiguras02.Images.SetKeyName(1, "form_sm_superior_dw01.bmp");
	        // 
	        // updateInfoPanelTimer
	        // 
	        this.updateInfoPanelTimer.Enabled = true;
	        this.updateInfoPanelTimer.Interval = 1000;
	        this.updateInfoPanelTimer.Tick += new System.EventHandler(this.updateInfoPanelTimer_Tick);
	        // 
	        // picMin
	        // 
	        this.picMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
	        this.picMin.Cursor = System.Windows.Forms.Cursors.Hand;
	        this.picMin.Image = ((System.Drawing.Image)(resources.GetObject("picMin.Image")));
	        this.picMin.Location = new System.Drawing.Point(272, 1);
	        this.picMin.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
	        this.picMin.Name = "picMin";
	        this.picMin.Size = new System.Drawing.Size(17, 17);
	        this.picMin.TabIndex = 8;
	        this.picMin.TabStop = false;
	        this.picMin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picMin_MouseClick);
	        this.picMin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMin_MouseDown);
	        this.picMin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMin_MouseUp);
	        // 
	        // IDD_INFO_FORM
	        // 
	        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(166)))), ((int)(((byte)(0)))));
	        this.ClientSize = new System.Drawing.Size(290, 110);
	        this.Controls.Add(this.picMin);
	        this.Controls.Add(this.infoPanel);
	        this.Controls.Add(this.picTop);
	        this.Controls.Add(this.picFix);
	        this.Cursor = System.Windows.Forms.Cursors.NoMove2D;
	        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
	        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
	        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
	        this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
	        this.Name = "IDD_INFO_FORM";
	        this.ShowInTaskbar = false;
	        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
	        this.Text = "IDD_INFO_FORM";
	        this.TopMost = true;
	        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IDD_INFO_FORM_KeyDown);
	        this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.IDD_INFO_FORM_MouseClick);
	        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IDD_INFO_FORM_MouseDown);
	        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.IDD_INFO_FORM_MouseMove);
	        this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.IDD_INFO_FORM_MouseUp);
	        ((System.ComponentModel.ISupportInitialize)(this.picFix)).EndInit();
	        this.contextMenuStrip1.ResumeLayout(false);
	        ((System.ComponentModel.ISupportInitialize)(this.picTop)).EndInit();
	        this.infoPanel.ResumeLayout(false);
	        this.infoPanel.PerformLayout();
	        ((System.ComponentModel.ISupportInitialize)(this.picMin)).EndInit();
	        this.ResumeLayout(false);

        }

        /// <summary>
        /// Created on the first getInstance call and kept afterwards; Shut only hides it.
        /// </summary>
        private static IDD_INFO_FORM instance = null;

        public static IDD_INFO_FORM getInstance()
        {
            if (instance == null)
            {
                instance = new IDD_INFO_FORM();
            }

           return instance;
        }

        public void Open()
        {
            IDD_STATUS_DIALOG statusDialog = IDD_STATUS_DIALOG.getInstance();

            IsFormShown = true;

            // The bottom 20 pixels of the strip overlap the status dialog's top. With the dialog
            // at Top = 500 and a strip Height of 110, the strip's Top is 500 - 110 + 20 = 410.
            Location = new Point(statusDialog.Left, statusDialog.Top - this.Height + 20);
            Show();
        }

        public void Shut()
        {
            IsFormShown = false;

            this.Hide();
        }

        public void update(int width, string refString)
        {
            // The panel stays 6 pixels narrower than the form, for example 284 for a width of 290,
            // so the coloured border shows around it.
            this.Width = width;
            infoPanel.Width = this.Width - 6;
            // The next timer tick overwrites this with HwConfigurationXml.HwName.
            refTextLabel.Text = refString;

            // The Region is tied to the old size, so it must be rebuilt after a width change or
            // the window stays clipped to its previous width.
            roundFormOff(true, true, false, false);
        }

        /// <summary>
        /// Refreshes the strip each second: the reference is the CPU name, the firmware version
        /// the Version in the CPU's device description (read once), the I/O issue the number of
        /// configured expansion modules missing from the I/O image, and the forced I/O the number
        /// of inputs forced on from the simulator.
        /// </summary>
        private void updateInfoPanelTimer_Tick(object sender, EventArgs e)
        {
            DiscreteInput discInput = DiscreteInput.getInstance();
            int forced = 0;

            // The file name is the part of HwName before the first '/', trimmed, plus ".xml"; for
            // HwName "X / Y" the file is X.xml in the catalog directory.
            if (fwVersion == null)
            {
                XmlDocument doc = new XmlDocument();
                // With a null resolver, external DTDs and entities referenced by the catalog file
                // are not fetched while loading.
                doc.XmlResolver = null;
                doc.Load(HwConfigurationXml.CatalogDirectory + HwConfigurationXml.HwName.Split('/')[0].Trim() + ".xml");
                // local-name() matches the elements whatever namespace the catalog uses, and only
                // the first Version under a DeviceIdentification is taken.
                XmlNode node = doc.SelectSingleNode("//*[local-name()='DeviceIdentification']/*[local-name()='Version']");
                fwVersion = node == null ? "" : node.InnerText;
            }

            // Every bit that reads true in the CPU area, in each module and in each cartridge adds
            // one. For example, two CPU bits and one module bit set give 3.
            for (int i = 0; i < discInput.getCpuLength(); i++)
                forced += discInput.readCpuBit(i) ? 1 : 0;
            for (int m = 0; m < discInput.getNumberOfModules(); m++)
                for (int i = 0; i < discInput.getModuleLength(m); i++)
                    forced += discInput.readModuleBit(m, i) ? 1 : 0;
            for (int c = 0; c < discInput.getNumberOfCartridges(); c++)
                for (int i = 0; i < discInput.getCartridgeLength(c); i++)
                    forced += discInput.readCartridgeBit(c, i) ? 1 : 0;

            refTextLabel.Text = HwConfigurationXml.HwName;
            fwVersionTextLabel.Text = fwVersion;
            // This is the configured module count minus the modules present: 4 configured and 3
            // present shows "1". Nothing clamps the result, so it can go negative.
            IoIssueTextLabel.Text = Convert.ToString(HwConfigurationXml.ModulesCount - discInput.getNumberOfModules());
            fIoCountTextLabel.Text = Convert.ToString(forced);
        }

        public void setPicFixImage(Image img)
        {
            picFix.Image = img;
        }

        public void setPicMinVisibility([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]bool isVisible)
        {
            picMin.Visible = isVisible;
        }

        private void updateStrings()
        {
            refLabel.Text = langRM.GetString("INF_FORM_REF");
            fwVersionLabel.Text = langRM.GetString("INF_FORM_FW_VERSION");
            IoIssueLabel.Text = langRM.GetString("INF_FORM_IO_ISSUE");
            fIoCountLabel.Text = langRM.GetString("INF_FORM_FORCED_IO");
            toolStripMenuItem1.Text = langRM.GetString("TME_MNG_FORM_TITLE");
            toolStripMenuItem2.Text = langRM.GetString("TRC_FORM_TITLE");

            picFixToolTip.SetToolTip(picFix, langRM.GetString("GLOBAL_ALWAYS_ON_TOP"));
        }

        public void restoreForm()
        {
            Show();
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// The outline runs clockwise from the top-left: top edge, right edge, bottom edge, then
        /// left edge. Each selected corner gets a 10x10 quarter-arc, and the adjoining straight
        /// edges are shortened by 10 pixels so they meet the arc.
        /// </summary>
        private void roundFormOff([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool leftUpperCorner,
                                  [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool rightUpperCorner,
                                  [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool rightLowerCorner,
                                  [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool leftLowerCorner)
        {
            p = new GraphicsPath();

            Rectangle arc1 = new Rectangle(0, 0, 10, 10);
            // Offsetting by Width - 11 places the arc's box from Width - 11 to Width - 1, inside
            // the right border.
            Rectangle arc2 = new Rectangle(Width - 11, 0, 10, 10);
            Rectangle arc3 = new Rectangle(Width - 11, Height - 11, 10, 10);
            Rectangle arc4 = new Rectangle(0, Height - 11, 10, 10);

            int line1xs = 0;
            int line1xe = Width;
            int line2ys = 0;
            int line2ye = Height;
            int line3xs = 0;
            int line3xe = Width;
            int line4ys = Height;
            int line4ye = 0;

            if (leftUpperCorner == true)
            {
                line1xs = 10;
                line4ye = 10;
            }
            if (rightUpperCorner == true)
            {
                line1xe = Width - 10;
                line2ys = 10;
            }
            if (rightLowerCorner == true)
            {
                line2ye = Height - 10;
                line3xe = Width - 10;
            }
            if (leftLowerCorner == true)
            {
                line3xs = 10;
                line2ye = line2ye - 10;
            }

            // GraphicsPath joins each added segment to the end of the previous one, so the order
            // of the arcs and lines below fixes the shape.
            p.StartFigure();

            if (leftUpperCorner == true)
            {
                // A start angle of 180 with a 90-degree sweep traces the top-left quarter circle
                // from the left side to the top.
                p.AddArc(arc1, 180, 90);
            }
            p.AddLine(line1xs, 0, line1xe, 0);
            if (rightUpperCorner == true)
            {
                p.AddArc(arc2, -90, 90);
            }
            p.AddLine(Width, line2ys, Width, line2ye);
            if (rightLowerCorner == true)
            {
                p.AddArc(arc3, 0, 90);
            }
            p.AddLine(line3xe, Height, line3xs, Height);
            if (leftLowerCorner == true)
            {
                p.AddArc(arc4, 90, 90);
            }
            p.AddLine(0, line4ys, 0, line4ye);
            p.CloseFigure();

            // Clicks and painting outside this Region are cut off, which is what makes the corners
            // appear rounded.
            this.Region = new Region(p);
        }

        private void picFix_MouseClick(object sender, MouseEventArgs e)
        {
            // WinForms raises MouseClick before MouseUp, so picFix_MouseUp sees TopMost after
            // ManageTopMost has run.
            if (e.Button == MouseButtons.Left)
            {
                IDD_STATUS_DIALOG.getInstance().ManageTopMost();
            }
        }

        private void picFix_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                IDD_STATUS_DIALOG statusDialog = IDD_STATUS_DIALOG.getInstance();

                // While the button is held, the image opposite to the current state is shown as
                // pressed feedback, and the status dialog's button mirrors it.
                if (TopMost)
                {
                    picFix.Image = imlFiguras.Images[2];
                    statusDialog.setPicFixImage(imlFiguras.Images[2]);
                }
                else
                {
                    picFix.Image = imlFiguras.Images[3];
                    statusDialog.setPicFixImage(imlFiguras.Images[3]);
                }
            }
        }

        private void picFix_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                IDD_STATUS_DIALOG statusDialog = IDD_STATUS_DIALOG.getInstance();

                // After the click, image 3 is shown when TopMost is set and image 2 when it is
                // not, on both this form and the status dialog.
                if (TopMost)
                {
                    picFix.Image = imlFiguras.Images[3];
                    statusDialog.setPicFixImage(imlFiguras.Images[3]);
                }
                else
                {
                    picFix.Image = imlFiguras.Images[2];
                    statusDialog.setPicFixImage(imlFiguras.Images[2]);
                }
            }
        }

        private void toolStripMenuItem1_MouseUp(object sender, MouseEventArgs e)
        {
            // The menu items react only to the left button, so a right-click inside the menu
            // leaves it open without opening a window.
            if (e.Button == MouseButtons.Left)
            {
                IDD_TIME_WINDOW.getInstance().Show();
                IDD_TIME_WINDOW.getInstance().F_FormShow = true;
            }
        }

        private void toolStripMenuItem2_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TracingWindow.getInstance().Open();
            }
        }

        private void picTop_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The status dialog shows its top buttons and this strip hides itself, so the two
                // act as alternatives.
                IDD_STATUS_DIALOG.getInstance().showTopButtons();
                Shut();
            }
        }

        private void IDD_INFO_FORM_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point p = e.Location;
                // e.Location is in client coordinates, and passing this form as the owner control
                // puts the menu at the click point.
                contextMenuStrip1.Show(this, p);
            }
        }

        private void IDD_INFO_FORM_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MDrag = true;
                // With the cursor at (300, 400) and the form at Left 250, Top 380, the offset is
                // MouseX = 50, MouseY = 20.
                MouseX = Cursor.Position.X - this.Left;
                MouseY = Cursor.Position.Y - this.Top;
            }            
        }

        private void IDD_INFO_FORM_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                IDD_STATUS_DIALOG statusDialog = IDD_STATUS_DIALOG.getInstance();

                if (MDrag == true)
                {
                    this.Top = Cursor.Position.Y - MouseY;
                    this.Left = Cursor.Position.X - MouseX;

                    statusDialog.Left = this.Left;
                    // This is the inverse of Open's placement: the dialog's Top equals this form's
                    // Top + Height - 20, which keeps the 20-pixel overlap while dragging.
                    statusDialog.Top = this.Height + (this.Top - 20);

                    this.Refresh();
                    // Both forms are repainted on every move so they stay in step while being
                    // dragged.
                    statusDialog.redraw();
                }
            }
        }

        private void IDD_INFO_FORM_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MDrag = false;
                this.Refresh();
            }
        }

        private void picMin_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The minimize button shows imlFiguras image 1 while pressed and returns to image
                // 0 on release; its action runs in picMin_MouseClick.
                picMin.Image = imlFiguras.Images[1];
            }
        }

        private void picMin_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                picMin.Image = imlFiguras.Images[0];
            }
        }

        private void picMin_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                IDD_STATUS_DIALOG.getInstance().minimizeForm();
            }
        }

        private void IDD_INFO_FORM_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 here closes the status dialog, not this borderless strip.
            if (e.KeyCode == Keys.F4 && e.Alt == true)
            {
                IDD_STATUS_DIALOG.getInstance().Close();
            }
        }

        private void contextMenuStrip1_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked && closeContextMenu == false)
            {
                e.Cancel = true;
            }
        }

        private void contextMenuStrip1_MouseClick(object sender, MouseEventArgs e)
        {
            // A left click on the menu lets the next item-click close go through; any other button
            // makes contextMenuStrip1_Closing cancel it.
            if (e.Button == MouseButtons.Left)
            {
                closeContextMenu = true;
            }
            else
            {
                closeContextMenu = false;
            }
        }

    }
}
