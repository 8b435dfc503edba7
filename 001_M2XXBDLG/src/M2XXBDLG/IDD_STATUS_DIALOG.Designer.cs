using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace M2XXBDLG
{
    public partial class IDD_STATUS_DIALOG : System.Windows.Forms.Form
    {
        private IDD_STATUS_DIALOG()
        {
            InitializeComponent();

            langRM = new ResourceManager("M2XXBDLG.WinFormStrings", this.GetType().Assembly);
            // The info strip is made first: the Load handler and the top buttons use it.
            infoForm = IDD_INFO_FORM.getInstance();
            populateStatusDialog();
            addExpansionModules();
            roundFormOff(true, true, true, true);
            updateStrings();

            // This starts as true, so the first item click closes the menu normally.
            closeContextMenu = true;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IDD_STATUS_DIALOG));
            this.picFix = new System.Windows.Forms.PictureBox();
            this.picMin = new System.Windows.Forms.PictureBox();
            this.picTop = new System.Windows.Forms.PictureBox();
            this.i_labelPortOvalShape16 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.imlFiguras = new System.Windows.Forms.ImageList(this.components);
            this.imlFiguras02 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.clickTimer = new System.Windows.Forms.Timer(this.components);
            this.updateOutputsTimer = new System.Windows.Forms.Timer(this.components);
            this.initCartridges = new System.Windows.Forms.Timer(this.components);
            this.tmrRefresh = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.picFixToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.rotatingLabel1 = new Labels.RotatingLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.pwrLedLabel = new System.Windows.Forms.Label();
            this.errLedLabel = new System.Windows.Forms.Label();
            this.statLedLabel = new System.Windows.Forms.Label();
            this.runLedLabel = new System.Windows.Forms.Label();
            this.inGroupLabel = new System.Windows.Forms.Label();
            this.outGroupLabel = new System.Windows.Forms.Label();
            this.analogGroupLabel = new System.Windows.Forms.Label();
            this.cart1GroupLabel = new System.Windows.Forms.Label();
            this.cart2GroupLabel = new System.Windows.Forms.Label();
            this.iLabel0 = new System.Windows.Forms.Label();
            this.iLabel1 = new System.Windows.Forms.Label();
            this.iLabel2 = new System.Windows.Forms.Label();
            this.iLabel3 = new System.Windows.Forms.Label();
            this.iLabel4 = new System.Windows.Forms.Label();
            this.iLabel5 = new System.Windows.Forms.Label();
            this.iLabel6 = new System.Windows.Forms.Label();
            this.iLabel7 = new System.Windows.Forms.Label();
            this.iLabel8 = new System.Windows.Forms.Label();
            this.iLabel9 = new System.Windows.Forms.Label();
            this.iLabel10 = new System.Windows.Forms.Label();
            this.iLabel11 = new System.Windows.Forms.Label();
            this.iLabel12 = new System.Windows.Forms.Label();
            this.iLabel13 = new System.Windows.Forms.Label();
            this.iLabel14 = new System.Windows.Forms.Label();
            this.iLabel15 = new System.Windows.Forms.Label();
            this.iLabel16 = new System.Windows.Forms.Label();
            this.iLabel17 = new System.Windows.Forms.Label();
            this.iLabel18 = new System.Windows.Forms.Label();
            this.iLabel19 = new System.Windows.Forms.Label();
            this.iLabel20 = new System.Windows.Forms.Label();
            this.iLabel21 = new System.Windows.Forms.Label();
            this.iLabel22 = new System.Windows.Forms.Label();
            this.iLabel23 = new System.Windows.Forms.Label();
            this.iLabel24 = new System.Windows.Forms.Label();
            this.iLabel25 = new System.Windows.Forms.Label();
            this.iLabel26 = new System.Windows.Forms.Label();
            this.iLabel27 = new System.Windows.Forms.Label();
            this.iLabel28 = new System.Windows.Forms.Label();
            this.iLabel29 = new System.Windows.Forms.Label();
            this.iLabel30 = new System.Windows.Forms.Label();
            this.iLabel31 = new System.Windows.Forms.Label();
            this.iLabel32 = new System.Windows.Forms.Label();
            this.iLabel33 = new System.Windows.Forms.Label();
            this.iLabel34 = new System.Windows.Forms.Label();
            this.iLabel35 = new System.Windows.Forms.Label();
            this.oLabel0 = new System.Windows.Forms.Label();
            this.oLabel1 = new System.Windows.Forms.Label();
            this.oLabel2 = new System.Windows.Forms.Label();
            this.oLabel3 = new System.Windows.Forms.Label();
            this.oLabel4 = new System.Windows.Forms.Label();
            this.oLabel5 = new System.Windows.Forms.Label();
            this.oLabel6 = new System.Windows.Forms.Label();
            this.oLabel7 = new System.Windows.Forms.Label();
            this.oLabel8 = new System.Windows.Forms.Label();
            this.oLabel9 = new System.Windows.Forms.Label();
            this.oLabel10 = new System.Windows.Forms.Label();
            this.oLabel11 = new System.Windows.Forms.Label();
            this.oLabel12 = new System.Windows.Forms.Label();
            this.oLabel13 = new System.Windows.Forms.Label();
            this.oLabel14 = new System.Windows.Forms.Label();
            this.oLabel15 = new System.Windows.Forms.Label();
            this.oLabel16 = new System.Windows.Forms.Label();
            this.oLabel17 = new System.Windows.Forms.Label();
            this.oLabel18 = new System.Windows.Forms.Label();
            this.oLabel19 = new System.Windows.Forms.Label();
            this.oLabel20 = new System.Windows.Forms.Label();
            this.oLabel21 = new System.Windows.Forms.Label();
            this.oLabel22 = new System.Windows.Forms.Label();
            this.oLabel23 = new System.Windows.Forms.Label();
            this.aLabel0 = new System.Windows.Forms.Label();
            this.aLabel1 = new System.Windows.Forms.Label();
            this.aLabel2 = new System.Windows.Forms.Label();
            this.aLabel3 = new System.Windows.Forms.Label();
            this.c1Label0 = new System.Windows.Forms.Label();
            this.c1Label1 = new System.Windows.Forms.Label();
            this.c1Label2 = new System.Windows.Forms.Label();
            this.c1Label3 = new System.Windows.Forms.Label();
            this.c1Label4 = new System.Windows.Forms.Label();
            this.c1Label5 = new System.Windows.Forms.Label();
            this.c1Label6 = new System.Windows.Forms.Label();
            this.c2Label0 = new System.Windows.Forms.Label();
            this.c2Label1 = new System.Windows.Forms.Label();
            this.c2Label2 = new System.Windows.Forms.Label();
            this.c2Label3 = new System.Windows.Forms.Label();
            this.c2Label4 = new System.Windows.Forms.Label();
            this.c2Label5 = new System.Windows.Forms.Label();
            this.c2Label6 = new System.Windows.Forms.Label();
            this.c1LabelIN = new System.Windows.Forms.Label();
            this.c1LabelOUT = new System.Windows.Forms.Label();
            this.c2LabelIN = new System.Windows.Forms.Label();
            this.c2LabelOUT = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picFix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.i_labelPortOvalShape16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // picFix
            // 
            this.picFix.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picFix.Image = ((System.Drawing.Image)(resources.GetObject("picFix.Image")));
            this.picFix.Location = new System.Drawing.Point(1, 1);
            this.picFix.Name = "picFix";
            this.picFix.Size = new System.Drawing.Size(17, 17);
            this.picFix.TabIndex = 0;
            this.picFix.TabStop = false;
            this.picFix.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picFix_MouseClick);
            this.picFix.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picFix_MouseDown);
            this.picFix.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picFix_MouseUp);
            // 
            // picMin
            // 
            this.picMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMin.Image = ((System.Drawing.Image)(resources.GetObject("picMin.Image")));
            this.picMin.Location = new System.Drawing.Point(397, 1);
            this.picMin.Name = "picMin";
            this.picMin.Size = new System.Drawing.Size(17, 17);
            this.picMin.TabIndex = 1;
            this.picMin.TabStop = false;
            this.picMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picMin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picMin_MouseClick);
            this.picMin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMin_MouseDown);
            this.picMin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMin_MouseUp);
            // 
            // picTop
            // 
            this.picTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picTop.Image = ((System.Drawing.Image)(resources.GetObject("picTop.Image")));
            this.picTop.Location = new System.Drawing.Point(165, 1);
            this.picTop.Name = "picTop";
            this.picTop.Size = new System.Drawing.Size(89, 12);
            this.picTop.TabIndex = 2;
            this.picTop.TabStop = false;
            this.picTop.Click += new System.EventHandler(this.picTop_Click);
            this.picTop.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picTop_MouseClick);
            // 
            // i_labelPortOvalShape16
            // 
            this.i_labelPortOvalShape16.Location = new System.Drawing.Point(0, 0);
            this.i_labelPortOvalShape16.Name = "i_labelPortOvalShape16";
            this.i_labelPortOvalShape16.Size = new System.Drawing.Size(8, 8);
            this.i_labelPortOvalShape16.TabIndex = 3;
            this.i_labelPortOvalShape16.TabStop = false;
            this.i_labelPortOvalShape16.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(0, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(57, 110);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(0, 2);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(57, 110);
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(0, 2);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(57, 110);
            this.pictureBox3.TabIndex = 6;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Location = new System.Drawing.Point(0, 2);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(87, 110);
            this.pictureBox4.TabIndex = 7;
            this.pictureBox4.TabStop = false;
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
            // imlFiguras02
            // 
            this.imlFiguras02.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlFiguras02.ImageStream")));
            this.imlFiguras02.TransparentColor = System.Drawing.Color.Transparent;
            this.imlFiguras02.Images.SetKeyName(0, "form_sm_superior_up01.bmp");
            this.imlFiguras02.Images.SetKeyName(1, "form_sm_superior_dw01.bmp");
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
            // clickTimer
            // 
            this.clickTimer.Tick += new System.EventHandler(this.clickTimer_Tick);
            // 
            // updateOutputsTimer
            // 
            this.updateOutputsTimer.Enabled = true;
            this.updateOutputsTimer.Interval = 100;
            this.updateOutputsTimer.Tick += new System.EventHandler(this.updateStatusDialogOutputs);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "M2XXBDLG";
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // rotatingLabel1
            // 
            this.rotatingLabel1.AutoSize = false;
            this.rotatingLabel1.BackColor = System.Drawing.Color.White;
            this.rotatingLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rotatingLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(166)))), ((int)(((byte)(0)))));
            this.rotatingLabel1.Location = new System.Drawing.Point(0, 0);
            this.rotatingLabel1.Name = "rotatingLabel1";
            this.rotatingLabel1.NewText = null;
            this.rotatingLabel1.RotateAngle = -90;
            this.rotatingLabel1.Size = new System.Drawing.Size(14, 119);
            this.rotatingLabel1.TabIndex = 8;
            this.rotatingLabel1.X = -55F;
            this.rotatingLabel1.Y = -7F;
            // 
            // pwrLedLabel
            // 
            this.pwrLedLabel.AutoSize = true;
            this.pwrLedLabel.BackColor = System.Drawing.Color.Transparent;
            this.pwrLedLabel.Font = new System.Drawing.Font("Arial", 9.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pwrLedLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(166)))), ((int)(((byte)(0)))));
            this.pwrLedLabel.Location = new System.Drawing.Point(16, 14);
            this.pwrLedLabel.Name = "pwrLedLabel";
            this.pwrLedLabel.TabIndex = 9;
            this.pwrLedLabel.Text = "PWR";
            // 
            // errLedLabel
            // 
            this.errLedLabel.AutoSize = true;
            this.errLedLabel.BackColor = System.Drawing.Color.Transparent;
            this.errLedLabel.Font = new System.Drawing.Font("Arial", 9.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.errLedLabel.ForeColor = System.Drawing.Color.DarkGray;
            this.errLedLabel.Location = new System.Drawing.Point(16, 36);
            this.errLedLabel.Name = "errLedLabel";
            this.errLedLabel.TabIndex = 10;
            this.errLedLabel.Text = "ERR";
            // 
            // statLedLabel
            // 
            this.statLedLabel.AutoSize = true;
            this.statLedLabel.BackColor = System.Drawing.Color.Transparent;
            this.statLedLabel.Font = new System.Drawing.Font("Arial", 9.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.statLedLabel.ForeColor = System.Drawing.Color.DarkGray;
            this.statLedLabel.Location = new System.Drawing.Point(16, 58);
            this.statLedLabel.Name = "statLedLabel";
            this.statLedLabel.TabIndex = 11;
            this.statLedLabel.Text = "STAT";
            // 
            // runLedLabel
            // 
            this.runLedLabel.AutoSize = true;
            this.runLedLabel.BackColor = System.Drawing.Color.Transparent;
            this.runLedLabel.Font = new System.Drawing.Font("Arial", 9.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.runLedLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(166)))), ((int)(((byte)(0)))));
            this.runLedLabel.Location = new System.Drawing.Point(16, 80);
            this.runLedLabel.Name = "runLedLabel";
            this.runLedLabel.TabIndex = 12;
            this.runLedLabel.Text = "RUN";
            // 
            // inGroupLabel
            // 
            this.inGroupLabel.AutoSize = true;
            this.inGroupLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(166)))), ((int)(((byte)(0)))));
            this.inGroupLabel.Font = new System.Drawing.Font("Arial", 9.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.inGroupLabel.ForeColor = System.Drawing.Color.White;
            this.inGroupLabel.Location = new System.Drawing.Point(22, 0);
            this.inGroupLabel.Name = "inGroupLabel";
            this.inGroupLabel.TabIndex = 13;
            this.inGroupLabel.Text = "IN";
            // 
            // outGroupLabel
            // 
            this.outGroupLabel.AutoSize = true;
            this.outGroupLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(166)))), ((int)(((byte)(0)))));
            this.outGroupLabel.Font = new System.Drawing.Font("Arial", 9.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.outGroupLabel.ForeColor = System.Drawing.Color.White;
            this.outGroupLabel.Location = new System.Drawing.Point(16, 0);
            this.outGroupLabel.Name = "outGroupLabel";
            this.outGroupLabel.TabIndex = 14;
            this.outGroupLabel.Text = "OUT";
            // 
            // analogGroupLabel
            // 
            this.analogGroupLabel.AutoSize = true;
            this.analogGroupLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(166)))), ((int)(((byte)(0)))));
            this.analogGroupLabel.Font = new System.Drawing.Font("Arial", 9.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.analogGroupLabel.ForeColor = System.Drawing.Color.White;
            this.analogGroupLabel.Location = new System.Drawing.Point(21, 0);
            this.analogGroupLabel.Name = "analogGroupLabel";
            this.analogGroupLabel.TabIndex = 15;
            this.analogGroupLabel.Text = "AI";
            // 
            // cart1GroupLabel
            // 
            this.cart1GroupLabel.AutoSize = true;
            this.cart1GroupLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(166)))), ((int)(((byte)(0)))));
            this.cart1GroupLabel.Font = new System.Drawing.Font("Arial", 9.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cart1GroupLabel.ForeColor = System.Drawing.Color.White;
            this.cart1GroupLabel.Location = new System.Drawing.Point(26, 0);
            this.cart1GroupLabel.Name = "cart1GroupLabel";
            this.cart1GroupLabel.TabIndex = 16;
            this.cart1GroupLabel.Text = "CART1";
            // 
            // cart2GroupLabel
            // 
            this.cart2GroupLabel.AutoSize = true;
            this.cart2GroupLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(166)))), ((int)(((byte)(0)))));
            this.cart2GroupLabel.Font = new System.Drawing.Font("Arial", 9.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cart2GroupLabel.ForeColor = System.Drawing.Color.White;
            this.cart2GroupLabel.Location = new System.Drawing.Point(26, 56);
            this.cart2GroupLabel.Name = "cart2GroupLabel";
            this.cart2GroupLabel.TabIndex = 17;
            this.cart2GroupLabel.Text = "CART2";
            // 
            // iLabel0
            // 
            this.iLabel0.AutoSize = true;
            this.iLabel0.BackColor = System.Drawing.Color.Transparent;
            this.iLabel0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel0.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel0.ForeColor = System.Drawing.Color.Black;
            this.iLabel0.Location = new System.Drawing.Point(3, 17);
            this.iLabel0.Name = "iLabel0";
            this.iLabel0.TabIndex = 18;
            this.iLabel0.Text = "0";
            this.iLabel0.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel0.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel1
            // 
            this.iLabel1.AutoSize = true;
            this.iLabel1.BackColor = System.Drawing.Color.Transparent;
            this.iLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel1.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel1.ForeColor = System.Drawing.Color.Black;
            this.iLabel1.Location = new System.Drawing.Point(3, 28);
            this.iLabel1.Name = "iLabel1";
            this.iLabel1.TabIndex = 19;
            this.iLabel1.Text = "1";
            this.iLabel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel2
            // 
            this.iLabel2.AutoSize = true;
            this.iLabel2.BackColor = System.Drawing.Color.Transparent;
            this.iLabel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel2.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel2.ForeColor = System.Drawing.Color.Black;
            this.iLabel2.Location = new System.Drawing.Point(3, 39);
            this.iLabel2.Name = "iLabel2";
            this.iLabel2.TabIndex = 20;
            this.iLabel2.Text = "2";
            this.iLabel2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel3
            // 
            this.iLabel3.AutoSize = true;
            this.iLabel3.BackColor = System.Drawing.Color.Transparent;
            this.iLabel3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel3.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel3.ForeColor = System.Drawing.Color.Black;
            this.iLabel3.Location = new System.Drawing.Point(3, 50);
            this.iLabel3.Name = "iLabel3";
            this.iLabel3.TabIndex = 21;
            this.iLabel3.Text = "3";
            this.iLabel3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel3.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel4
            // 
            this.iLabel4.AutoSize = true;
            this.iLabel4.BackColor = System.Drawing.Color.Transparent;
            this.iLabel4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel4.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel4.ForeColor = System.Drawing.Color.Black;
            this.iLabel4.Location = new System.Drawing.Point(3, 61);
            this.iLabel4.Name = "iLabel4";
            this.iLabel4.TabIndex = 22;
            this.iLabel4.Text = "4";
            this.iLabel4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel4.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel5
            // 
            this.iLabel5.AutoSize = true;
            this.iLabel5.BackColor = System.Drawing.Color.Transparent;
            this.iLabel5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel5.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel5.ForeColor = System.Drawing.Color.Black;
            this.iLabel5.Location = new System.Drawing.Point(3, 72);
            this.iLabel5.Name = "iLabel5";
            this.iLabel5.TabIndex = 23;
            this.iLabel5.Text = "5";
            this.iLabel5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel5.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel6
            // 
            this.iLabel6.AutoSize = true;
            this.iLabel6.BackColor = System.Drawing.Color.Transparent;
            this.iLabel6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel6.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel6.ForeColor = System.Drawing.Color.Black;
            this.iLabel6.Location = new System.Drawing.Point(3, 83);
            this.iLabel6.Name = "iLabel6";
            this.iLabel6.TabIndex = 24;
            this.iLabel6.Text = "6";
            this.iLabel6.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel6.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel7
            // 
            this.iLabel7.AutoSize = true;
            this.iLabel7.BackColor = System.Drawing.Color.Transparent;
            this.iLabel7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel7.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel7.ForeColor = System.Drawing.Color.Black;
            this.iLabel7.Location = new System.Drawing.Point(3, 94);
            this.iLabel7.Name = "iLabel7";
            this.iLabel7.TabIndex = 25;
            this.iLabel7.Text = "7";
            this.iLabel7.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel7.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel8
            // 
            this.iLabel8.AutoSize = true;
            this.iLabel8.BackColor = System.Drawing.Color.Transparent;
            this.iLabel8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel8.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel8.ForeColor = System.Drawing.Color.Black;
            this.iLabel8.Location = new System.Drawing.Point(21, 17);
            this.iLabel8.Name = "iLabel8";
            this.iLabel8.TabIndex = 26;
            this.iLabel8.Text = "8";
            this.iLabel8.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel8.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel9
            // 
            this.iLabel9.AutoSize = true;
            this.iLabel9.BackColor = System.Drawing.Color.Transparent;
            this.iLabel9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel9.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel9.ForeColor = System.Drawing.Color.Black;
            this.iLabel9.Location = new System.Drawing.Point(21, 28);
            this.iLabel9.Name = "iLabel9";
            this.iLabel9.TabIndex = 27;
            this.iLabel9.Text = "9";
            this.iLabel9.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel9.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel10
            // 
            this.iLabel10.AutoSize = true;
            this.iLabel10.BackColor = System.Drawing.Color.Transparent;
            this.iLabel10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel10.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel10.ForeColor = System.Drawing.Color.Black;
            this.iLabel10.Location = new System.Drawing.Point(21, 39);
            this.iLabel10.Name = "iLabel10";
            this.iLabel10.TabIndex = 28;
            this.iLabel10.Text = "10";
            this.iLabel10.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel10.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel11
            // 
            this.iLabel11.AutoSize = true;
            this.iLabel11.BackColor = System.Drawing.Color.Transparent;
            this.iLabel11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel11.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel11.ForeColor = System.Drawing.Color.Black;
            this.iLabel11.Location = new System.Drawing.Point(21, 50);
            this.iLabel11.Name = "iLabel11";
            this.iLabel11.TabIndex = 29;
            this.iLabel11.Text = "11";
            this.iLabel11.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel11.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel12
            // 
            this.iLabel12.AutoSize = true;
            this.iLabel12.BackColor = System.Drawing.Color.Transparent;
            this.iLabel12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel12.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel12.ForeColor = System.Drawing.Color.Black;
            this.iLabel12.Location = new System.Drawing.Point(21, 61);
            this.iLabel12.Name = "iLabel12";
            this.iLabel12.TabIndex = 30;
            this.iLabel12.Text = "12";
            this.iLabel12.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel12.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel13
            // 
            this.iLabel13.AutoSize = true;
            this.iLabel13.BackColor = System.Drawing.Color.Transparent;
            this.iLabel13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel13.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel13.ForeColor = System.Drawing.Color.Black;
            this.iLabel13.Location = new System.Drawing.Point(21, 72);
            this.iLabel13.Name = "iLabel13";
            this.iLabel13.TabIndex = 31;
            this.iLabel13.Text = "13";
            this.iLabel13.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel13.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel14
            // 
            this.iLabel14.AutoSize = true;
            this.iLabel14.BackColor = System.Drawing.Color.Transparent;
            this.iLabel14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel14.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel14.ForeColor = System.Drawing.Color.Black;
            this.iLabel14.Location = new System.Drawing.Point(21, 83);
            this.iLabel14.Name = "iLabel14";
            this.iLabel14.TabIndex = 32;
            this.iLabel14.Text = "14";
            this.iLabel14.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel14.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel15
            // 
            this.iLabel15.AutoSize = true;
            this.iLabel15.BackColor = System.Drawing.Color.Transparent;
            this.iLabel15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel15.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel15.ForeColor = System.Drawing.Color.Black;
            this.iLabel15.Location = new System.Drawing.Point(21, 94);
            this.iLabel15.Name = "iLabel15";
            this.iLabel15.TabIndex = 33;
            this.iLabel15.Text = "15";
            this.iLabel15.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel15.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel16
            // 
            this.iLabel16.AutoSize = true;
            this.iLabel16.BackColor = System.Drawing.Color.Transparent;
            this.iLabel16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel16.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel16.ForeColor = System.Drawing.Color.Black;
            this.iLabel16.Location = new System.Drawing.Point(39, 17);
            this.iLabel16.Name = "iLabel16";
            this.iLabel16.TabIndex = 34;
            this.iLabel16.Text = "16";
            this.iLabel16.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel16.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel17
            // 
            this.iLabel17.AutoSize = true;
            this.iLabel17.BackColor = System.Drawing.Color.Transparent;
            this.iLabel17.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel17.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel17.ForeColor = System.Drawing.Color.Black;
            this.iLabel17.Location = new System.Drawing.Point(39, 28);
            this.iLabel17.Name = "iLabel17";
            this.iLabel17.TabIndex = 35;
            this.iLabel17.Text = "17";
            this.iLabel17.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel17.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel18
            // 
            this.iLabel18.AutoSize = true;
            this.iLabel18.BackColor = System.Drawing.Color.Transparent;
            this.iLabel18.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel18.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel18.ForeColor = System.Drawing.Color.Black;
            this.iLabel18.Location = new System.Drawing.Point(39, 39);
            this.iLabel18.Name = "iLabel18";
            this.iLabel18.TabIndex = 36;
            this.iLabel18.Text = "18";
            this.iLabel18.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel18.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel19
            // 
            this.iLabel19.AutoSize = true;
            this.iLabel19.BackColor = System.Drawing.Color.Transparent;
            this.iLabel19.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel19.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel19.ForeColor = System.Drawing.Color.Black;
            this.iLabel19.Location = new System.Drawing.Point(39, 50);
            this.iLabel19.Name = "iLabel19";
            this.iLabel19.TabIndex = 37;
            this.iLabel19.Text = "19";
            this.iLabel19.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel19.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel20
            // 
            this.iLabel20.AutoSize = true;
            this.iLabel20.BackColor = System.Drawing.Color.Transparent;
            this.iLabel20.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel20.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel20.ForeColor = System.Drawing.Color.Black;
            this.iLabel20.Location = new System.Drawing.Point(39, 61);
            this.iLabel20.Name = "iLabel20";
            this.iLabel20.TabIndex = 38;
            this.iLabel20.Text = "20";
            this.iLabel20.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel20.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel21
            // 
            this.iLabel21.AutoSize = true;
            this.iLabel21.BackColor = System.Drawing.Color.Transparent;
            this.iLabel21.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel21.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel21.ForeColor = System.Drawing.Color.Black;
            this.iLabel21.Location = new System.Drawing.Point(39, 72);
            this.iLabel21.Name = "iLabel21";
            this.iLabel21.TabIndex = 39;
            this.iLabel21.Text = "21";
            this.iLabel21.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel21.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel22
            // 
            this.iLabel22.AutoSize = true;
            this.iLabel22.BackColor = System.Drawing.Color.Transparent;
            this.iLabel22.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel22.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel22.ForeColor = System.Drawing.Color.Black;
            this.iLabel22.Location = new System.Drawing.Point(39, 83);
            this.iLabel22.Name = "iLabel22";
            this.iLabel22.TabIndex = 40;
            this.iLabel22.Text = "22";
            this.iLabel22.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel22.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel23
            // 
            this.iLabel23.AutoSize = true;
            this.iLabel23.BackColor = System.Drawing.Color.Transparent;
            this.iLabel23.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel23.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel23.ForeColor = System.Drawing.Color.Black;
            this.iLabel23.Location = new System.Drawing.Point(39, 94);
            this.iLabel23.Name = "iLabel23";
            this.iLabel23.TabIndex = 41;
            this.iLabel23.Text = "23";
            this.iLabel23.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel23.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel24
            // 
            this.iLabel24.AutoSize = true;
            this.iLabel24.BackColor = System.Drawing.Color.Transparent;
            this.iLabel24.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel24.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel24.ForeColor = System.Drawing.Color.Black;
            this.iLabel24.Location = new System.Drawing.Point(57, 17);
            this.iLabel24.Name = "iLabel24";
            this.iLabel24.TabIndex = 42;
            this.iLabel24.Text = "24";
            this.iLabel24.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel24.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel25
            // 
            this.iLabel25.AutoSize = true;
            this.iLabel25.BackColor = System.Drawing.Color.Transparent;
            this.iLabel25.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel25.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel25.ForeColor = System.Drawing.Color.Black;
            this.iLabel25.Location = new System.Drawing.Point(57, 28);
            this.iLabel25.Name = "iLabel25";
            this.iLabel25.TabIndex = 43;
            this.iLabel25.Text = "25";
            this.iLabel25.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel25.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel26
            // 
            this.iLabel26.AutoSize = true;
            this.iLabel26.BackColor = System.Drawing.Color.Transparent;
            this.iLabel26.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel26.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel26.ForeColor = System.Drawing.Color.Black;
            this.iLabel26.Location = new System.Drawing.Point(57, 39);
            this.iLabel26.Name = "iLabel26";
            this.iLabel26.TabIndex = 44;
            this.iLabel26.Text = "26";
            this.iLabel26.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel26.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel27
            // 
            this.iLabel27.AutoSize = true;
            this.iLabel27.BackColor = System.Drawing.Color.Transparent;
            this.iLabel27.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel27.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel27.ForeColor = System.Drawing.Color.Black;
            this.iLabel27.Location = new System.Drawing.Point(57, 50);
            this.iLabel27.Name = "iLabel27";
            this.iLabel27.TabIndex = 45;
            this.iLabel27.Text = "27";
            this.iLabel27.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel27.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel28
            // 
            this.iLabel28.AutoSize = true;
            this.iLabel28.BackColor = System.Drawing.Color.Transparent;
            this.iLabel28.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel28.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel28.ForeColor = System.Drawing.Color.Black;
            this.iLabel28.Location = new System.Drawing.Point(57, 61);
            this.iLabel28.Name = "iLabel28";
            this.iLabel28.TabIndex = 46;
            this.iLabel28.Text = "28";
            this.iLabel28.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel28.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel29
            // 
            this.iLabel29.AutoSize = true;
            this.iLabel29.BackColor = System.Drawing.Color.Transparent;
            this.iLabel29.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel29.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel29.ForeColor = System.Drawing.Color.Black;
            this.iLabel29.Location = new System.Drawing.Point(57, 72);
            this.iLabel29.Name = "iLabel29";
            this.iLabel29.TabIndex = 47;
            this.iLabel29.Text = "29";
            this.iLabel29.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel29.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel30
            // 
            this.iLabel30.AutoSize = true;
            this.iLabel30.BackColor = System.Drawing.Color.Transparent;
            this.iLabel30.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel30.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel30.ForeColor = System.Drawing.Color.Black;
            this.iLabel30.Location = new System.Drawing.Point(57, 83);
            this.iLabel30.Name = "iLabel30";
            this.iLabel30.TabIndex = 48;
            this.iLabel30.Text = "30";
            this.iLabel30.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel30.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel31
            // 
            this.iLabel31.AutoSize = true;
            this.iLabel31.BackColor = System.Drawing.Color.Transparent;
            this.iLabel31.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel31.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel31.ForeColor = System.Drawing.Color.Black;
            this.iLabel31.Location = new System.Drawing.Point(57, 94);
            this.iLabel31.Name = "iLabel31";
            this.iLabel31.TabIndex = 49;
            this.iLabel31.Text = "31";
            this.iLabel31.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel31.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel32
            // 
            this.iLabel32.AutoSize = true;
            this.iLabel32.BackColor = System.Drawing.Color.Transparent;
            this.iLabel32.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel32.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel32.ForeColor = System.Drawing.Color.Black;
            this.iLabel32.Location = new System.Drawing.Point(75, 17);
            this.iLabel32.Name = "iLabel32";
            this.iLabel32.TabIndex = 50;
            this.iLabel32.Text = "32";
            this.iLabel32.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel32.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel33
            // 
            this.iLabel33.AutoSize = true;
            this.iLabel33.BackColor = System.Drawing.Color.Transparent;
            this.iLabel33.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel33.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel33.ForeColor = System.Drawing.Color.Black;
            this.iLabel33.Location = new System.Drawing.Point(75, 28);
            this.iLabel33.Name = "iLabel33";
            this.iLabel33.TabIndex = 51;
            this.iLabel33.Text = "33";
            this.iLabel33.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel33.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel34
            // 
            this.iLabel34.AutoSize = true;
            this.iLabel34.BackColor = System.Drawing.Color.Transparent;
            this.iLabel34.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel34.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel34.ForeColor = System.Drawing.Color.Black;
            this.iLabel34.Location = new System.Drawing.Point(75, 39);
            this.iLabel34.Name = "iLabel34";
            this.iLabel34.TabIndex = 52;
            this.iLabel34.Text = "34";
            this.iLabel34.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel34.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // iLabel35
            // 
            this.iLabel35.AutoSize = true;
            this.iLabel35.BackColor = System.Drawing.Color.Transparent;
            this.iLabel35.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel35.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel35.ForeColor = System.Drawing.Color.Black;
            this.iLabel35.Location = new System.Drawing.Point(75, 50);
            this.iLabel35.Name = "iLabel35";
            this.iLabel35.TabIndex = 53;
            this.iLabel35.Text = "35";
            this.iLabel35.MouseClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseClick);
            this.iLabel35.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.iLabel_MouseDoubleClick);
            // 
            // oLabel0
            // 
            this.oLabel0.AutoSize = true;
            this.oLabel0.BackColor = System.Drawing.Color.Transparent;
            this.oLabel0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel0.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel0.ForeColor = System.Drawing.Color.Black;
            this.oLabel0.Location = new System.Drawing.Point(3, 17);
            this.oLabel0.Name = "oLabel0";
            this.oLabel0.TabIndex = 54;
            this.oLabel0.Text = "0";
            this.oLabel0.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel1
            // 
            this.oLabel1.AutoSize = true;
            this.oLabel1.BackColor = System.Drawing.Color.Transparent;
            this.oLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel1.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel1.ForeColor = System.Drawing.Color.Black;
            this.oLabel1.Location = new System.Drawing.Point(3, 28);
            this.oLabel1.Name = "oLabel1";
            this.oLabel1.TabIndex = 55;
            this.oLabel1.Text = "1";
            this.oLabel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel2
            // 
            this.oLabel2.AutoSize = true;
            this.oLabel2.BackColor = System.Drawing.Color.Transparent;
            this.oLabel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel2.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel2.ForeColor = System.Drawing.Color.Black;
            this.oLabel2.Location = new System.Drawing.Point(3, 39);
            this.oLabel2.Name = "oLabel2";
            this.oLabel2.TabIndex = 56;
            this.oLabel2.Text = "2";
            this.oLabel2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel3
            // 
            this.oLabel3.AutoSize = true;
            this.oLabel3.BackColor = System.Drawing.Color.Transparent;
            this.oLabel3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel3.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel3.ForeColor = System.Drawing.Color.Black;
            this.oLabel3.Location = new System.Drawing.Point(3, 50);
            this.oLabel3.Name = "oLabel3";
            this.oLabel3.TabIndex = 57;
            this.oLabel3.Text = "3";
            this.oLabel3.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel4
            // 
            this.oLabel4.AutoSize = true;
            this.oLabel4.BackColor = System.Drawing.Color.Transparent;
            this.oLabel4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel4.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel4.ForeColor = System.Drawing.Color.Black;
            this.oLabel4.Location = new System.Drawing.Point(3, 61);
            this.oLabel4.Name = "oLabel4";
            this.oLabel4.TabIndex = 58;
            this.oLabel4.Text = "4";
            this.oLabel4.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel5
            // 
            this.oLabel5.AutoSize = true;
            this.oLabel5.BackColor = System.Drawing.Color.Transparent;
            this.oLabel5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel5.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel5.ForeColor = System.Drawing.Color.Black;
            this.oLabel5.Location = new System.Drawing.Point(3, 72);
            this.oLabel5.Name = "oLabel5";
            this.oLabel5.TabIndex = 59;
            this.oLabel5.Text = "5";
            this.oLabel5.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel6
            // 
            this.oLabel6.AutoSize = true;
            this.oLabel6.BackColor = System.Drawing.Color.Transparent;
            this.oLabel6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel6.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel6.ForeColor = System.Drawing.Color.Black;
            this.oLabel6.Location = new System.Drawing.Point(3, 83);
            this.oLabel6.Name = "oLabel6";
            this.oLabel6.TabIndex = 60;
            this.oLabel6.Text = "6";
            this.oLabel6.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel7
            // 
            this.oLabel7.AutoSize = true;
            this.oLabel7.BackColor = System.Drawing.Color.Transparent;
            this.oLabel7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel7.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel7.ForeColor = System.Drawing.Color.Black;
            this.oLabel7.Location = new System.Drawing.Point(3, 94);
            this.oLabel7.Name = "oLabel7";
            this.oLabel7.TabIndex = 61;
            this.oLabel7.Text = "7";
            this.oLabel7.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel8
            // 
            this.oLabel8.AutoSize = true;
            this.oLabel8.BackColor = System.Drawing.Color.Transparent;
            this.oLabel8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel8.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel8.ForeColor = System.Drawing.Color.Black;
            this.oLabel8.Location = new System.Drawing.Point(21, 17);
            this.oLabel8.Name = "oLabel8";
            this.oLabel8.TabIndex = 62;
            this.oLabel8.Text = "8";
            this.oLabel8.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel9
            // 
            this.oLabel9.AutoSize = true;
            this.oLabel9.BackColor = System.Drawing.Color.Transparent;
            this.oLabel9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel9.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel9.ForeColor = System.Drawing.Color.Black;
            this.oLabel9.Location = new System.Drawing.Point(21, 28);
            this.oLabel9.Name = "oLabel9";
            this.oLabel9.TabIndex = 63;
            this.oLabel9.Text = "9";
            this.oLabel9.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel10
            // 
            this.oLabel10.AutoSize = true;
            this.oLabel10.BackColor = System.Drawing.Color.Transparent;
            this.oLabel10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel10.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel10.ForeColor = System.Drawing.Color.Black;
            this.oLabel10.Location = new System.Drawing.Point(21, 39);
            this.oLabel10.Name = "oLabel10";
            this.oLabel10.TabIndex = 64;
            this.oLabel10.Text = "10";
            this.oLabel10.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel11
            // 
            this.oLabel11.AutoSize = true;
            this.oLabel11.BackColor = System.Drawing.Color.Transparent;
            this.oLabel11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel11.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel11.ForeColor = System.Drawing.Color.Black;
            this.oLabel11.Location = new System.Drawing.Point(21, 50);
            this.oLabel11.Name = "oLabel11";
            this.oLabel11.TabIndex = 65;
            this.oLabel11.Text = "11";
            this.oLabel11.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel12
            // 
            this.oLabel12.AutoSize = true;
            this.oLabel12.BackColor = System.Drawing.Color.Transparent;
            this.oLabel12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel12.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel12.ForeColor = System.Drawing.Color.Black;
            this.oLabel12.Location = new System.Drawing.Point(21, 61);
            this.oLabel12.Name = "oLabel12";
            this.oLabel12.TabIndex = 66;
            this.oLabel12.Text = "12";
            this.oLabel12.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel13
            // 
            this.oLabel13.AutoSize = true;
            this.oLabel13.BackColor = System.Drawing.Color.Transparent;
            this.oLabel13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel13.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel13.ForeColor = System.Drawing.Color.Black;
            this.oLabel13.Location = new System.Drawing.Point(21, 72);
            this.oLabel13.Name = "oLabel13";
            this.oLabel13.TabIndex = 67;
            this.oLabel13.Text = "13";
            this.oLabel13.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel14
            // 
            this.oLabel14.AutoSize = true;
            this.oLabel14.BackColor = System.Drawing.Color.Transparent;
            this.oLabel14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel14.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel14.ForeColor = System.Drawing.Color.Black;
            this.oLabel14.Location = new System.Drawing.Point(21, 83);
            this.oLabel14.Name = "oLabel14";
            this.oLabel14.TabIndex = 68;
            this.oLabel14.Text = "14";
            this.oLabel14.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel15
            // 
            this.oLabel15.AutoSize = true;
            this.oLabel15.BackColor = System.Drawing.Color.Transparent;
            this.oLabel15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel15.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel15.ForeColor = System.Drawing.Color.Black;
            this.oLabel15.Location = new System.Drawing.Point(21, 94);
            this.oLabel15.Name = "oLabel15";
            this.oLabel15.TabIndex = 69;
            this.oLabel15.Text = "15";
            this.oLabel15.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel16
            // 
            this.oLabel16.AutoSize = true;
            this.oLabel16.BackColor = System.Drawing.Color.Transparent;
            this.oLabel16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel16.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel16.ForeColor = System.Drawing.Color.Black;
            this.oLabel16.Location = new System.Drawing.Point(39, 17);
            this.oLabel16.Name = "oLabel16";
            this.oLabel16.TabIndex = 70;
            this.oLabel16.Text = "16";
            this.oLabel16.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel17
            // 
            this.oLabel17.AutoSize = true;
            this.oLabel17.BackColor = System.Drawing.Color.Transparent;
            this.oLabel17.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel17.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel17.ForeColor = System.Drawing.Color.Black;
            this.oLabel17.Location = new System.Drawing.Point(39, 28);
            this.oLabel17.Name = "oLabel17";
            this.oLabel17.TabIndex = 71;
            this.oLabel17.Text = "17";
            this.oLabel17.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel18
            // 
            this.oLabel18.AutoSize = true;
            this.oLabel18.BackColor = System.Drawing.Color.Transparent;
            this.oLabel18.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel18.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel18.ForeColor = System.Drawing.Color.Black;
            this.oLabel18.Location = new System.Drawing.Point(39, 39);
            this.oLabel18.Name = "oLabel18";
            this.oLabel18.TabIndex = 72;
            this.oLabel18.Text = "18";
            this.oLabel18.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel19
            // 
            this.oLabel19.AutoSize = true;
            this.oLabel19.BackColor = System.Drawing.Color.Transparent;
            this.oLabel19.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel19.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel19.ForeColor = System.Drawing.Color.Black;
            this.oLabel19.Location = new System.Drawing.Point(39, 50);
            this.oLabel19.Name = "oLabel19";
            this.oLabel19.TabIndex = 73;
            this.oLabel19.Text = "19";
            this.oLabel19.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel20
            // 
            this.oLabel20.AutoSize = true;
            this.oLabel20.BackColor = System.Drawing.Color.Transparent;
            this.oLabel20.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel20.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel20.ForeColor = System.Drawing.Color.Black;
            this.oLabel20.Location = new System.Drawing.Point(39, 61);
            this.oLabel20.Name = "oLabel20";
            this.oLabel20.TabIndex = 74;
            this.oLabel20.Text = "20";
            this.oLabel20.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel21
            // 
            this.oLabel21.AutoSize = true;
            this.oLabel21.BackColor = System.Drawing.Color.Transparent;
            this.oLabel21.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel21.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel21.ForeColor = System.Drawing.Color.Black;
            this.oLabel21.Location = new System.Drawing.Point(39, 72);
            this.oLabel21.Name = "oLabel21";
            this.oLabel21.TabIndex = 75;
            this.oLabel21.Text = "21";
            this.oLabel21.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel22
            // 
            this.oLabel22.AutoSize = true;
            this.oLabel22.BackColor = System.Drawing.Color.Transparent;
            this.oLabel22.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel22.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel22.ForeColor = System.Drawing.Color.Black;
            this.oLabel22.Location = new System.Drawing.Point(39, 83);
            this.oLabel22.Name = "oLabel22";
            this.oLabel22.TabIndex = 76;
            this.oLabel22.Text = "22";
            this.oLabel22.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // oLabel23
            // 
            this.oLabel23.AutoSize = true;
            this.oLabel23.BackColor = System.Drawing.Color.Transparent;
            this.oLabel23.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel23.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel23.ForeColor = System.Drawing.Color.Black;
            this.oLabel23.Location = new System.Drawing.Point(39, 94);
            this.oLabel23.Name = "oLabel23";
            this.oLabel23.TabIndex = 77;
            this.oLabel23.Text = "23";
            this.oLabel23.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.oLabel_MouseDoubleClick);
            // 
            // aLabel0
            // 
            this.aLabel0.AutoSize = true;
            this.aLabel0.BackColor = System.Drawing.Color.Transparent;
            this.aLabel0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.aLabel0.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.aLabel0.ForeColor = System.Drawing.Color.Black;
            this.aLabel0.Location = new System.Drawing.Point(3, 17);
            this.aLabel0.Name = "aLabel0";
            this.aLabel0.TabIndex = 78;
            this.aLabel0.Text = "0";
            this.aLabel0.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.aLabel_MouseDoubleClick);
            // 
            // aLabel1
            // 
            this.aLabel1.AutoSize = true;
            this.aLabel1.BackColor = System.Drawing.Color.Transparent;
            this.aLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.aLabel1.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.aLabel1.ForeColor = System.Drawing.Color.Black;
            this.aLabel1.Location = new System.Drawing.Point(3, 28);
            this.aLabel1.Name = "aLabel1";
            this.aLabel1.TabIndex = 79;
            this.aLabel1.Text = "1";
            this.aLabel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.aLabel_MouseDoubleClick);
            // 
            // aLabel2
            // 
            this.aLabel2.AutoSize = true;
            this.aLabel2.BackColor = System.Drawing.Color.Transparent;
            this.aLabel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.aLabel2.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.aLabel2.ForeColor = System.Drawing.Color.Black;
            this.aLabel2.Location = new System.Drawing.Point(16, 17);
            this.aLabel2.Name = "aLabel2";
            this.aLabel2.TabIndex = 80;
            this.aLabel2.Text = "0";
            this.aLabel2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.aLabel_MouseDoubleClick);
            // 
            // aLabel3
            // 
            this.aLabel3.AutoSize = true;
            this.aLabel3.BackColor = System.Drawing.Color.Transparent;
            this.aLabel3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.aLabel3.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.aLabel3.ForeColor = System.Drawing.Color.Black;
            this.aLabel3.Location = new System.Drawing.Point(16, 28);
            this.aLabel3.Name = "aLabel3";
            this.aLabel3.TabIndex = 81;
            this.aLabel3.Text = "0";
            this.aLabel3.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.aLabel_MouseDoubleClick);
            // 
            // c1Label0
            // 
            this.c1Label0.AutoSize = true;
            this.c1Label0.BackColor = System.Drawing.Color.Transparent;
            this.c1Label0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1Label0.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c1Label0.ForeColor = System.Drawing.Color.Black;
            this.c1Label0.Location = new System.Drawing.Point(3, 17);
            this.c1Label0.Name = "c1Label0";
            this.c1Label0.TabIndex = 82;
            this.c1Label0.Text = "0";
            this.c1Label0.Visible = false;
            // 
            // c1Label1
            // 
            this.c1Label1.AutoSize = true;
            this.c1Label1.BackColor = System.Drawing.Color.Transparent;
            this.c1Label1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1Label1.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c1Label1.ForeColor = System.Drawing.Color.Black;
            this.c1Label1.Location = new System.Drawing.Point(3, 17);
            this.c1Label1.Name = "c1Label1";
            this.c1Label1.TabIndex = 83;
            this.c1Label1.Text = "1";
            this.c1Label1.Visible = false;
            // 
            // c1Label2
            // 
            this.c1Label2.AutoSize = true;
            this.c1Label2.BackColor = System.Drawing.Color.Transparent;
            this.c1Label2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1Label2.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c1Label2.ForeColor = System.Drawing.Color.Black;
            this.c1Label2.Location = new System.Drawing.Point(3, 17);
            this.c1Label2.Name = "c1Label2";
            this.c1Label2.TabIndex = 84;
            this.c1Label2.Text = "-";
            this.c1Label2.Visible = false;
            this.c1Label2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cartLabel_MouseDoubleClick);
            // 
            // c1Label3
            // 
            this.c1Label3.AutoSize = true;
            this.c1Label3.BackColor = System.Drawing.Color.Transparent;
            this.c1Label3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1Label3.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c1Label3.ForeColor = System.Drawing.Color.Black;
            this.c1Label3.Location = new System.Drawing.Point(3, 17);
            this.c1Label3.Name = "c1Label3";
            this.c1Label3.TabIndex = 85;
            this.c1Label3.Text = "-";
            this.c1Label3.Visible = false;
            this.c1Label3.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cartLabel_MouseDoubleClick);
            // 
            // c1Label4
            // 
            this.c1Label4.AutoSize = true;
            this.c1Label4.BackColor = System.Drawing.Color.Transparent;
            this.c1Label4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1Label4.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c1Label4.ForeColor = System.Drawing.Color.Black;
            this.c1Label4.Location = new System.Drawing.Point(3, 17);
            this.c1Label4.Name = "c1Label4";
            this.c1Label4.TabIndex = 86;
            this.c1Label4.Text = "0";
            this.c1Label4.Visible = false;
            // 
            // c1Label5
            // 
            this.c1Label5.AutoSize = true;
            this.c1Label5.BackColor = System.Drawing.Color.Transparent;
            this.c1Label5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1Label5.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c1Label5.ForeColor = System.Drawing.Color.Black;
            this.c1Label5.Location = new System.Drawing.Point(3, 17);
            this.c1Label5.Name = "c1Label5";
            this.c1Label5.TabIndex = 87;
            this.c1Label5.Text = "1";
            this.c1Label5.Visible = false;
            // 
            // c1Label6
            // 
            this.c1Label6.AutoSize = true;
            this.c1Label6.BackColor = System.Drawing.Color.Transparent;
            this.c1Label6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1Label6.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c1Label6.ForeColor = System.Drawing.Color.Black;
            this.c1Label6.Location = new System.Drawing.Point(3, 17);
            this.c1Label6.Name = "c1Label6";
            this.c1Label6.TabIndex = 88;
            this.c1Label6.Text = "-";
            this.c1Label6.Visible = false;
            // 
            // c2Label0
            // 
            this.c2Label0.AutoSize = true;
            this.c2Label0.BackColor = System.Drawing.Color.Transparent;
            this.c2Label0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c2Label0.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c2Label0.ForeColor = System.Drawing.Color.Black;
            this.c2Label0.Location = new System.Drawing.Point(3, 72);
            this.c2Label0.Name = "c2Label0";
            this.c2Label0.TabIndex = 89;
            this.c2Label0.Text = "0";
            this.c2Label0.Visible = false;
            // 
            // c2Label1
            // 
            this.c2Label1.AutoSize = true;
            this.c2Label1.BackColor = System.Drawing.Color.Transparent;
            this.c2Label1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c2Label1.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c2Label1.ForeColor = System.Drawing.Color.Black;
            this.c2Label1.Location = new System.Drawing.Point(3, 72);
            this.c2Label1.Name = "c2Label1";
            this.c2Label1.TabIndex = 90;
            this.c2Label1.Text = "1";
            this.c2Label1.Visible = false;
            // 
            // c2Label2
            // 
            this.c2Label2.AutoSize = true;
            this.c2Label2.BackColor = System.Drawing.Color.Transparent;
            this.c2Label2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c2Label2.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c2Label2.ForeColor = System.Drawing.Color.Black;
            this.c2Label2.Location = new System.Drawing.Point(3, 72);
            this.c2Label2.Name = "c2Label2";
            this.c2Label2.TabIndex = 91;
            this.c2Label2.Text = "-";
            this.c2Label2.Visible = false;
            this.c2Label2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cartLabel_MouseDoubleClick);
            // 
            // c2Label3
            // 
            this.c2Label3.AutoSize = true;
            this.c2Label3.BackColor = System.Drawing.Color.Transparent;
            this.c2Label3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c2Label3.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c2Label3.ForeColor = System.Drawing.Color.Black;
            this.c2Label3.Location = new System.Drawing.Point(3, 72);
            this.c2Label3.Name = "c2Label3";
            this.c2Label3.TabIndex = 92;
            this.c2Label3.Text = "-";
            this.c2Label3.Visible = false;
            this.c2Label3.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cartLabel_MouseDoubleClick);
            // 
            // c2Label4
            // 
            this.c2Label4.AutoSize = true;
            this.c2Label4.BackColor = System.Drawing.Color.Transparent;
            this.c2Label4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c2Label4.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c2Label4.ForeColor = System.Drawing.Color.Black;
            this.c2Label4.Location = new System.Drawing.Point(3, 72);
            this.c2Label4.Name = "c2Label4";
            this.c2Label4.TabIndex = 93;
            this.c2Label4.Text = "0";
            this.c2Label4.Visible = false;
            // 
            // c2Label5
            // 
            this.c2Label5.AutoSize = true;
            this.c2Label5.BackColor = System.Drawing.Color.Transparent;
            this.c2Label5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c2Label5.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c2Label5.ForeColor = System.Drawing.Color.Black;
            this.c2Label5.Location = new System.Drawing.Point(3, 72);
            this.c2Label5.Name = "c2Label5";
            this.c2Label5.TabIndex = 94;
            this.c2Label5.Text = "1";
            this.c2Label5.Visible = false;
            // 
            // c2Label6
            // 
            this.c2Label6.AutoSize = true;
            this.c2Label6.BackColor = System.Drawing.Color.Transparent;
            this.c2Label6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c2Label6.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c2Label6.ForeColor = System.Drawing.Color.Black;
            this.c2Label6.Location = new System.Drawing.Point(3, 72);
            this.c2Label6.Name = "c2Label6";
            this.c2Label6.TabIndex = 95;
            this.c2Label6.Text = "-";
            this.c2Label6.Visible = false;
            // 
            // c1LabelIN
            // 
            this.c1LabelIN.AutoSize = true;
            this.c1LabelIN.BackColor = System.Drawing.Color.Transparent;
            this.c1LabelIN.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1LabelIN.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c1LabelIN.ForeColor = System.Drawing.Color.Black;
            this.c1LabelIN.Location = new System.Drawing.Point(3, 17);
            this.c1LabelIN.Name = "c1LabelIN";
            this.c1LabelIN.TabIndex = 96;
            this.c1LabelIN.Text = "IN";
            this.c1LabelIN.Visible = false;
            // 
            // c1LabelOUT
            // 
            this.c1LabelOUT.AutoSize = true;
            this.c1LabelOUT.BackColor = System.Drawing.Color.Transparent;
            this.c1LabelOUT.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c1LabelOUT.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c1LabelOUT.ForeColor = System.Drawing.Color.Black;
            this.c1LabelOUT.Location = new System.Drawing.Point(3, 17);
            this.c1LabelOUT.Name = "c1LabelOUT";
            this.c1LabelOUT.TabIndex = 97;
            this.c1LabelOUT.Text = "OUT";
            this.c1LabelOUT.Visible = false;
            // 
            // c2LabelIN
            // 
            this.c2LabelIN.AutoSize = true;
            this.c2LabelIN.BackColor = System.Drawing.Color.Transparent;
            this.c2LabelIN.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c2LabelIN.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c2LabelIN.ForeColor = System.Drawing.Color.Black;
            this.c2LabelIN.Location = new System.Drawing.Point(3, 72);
            this.c2LabelIN.Name = "c2LabelIN";
            this.c2LabelIN.TabIndex = 98;
            this.c2LabelIN.Text = "IN";
            this.c2LabelIN.Visible = false;
            // 
            // c2LabelOUT
            // 
            this.c2LabelOUT.AutoSize = true;
            this.c2LabelOUT.BackColor = System.Drawing.Color.Transparent;
            this.c2LabelOUT.Cursor = System.Windows.Forms.Cursors.Hand;
            this.c2LabelOUT.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.c2LabelOUT.ForeColor = System.Drawing.Color.Black;
            this.c2LabelOUT.Location = new System.Drawing.Point(3, 72);
            this.c2LabelOUT.Name = "c2LabelOUT";
            this.c2LabelOUT.TabIndex = 99;
            this.c2LabelOUT.Text = "OUT";
            this.c2LabelOUT.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.inGroupLabel);
            this.panel2.Controls.Add(this.iLabel0);
            this.panel2.Controls.Add(this.iLabel1);
            this.panel2.Controls.Add(this.iLabel2);
            this.panel2.Controls.Add(this.iLabel3);
            this.panel2.Controls.Add(this.iLabel4);
            this.panel2.Controls.Add(this.iLabel5);
            this.panel2.Controls.Add(this.iLabel6);
            this.panel2.Controls.Add(this.iLabel7);
            this.panel2.Controls.Add(this.iLabel8);
            this.panel2.Controls.Add(this.iLabel9);
            this.panel2.Controls.Add(this.iLabel10);
            this.panel2.Controls.Add(this.iLabel11);
            this.panel2.Controls.Add(this.iLabel12);
            this.panel2.Controls.Add(this.iLabel13);
            this.panel2.Controls.Add(this.iLabel14);
            this.panel2.Controls.Add(this.iLabel15);
            this.panel2.Controls.Add(this.iLabel16);
            this.panel2.Controls.Add(this.iLabel17);
            this.panel2.Controls.Add(this.iLabel18);
            this.panel2.Controls.Add(this.iLabel19);
            this.panel2.Controls.Add(this.iLabel20);
            this.panel2.Controls.Add(this.iLabel21);
            this.panel2.Controls.Add(this.iLabel22);
            this.panel2.Controls.Add(this.iLabel23);
            this.panel2.Controls.Add(this.iLabel24);
            this.panel2.Controls.Add(this.iLabel25);
            this.panel2.Controls.Add(this.iLabel26);
            this.panel2.Controls.Add(this.iLabel27);
            this.panel2.Controls.Add(this.iLabel28);
            this.panel2.Controls.Add(this.iLabel29);
            this.panel2.Controls.Add(this.iLabel30);
            this.panel2.Controls.Add(this.iLabel31);
            this.panel2.Controls.Add(this.iLabel32);
            this.panel2.Controls.Add(this.iLabel33);
            this.panel2.Controls.Add(this.iLabel34);
            this.panel2.Controls.Add(this.iLabel35);
            this.panel2.Controls.Add(this.i_labelPortOvalShape16);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Location = new System.Drawing.Point(49, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(57, 112);
            this.panel2.TabIndex = 100;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.outGroupLabel);
            this.panel3.Controls.Add(this.oLabel0);
            this.panel3.Controls.Add(this.oLabel1);
            this.panel3.Controls.Add(this.oLabel2);
            this.panel3.Controls.Add(this.oLabel3);
            this.panel3.Controls.Add(this.oLabel4);
            this.panel3.Controls.Add(this.oLabel5);
            this.panel3.Controls.Add(this.oLabel6);
            this.panel3.Controls.Add(this.oLabel7);
            this.panel3.Controls.Add(this.oLabel8);
            this.panel3.Controls.Add(this.oLabel9);
            this.panel3.Controls.Add(this.oLabel10);
            this.panel3.Controls.Add(this.oLabel11);
            this.panel3.Controls.Add(this.oLabel12);
            this.panel3.Controls.Add(this.oLabel13);
            this.panel3.Controls.Add(this.oLabel14);
            this.panel3.Controls.Add(this.oLabel15);
            this.panel3.Controls.Add(this.oLabel16);
            this.panel3.Controls.Add(this.oLabel17);
            this.panel3.Controls.Add(this.oLabel18);
            this.panel3.Controls.Add(this.oLabel19);
            this.panel3.Controls.Add(this.oLabel20);
            this.panel3.Controls.Add(this.oLabel21);
            this.panel3.Controls.Add(this.oLabel22);
            this.panel3.Controls.Add(this.oLabel23);
            this.panel3.Controls.Add(this.pictureBox2);
            this.panel3.Location = new System.Drawing.Point(108, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(57, 112);
            this.panel3.TabIndex = 101;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.analogGroupLabel);
            this.panel4.Controls.Add(this.aLabel0);
            this.panel4.Controls.Add(this.aLabel1);
            this.panel4.Controls.Add(this.aLabel2);
            this.panel4.Controls.Add(this.aLabel3);
            this.panel4.Controls.Add(this.pictureBox3);
            this.panel4.Location = new System.Drawing.Point(166, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(57, 112);
            this.panel4.TabIndex = 102;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cart1GroupLabel);
            this.panel5.Controls.Add(this.cart2GroupLabel);
            this.panel5.Controls.Add(this.c1Label0);
            this.panel5.Controls.Add(this.c1Label1);
            this.panel5.Controls.Add(this.c1Label2);
            this.panel5.Controls.Add(this.c1Label3);
            this.panel5.Controls.Add(this.c1Label4);
            this.panel5.Controls.Add(this.c1Label5);
            this.panel5.Controls.Add(this.c1Label6);
            this.panel5.Controls.Add(this.c2Label0);
            this.panel5.Controls.Add(this.c2Label1);
            this.panel5.Controls.Add(this.c2Label2);
            this.panel5.Controls.Add(this.c2Label3);
            this.panel5.Controls.Add(this.c2Label4);
            this.panel5.Controls.Add(this.c2Label5);
            this.panel5.Controls.Add(this.c2Label6);
            this.panel5.Controls.Add(this.c1LabelIN);
            this.panel5.Controls.Add(this.c1LabelOUT);
            this.panel5.Controls.Add(this.c2LabelIN);
            this.panel5.Controls.Add(this.c2LabelOUT);
            this.panel5.Controls.Add(this.pictureBox4);
            this.panel5.Location = new System.Drawing.Point(224, 4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(87, 112);
            this.panel5.TabIndex = 103;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.rotatingLabel1);
            this.panel1.Controls.Add(this.pwrLedLabel);
            this.panel1.Controls.Add(this.errLedLabel);
            this.panel1.Controls.Add(this.statLedLabel);
            this.panel1.Controls.Add(this.runLedLabel);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Location = new System.Drawing.Point(2, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(414, 119);
            this.panel1.TabIndex = 104;
            // 
            // IDD_STATUS_DIALOG
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(166)))), ((int)(((byte)(0)))));
            this.ClientSize = new System.Drawing.Size(419, 192);
            this.Controls.Add(this.picMin);
            this.Controls.Add(this.picTop);
            this.Controls.Add(this.picFix);
            this.Controls.Add(this.panel1);
            this.Cursor = System.Windows.Forms.Cursors.NoMove2D;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "IDD_STATUS_DIALOG";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "IDD_STATUS_DIALOG";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.IDD_STATUS_DIALOG_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.IDD_STATUS_DIALOG_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IDD_STATUS_DIALOG_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.IDD_STATUS_DIALOG_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.IDD_STATUS_DIALOG_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.picFix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.i_labelPortOvalShape16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
