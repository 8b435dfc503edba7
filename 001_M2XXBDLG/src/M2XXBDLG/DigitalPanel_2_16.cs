/*
 * Builds a small WinForms expansion panel that shows up to 16 discrete input bits and up to 16
 * discrete output bits of one module as numbered labels, green when a bit is set and black when it
 * is clear. The constructor registers the module with four shared singleton stores, creates and
 * lays out every control by hand, hides the labels beyond the requested counts and wires the mouse
 * handlers. A single left click on an input label starts a timer set to the system double-click
 * time; if no double-click follows, the tick flips that input bit in the shared discrete-input
 * store and recolours the label. A double-click cancels the pending toggle and opens a detail
 * window for that input, while double-clicking an output opens a tracing window. The two update
 * overrides repaint the visible labels from the shared stores, so bit changes made elsewhere reach
 * the screen only when those methods are called.
 */
using System;
using System.Windows;
using System.Drawing;
using M2XXBDLG;
using System.Windows.Forms;
using System.Resources;

namespace M2XXBDLG
{
    /// <summary>
    /// Derives from ExpansionPanel and overrides its two screen-update methods; bit values live in
    /// the shared stores, and the panel keeps only the index that addresses them plus one
    /// pending-click index.
    /// </summary>
    public class DigitalPanel_2_16 : ExpansionPanel
    {
        /// <summary>
        /// Map a bit index to its label: slot i holds the label showing bit i, so handlers and
        /// refresh loops go straight from a parsed index or loop counter to the control. Both
        /// arrays have exactly 16 slots.
        /// </summary>
        private Label[] activeInputs, activeOutputs;
        /// <summary>
        /// Counts of visible input and output labels, taken as given; the visibility and refresh
        /// loops run to these counts over 16-slot arrays, so neither may exceed 16. moduleIndex is
        /// the first argument of every bit read and write on the shared stores.
        /// </summary>
        private int activeInputsLength, activeOutputsLength, moduleIndex;
        /// <summary>
        /// Shared discrete-input store: read and written by the click timer, read by
        /// updateInputsOnScreen.
        /// </summary>
        private DiscreteInput discInput;
        /// <summary>
        /// Held only for the appendModule(0) call during construction; this panel registers no
        /// analog channels.
        /// </summary>
        private AnalogInput analogInput;
        /// <summary>
        /// Shared discrete-output store, read by updateOutputsOnScreen; nothing in this panel
        /// writes to it.
        /// </summary>
        private DiscreteOutput discOutput;
        private AnalogOutput analogOutput;
        /// <summary>
        /// Index of the input label whose single click is waiting on the timer; set by
        /// iLabel_MouseClick and consumed by clickTimer_Tick. Only one pending click is held, so a
        /// second single click on another label before the tick replaces the index and only the
        /// latest label toggles.
        /// </summary>
        private int clickedLabelIndex;
        /// <summary>
        /// Resource manager over the global_resources table of this assembly, used to fetch the
        /// port frame and vertical line images by key.
        /// </summary>
        ResourceManager resourcePicFiles;

        /// <summary>
        /// Input number labels; iLabel0 to iLabel15 are the ones configured, placed in the input
        /// port panel and linked into activeInputs.
        /// </summary>
        private System.Windows.Forms.Label iLabel0;
        private System.Windows.Forms.Label iLabel1;
        private System.Windows.Forms.Label iLabel2;
        private System.Windows.Forms.Label iLabel3;
        private System.Windows.Forms.Label iLabel4;
        private System.Windows.Forms.Label iLabel5;
        private System.Windows.Forms.Label iLabel6;
        private System.Windows.Forms.Label iLabel7;
        private System.Windows.Forms.Label iLabel8;
        private System.Windows.Forms.Label iLabel9;
        private System.Windows.Forms.Label iLabel10;
        private System.Windows.Forms.Label iLabel11;
        private System.Windows.Forms.Label iLabel12;
        private System.Windows.Forms.Label iLabel13;
        private System.Windows.Forms.Label iLabel14;
        private System.Windows.Forms.Label iLabel15;
        private System.Windows.Forms.Label iLabel16;
        private System.Windows.Forms.Label iLabel17;
        private System.Windows.Forms.Label iLabel18;
        private System.Windows.Forms.Label iLabel19;
        private System.Windows.Forms.Label iLabel20;
        private System.Windows.Forms.Label iLabel21;
        private System.Windows.Forms.Label iLabel22;
        private System.Windows.Forms.Label iLabel23;
        /// <summary>
        /// Output number labels; oLabel0 to oLabel15 are the ones configured, placed in the output
        /// port panel and linked into activeOutputs.
        /// </summary>
        private System.Windows.Forms.Label oLabel0;
        private System.Windows.Forms.Label oLabel1;
        private System.Windows.Forms.Label oLabel2;
        private System.Windows.Forms.Label oLabel3;
        private System.Windows.Forms.Label oLabel4;
        private System.Windows.Forms.Label oLabel5;
        private System.Windows.Forms.Label oLabel6;
        private System.Windows.Forms.Label oLabel7;
        private System.Windows.Forms.Label oLabel8;
        private System.Windows.Forms.Label oLabel9;
        private System.Windows.Forms.Label oLabel10;
        private System.Windows.Forms.Label oLabel11;
        private System.Windows.Forms.Label oLabel12;
        private System.Windows.Forms.Label oLabel13;
        private System.Windows.Forms.Label oLabel14;
        private System.Windows.Forms.Label oLabel15;
        private System.Windows.Forms.Label oLabel16;
        private System.Windows.Forms.Label oLabel17;
        private System.Windows.Forms.Label oLabel18;
        private System.Windows.Forms.Label oLabel19;
        private System.Windows.Forms.Label oLabel20;
        private System.Windows.Forms.Label oLabel21;
        private System.Windows.Forms.Label oLabel22;
        private System.Windows.Forms.Label oLabel23;
        /// <summary>
        /// IN tag drawn on the outer panel over the top of the input port panel.
        /// </summary>
        private System.Windows.Forms.Label iLabelPort;
        /// <summary>
        /// Frame image for the input port, kept behind the number labels.
        /// </summary>
        private System.Windows.Forms.PictureBox img_iLabelPortOvalShape1;
        /// <summary>
        /// Container holding the input frame image and the 16 input labels, so those labels'
        /// coordinates are relative to it rather than to the whole panel.
        /// </summary>
        private System.Windows.Forms.Panel iLabelPortPanel;
        private System.Windows.Forms.Label oLabelPort;
        private System.Windows.Forms.PictureBox img_oLabelPortOvalShape1;
        private System.Windows.Forms.Panel oLabelPortPanel;
        /// <summary>
        /// Module-name caption in the narrow strip along the left edge; its text is filled from
        /// moduleName as the last step of construction.
        /// </summary>
        private Labels.RotatingLabel rotatingLabel1;
        private System.Windows.Forms.PictureBox img_verticalGreenLine;
        /// <summary>
        /// Delays the effect of a single click by the system double-click time so that a
        /// double-click can cancel it.
        /// </summary>
        private System.Windows.Forms.Timer clickTimer;

        /// <summary>
        /// Expects inputs and outputs from 0 to 16, since both bound loops over the 16-slot label
        /// arrays. index must identify this module in the shared stores, because every bit read and
        /// write passes it unchanged.
        /// </summary>
        public DigitalPanel_2_16(string moduleName, int inputs, int outputs, int index)
        {
            // InitializeComponent has an empty body here, so every control below is created and
            // configured by hand.
            InitializeComponent();

            // Fixed at 16 slots whatever the counts; the counts only decide how many labels are
            // shown.
            activeInputs = new System.Windows.Forms.Label[16];
            activeOutputs = new System.Windows.Forms.Label[16];

            activeInputsLength = inputs;
            activeOutputsLength = outputs;
            moduleIndex = index;

            // Each shared store gets one module appended per panel: the discrete stores with this
            // panel's bit counts, the analog stores with zero. Bits are later addressed by
            // moduleIndex rather than by anything appendModule returns, so the caller's index is
            // the only link between this panel and the entries appended here.
            discInput = DiscreteInput.getInstance();
            discInput.appendModule(activeInputsLength);

            analogInput = AnalogInput.getInstance();
            analogInput.appendModule(0);

            discOutput = DiscreteOutput.getInstance();
            discOutput.appendModule(activeOutputsLength);

            analogOutput = AnalogOutput.getInstance();
            analogOutput.appendModule(0);

            #region Controls creation
            // All controls are created before any property is set, because later regions reference
            // controls across groups, for example adding labels into the port panels.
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
            this.iLabelPort = new System.Windows.Forms.Label();
            this.iLabelPortPanel = new System.Windows.Forms.Panel();
            this.oLabelPort = new System.Windows.Forms.Label();
            this.oLabelPortPanel = new System.Windows.Forms.Panel();
            this.img_iLabelPortOvalShape1 = new System.Windows.Forms.PictureBox();
            this.img_oLabelPortOvalShape1 = new System.Windows.Forms.PictureBox();
            this.img_verticalGreenLine = new System.Windows.Forms.PictureBox();
            // RotatingLabel is a project control exposing NewText, RotateAngle, X and Y, all set
            // in the Rotating Label region.
            this.rotatingLabel1 = new Labels.RotatingLabel();
            // Created without a component container; its interval and Tick handler are set after
            // the label regions.
            this.clickTimer = new System.Windows.Forms.Timer();
            #endregion

            #region Inputs labels
            // 
            // iLabel0
            // 
            this.iLabel0.AutoSize = true;
            // Transparent background lets the port frame image behind the labels show through
            // around the digits.
            this.iLabel0.BackColor = System.Drawing.Color.Transparent;
            // Hand cursor marks the label as clickable; labels hidden because they exceed the
            // input count never show it.
            this.iLabel0.Cursor = System.Windows.Forms.Cursors.Hand;
            // GraphicsUnit.Pixel makes 10.6 a pixel size rather than a point size, matching the
            // pixel coordinates used for the layout.
            this.iLabel0.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            // Black is the cleared-bit colour; clickTimer_Tick and updateInputsOnScreen switch it
            // to green when the bit is set.
            this.iLabel0.ForeColor = System.Drawing.Color.Black;
            // Inputs 0 to 7 form the left column at x 3, one row every 11 pixels from y 17: label
            // n sits at y 17 + 11n, so label 7 lands at 94.
            this.iLabel0.Location = new System.Drawing.Point(3, 17);
            // The click handlers strip the prefix iLabel from this Name and parse the rest as the
            // bit index, so renaming a label breaks both handlers with a format error or a wrong
            // bit.
            this.iLabel0.Name = "iLabel0";
            // AutoSize is on, so this Size is only a starting value; the label resizes to fit its
            // text.
            this.iLabel0.Size = new System.Drawing.Size(13, 14);
            this.iLabel0.TabIndex = 64;
            // Text shows the bit number only; the handlers never read Text, they use Name.
            this.iLabel0.Text = "0";
            this.iLabel0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // iLabel1
            // 
            this.iLabel1.AutoSize = true;
            this.iLabel1.BackColor = System.Drawing.Color.Transparent;
            this.iLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel1.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel1.ForeColor = System.Drawing.Color.Black;
            // Second row: 17 + 11 = 28.
            this.iLabel1.Location = new System.Drawing.Point(3, 28);
            this.iLabel1.Name = "iLabel1";
            this.iLabel1.Size = new System.Drawing.Size(13, 14);
            this.iLabel1.TabIndex = 64;
            this.iLabel1.Text = "1";
            this.iLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // iLabel2
            // 
            this.iLabel2.AutoSize = true;
            this.iLabel2.BackColor = System.Drawing.Color.Transparent;
            this.iLabel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel2.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel2.ForeColor = System.Drawing.Color.Black;
            // Third row: 17 + 2 × 11 = 39.
            this.iLabel2.Location = new System.Drawing.Point(3, 39);
            this.iLabel2.Name = "iLabel2";
            this.iLabel2.Size = new System.Drawing.Size(13, 14);
            this.iLabel2.TabIndex = 64;
            this.iLabel2.Text = "2";
            this.iLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.iLabel3.Size = new System.Drawing.Size(13, 14);
            this.iLabel3.TabIndex = 64;
            this.iLabel3.Text = "3";
            this.iLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // iLabel4
            // 
            this.iLabel4.AutoSize = true;
            this.iLabel4.BackColor = System.Drawing.Color.Transparent;
            this.iLabel4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel4.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel4.ForeColor = System.Drawing.Color.Black;
            // Fifth row: 17 + 4 × 11 = 61.
            this.iLabel4.Location = new System.Drawing.Point(3, 61);
            this.iLabel4.Name = "iLabel4";
            this.iLabel4.Size = new System.Drawing.Size(13, 14);
            this.iLabel4.TabIndex = 64;
            this.iLabel4.Text = "4";
            this.iLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.iLabel5.Size = new System.Drawing.Size(13, 14);
            this.iLabel5.TabIndex = 64;
            this.iLabel5.Text = "5";
            this.iLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.iLabel6.Size = new System.Drawing.Size(13, 14);
            this.iLabel6.TabIndex = 64;
            this.iLabel6.Text = "6";
            this.iLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.iLabel7.Size = new System.Drawing.Size(13, 14);
            this.iLabel7.TabIndex = 64;
            this.iLabel7.Text = "7";
            this.iLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // iLabel8
            // 
            this.iLabel8.AutoSize = true;
            this.iLabel8.BackColor = System.Drawing.Color.Transparent;
            this.iLabel8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel8.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel8.ForeColor = System.Drawing.Color.Black;
            // Inputs 8 to 15 form the right column on the same rows, so label 8 sits at y 17
            // beside label 0.
            this.iLabel8.Location = new System.Drawing.Point(16, 17);
            this.iLabel8.Name = "iLabel8";
            this.iLabel8.Size = new System.Drawing.Size(13, 14);
            this.iLabel8.TabIndex = 64;
            this.iLabel8.Text = "8";
            this.iLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // iLabel9
            // 
            this.iLabel9.AutoSize = true;
            this.iLabel9.BackColor = System.Drawing.Color.Transparent;
            this.iLabel9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel9.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel9.ForeColor = System.Drawing.Color.Black;
            this.iLabel9.Location = new System.Drawing.Point(16, 28);
            this.iLabel9.Name = "iLabel9";
            this.iLabel9.Size = new System.Drawing.Size(13, 14);
            this.iLabel9.TabIndex = 64;
            this.iLabel9.Text = "9";
            this.iLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // iLabel10
            // 
            this.iLabel10.AutoSize = true;
            this.iLabel10.BackColor = System.Drawing.Color.Transparent;
            this.iLabel10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel10.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel10.ForeColor = System.Drawing.Color.Black;
            // Labels 10 to 15 sit at x 12, four pixels left of labels 8 and 9, on the same rows:
            // label 10 is beside label 2 at y 39.
            this.iLabel10.Location = new System.Drawing.Point(12, 39);
            this.iLabel10.Name = "iLabel10";
            this.iLabel10.Size = new System.Drawing.Size(13, 14);
            this.iLabel10.TabIndex = 64;
            this.iLabel10.Text = "10";
            this.iLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // iLabel11
            // 
            this.iLabel11.AutoSize = true;
            this.iLabel11.BackColor = System.Drawing.Color.Transparent;
            this.iLabel11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel11.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel11.ForeColor = System.Drawing.Color.Black;
            this.iLabel11.Location = new System.Drawing.Point(12, 50);
            this.iLabel11.Name = "iLabel11";
            this.iLabel11.Size = new System.Drawing.Size(13, 14);
            this.iLabel11.TabIndex = 64;
            this.iLabel11.Text = "11";
            this.iLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // iLabel12
            // 
            this.iLabel12.AutoSize = true;
            this.iLabel12.BackColor = System.Drawing.Color.Transparent;
            this.iLabel12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel12.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel12.ForeColor = System.Drawing.Color.Black;
            this.iLabel12.Location = new System.Drawing.Point(12, 61);
            this.iLabel12.Name = "iLabel12";
            this.iLabel12.Size = new System.Drawing.Size(13, 14);
            this.iLabel12.TabIndex = 64;
            this.iLabel12.Text = "12";
            this.iLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // iLabel13
            // 
            this.iLabel13.AutoSize = true;
            this.iLabel13.BackColor = System.Drawing.Color.Transparent;
            this.iLabel13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel13.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel13.ForeColor = System.Drawing.Color.Black;
            this.iLabel13.Location = new System.Drawing.Point(12, 72);
            this.iLabel13.Name = "iLabel13";
            this.iLabel13.Size = new System.Drawing.Size(13, 14);
            this.iLabel13.TabIndex = 64;
            this.iLabel13.Text = "13";
            this.iLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // iLabel14
            // 
            this.iLabel14.AutoSize = true;
            this.iLabel14.BackColor = System.Drawing.Color.Transparent;
            this.iLabel14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel14.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel14.ForeColor = System.Drawing.Color.Black;
            this.iLabel14.Location = new System.Drawing.Point(12, 83);
            this.iLabel14.Name = "iLabel14";
            this.iLabel14.Size = new System.Drawing.Size(13, 14);
            this.iLabel14.TabIndex = 64;
            this.iLabel14.Text = "14";
            this.iLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // iLabel15
            // 
            this.iLabel15.AutoSize = true;
            this.iLabel15.BackColor = System.Drawing.Color.Transparent;
            this.iLabel15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iLabel15.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabel15.ForeColor = System.Drawing.Color.Black;
            this.iLabel15.Location = new System.Drawing.Point(12, 94);
            this.iLabel15.Name = "iLabel15";
            this.iLabel15.Size = new System.Drawing.Size(13, 14);
            this.iLabel15.TabIndex = 64;
            this.iLabel15.Text = "15";
            this.iLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            #endregion

            #region Outputs labels
            // 
            // oLabel0
            // 
            this.oLabel0.AutoSize = true;
            this.oLabel0.BackColor = System.Drawing.Color.Transparent;
            // Hand cursor is set although output labels react only to double-click, which opens
            // the tracing window.
            this.oLabel0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel0.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel0.ForeColor = System.Drawing.Color.Black;
            // Output labels mirror the input layout exactly but inside the output port panel, so
            // the same coordinates land 47 pixels further right on the outer panel (port panel x
            // 66 against 19).
            this.oLabel0.Location = new System.Drawing.Point(3, 17);
            // No handler parses output label names, unlike the input ones.
            this.oLabel0.Name = "oLabel0";
            this.oLabel0.Size = new System.Drawing.Size(13, 14);
            this.oLabel0.TabIndex = 64;
            this.oLabel0.Text = "0";
            this.oLabel0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.oLabel1.Size = new System.Drawing.Size(13, 14);
            this.oLabel1.TabIndex = 64;
            this.oLabel1.Text = "1";
            this.oLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.oLabel2.Size = new System.Drawing.Size(13, 14);
            this.oLabel2.TabIndex = 64;
            this.oLabel2.Text = "2";
            this.oLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.oLabel3.Size = new System.Drawing.Size(13, 14);
            this.oLabel3.TabIndex = 64;
            this.oLabel3.Text = "3";
            this.oLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.oLabel4.Size = new System.Drawing.Size(13, 14);
            this.oLabel4.TabIndex = 64;
            this.oLabel4.Text = "4";
            this.oLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.oLabel5.Size = new System.Drawing.Size(13, 14);
            this.oLabel5.TabIndex = 64;
            this.oLabel5.Text = "5";
            this.oLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.oLabel6.Size = new System.Drawing.Size(13, 14);
            this.oLabel6.TabIndex = 64;
            this.oLabel6.Text = "6";
            this.oLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.oLabel7.Size = new System.Drawing.Size(13, 14);
            this.oLabel7.TabIndex = 64;
            this.oLabel7.Text = "7";
            this.oLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // oLabel8
            // 
            this.oLabel8.AutoSize = true;
            this.oLabel8.BackColor = System.Drawing.Color.Transparent;
            this.oLabel8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel8.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel8.ForeColor = System.Drawing.Color.Black;
            // Right column for outputs 8 to 15, on the same rows as outputs 0 to 7.
            this.oLabel8.Location = new System.Drawing.Point(16, 17);
            this.oLabel8.Name = "oLabel8";
            this.oLabel8.Size = new System.Drawing.Size(13, 14);
            this.oLabel8.TabIndex = 64;
            this.oLabel8.Text = "8";
            this.oLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // oLabel9
            // 
            this.oLabel9.AutoSize = true;
            this.oLabel9.BackColor = System.Drawing.Color.Transparent;
            this.oLabel9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel9.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel9.ForeColor = System.Drawing.Color.Black;
            this.oLabel9.Location = new System.Drawing.Point(16, 28);
            this.oLabel9.Name = "oLabel9";
            this.oLabel9.Size = new System.Drawing.Size(13, 14);
            this.oLabel9.TabIndex = 64;
            this.oLabel9.Text = "9";
            this.oLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // oLabel10
            // 
            this.oLabel10.AutoSize = true;
            this.oLabel10.BackColor = System.Drawing.Color.Transparent;
            this.oLabel10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel10.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel10.ForeColor = System.Drawing.Color.Black;
            this.oLabel10.Location = new System.Drawing.Point(12, 39);
            this.oLabel10.Name = "oLabel10";
            this.oLabel10.Size = new System.Drawing.Size(13, 14);
            this.oLabel10.TabIndex = 64;
            this.oLabel10.Text = "10";
            this.oLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // oLabel11
            // 
            this.oLabel11.AutoSize = true;
            this.oLabel11.BackColor = System.Drawing.Color.Transparent;
            this.oLabel11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel11.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel11.ForeColor = System.Drawing.Color.Black;
            this.oLabel11.Location = new System.Drawing.Point(12, 50);
            this.oLabel11.Name = "oLabel11";
            this.oLabel11.Size = new System.Drawing.Size(13, 14);
            this.oLabel11.TabIndex = 64;
            this.oLabel11.Text = "11";
            this.oLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // oLabel12
            // 
            this.oLabel12.AutoSize = true;
            this.oLabel12.BackColor = System.Drawing.Color.Transparent;
            this.oLabel12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel12.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel12.ForeColor = System.Drawing.Color.Black;
            this.oLabel12.Location = new System.Drawing.Point(12, 61);
            this.oLabel12.Name = "oLabel12";
            this.oLabel12.Size = new System.Drawing.Size(13, 14);
            this.oLabel12.TabIndex = 64;
            this.oLabel12.Text = "12";
            this.oLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // oLabel13
            // 
            this.oLabel13.AutoSize = true;
            this.oLabel13.BackColor = System.Drawing.Color.Transparent;
            this.oLabel13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel13.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel13.ForeColor = System.Drawing.Color.Black;
            this.oLabel13.Location = new System.Drawing.Point(12, 72);
            this.oLabel13.Name = "oLabel13";
            this.oLabel13.Size = new System.Drawing.Size(13, 14);
            this.oLabel13.TabIndex = 64;
            this.oLabel13.Text = "13";
            this.oLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // oLabel14
            // 
            this.oLabel14.AutoSize = true;
            this.oLabel14.BackColor = System.Drawing.Color.Transparent;
            this.oLabel14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel14.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel14.ForeColor = System.Drawing.Color.Black;
            this.oLabel14.Location = new System.Drawing.Point(12, 83);
            this.oLabel14.Name = "oLabel14";
            this.oLabel14.Size = new System.Drawing.Size(13, 14);
            this.oLabel14.TabIndex = 64;
            this.oLabel14.Text = "14";
            this.oLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // oLabel15
            // 
            this.oLabel15.AutoSize = true;
            this.oLabel15.BackColor = System.Drawing.Color.Transparent;
            this.oLabel15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.oLabel15.Font = new System.Drawing.Font("Arial", 10.6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabel15.ForeColor = System.Drawing.Color.Black;
            this.oLabel15.Location = new System.Drawing.Point(12, 94);
            this.oLabel15.Name = "oLabel15";
            this.oLabel15.Size = new System.Drawing.Size(13, 14);
            this.oLabel15.TabIndex = 64;
            this.oLabel15.Text = "15";
            this.oLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            #endregion

            //clickTimer
            clickTimer.Interval = System.Windows.Forms.SystemInformation.DoubleClickTime;
            // The tick performs the deferred single-click toggle.
            clickTimer.Tick += new System.EventHandler(clickTimer_Tick);

            #region iLabel Events
            // Handlers go on all 16 input labels once there is at least one input; labels past the
            // count are hidden further on, and hidden controls receive no mouse events, so only
            // indices below activeInputsLength reach the handlers.
            if (inputs > 0)
            {
                // In a double-click the first click raises MouseClick and starts the timer, and
                // the second raises MouseDoubleClick, which stops it.
                iLabel0.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel1.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel2.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel3.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel4.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel5.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel6.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel7.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel8.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel9.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel10.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel11.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel12.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel13.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel14.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);
                iLabel15.MouseClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseClick);

                // MouseDoubleClick opens the detail window for the bit and cancels the toggle
                // queued by the first click.
                iLabel0.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel3.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel4.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel5.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel6.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel7.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel8.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel9.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel10.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel11.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel12.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel13.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel14.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
                iLabel15.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(iLabel_MouseDoubleClick);
            }
            #endregion

            #region oLabel MouseDoubleClick Event Adding
            // Output labels get only a double-click handler, so clicking an output never changes
            // its bit from this panel.
            if (outputs > 0)
            {
                oLabel0.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel3.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel4.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel5.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel6.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel7.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel8.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel9.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel10.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel11.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel12.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel13.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel14.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
                oLabel15.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(oLabel_MouseDoubleClick);
            }
            #endregion

            #region Attaching Inputs label to Array
            // Slot i must hold the label whose name ends in i, because clickTimer_Tick indexes
            // this array with the number parsed from the name.
            activeInputs[0] = iLabel0;
            activeInputs[1] = iLabel1;
            activeInputs[2] = iLabel2;
            activeInputs[3] = iLabel3;
            activeInputs[4] = iLabel4;
            activeInputs[5] = iLabel5;
            activeInputs[6] = iLabel6;
            activeInputs[7] = iLabel7;
            activeInputs[8] = iLabel8;
            activeInputs[9] = iLabel9;
            activeInputs[10] = iLabel10;
            activeInputs[11] = iLabel11;
            activeInputs[12] = iLabel12;
            activeInputs[13] = iLabel13;
            activeInputs[14] = iLabel14;
            activeInputs[15] = iLabel15;

            // Shows the first activeInputsLength labels: with inputs 10, labels 0 to 9 show and
            // the next loop hides 10 to 15. With inputs 0 every label is hidden and no handlers
            // were attached.
            for (int i = 0; i < activeInputsLength; i++)
            {
                activeInputs[i].Visible = true;
            }
            // Starts where the first loop stopped, so every slot gets an explicit Visible value.
            for (int i = activeInputsLength; i < 16; i++)
            {
                activeInputs[i].Visible = false;
            }
            #endregion

            #region Attaching Outputs label to Array
            activeOutputs[0] = oLabel0;
            activeOutputs[1] = oLabel1;
            activeOutputs[2] = oLabel2;
            activeOutputs[3] = oLabel3;
            activeOutputs[4] = oLabel4;
            activeOutputs[5] = oLabel5;
            activeOutputs[6] = oLabel6;
            activeOutputs[7] = oLabel7;
            activeOutputs[8] = oLabel8;
            activeOutputs[9] = oLabel9;
            activeOutputs[10] = oLabel10;
            activeOutputs[11] = oLabel11;
            activeOutputs[12] = oLabel12;
            activeOutputs[13] = oLabel13;
            activeOutputs[14] = oLabel14;
            activeOutputs[15] = oLabel15;

            // Same split for outputs: the first activeOutputsLength labels show and the rest are
            // hidden.
            for (int i = 0; i < activeOutputsLength; i++)
            {
                activeOutputs[i].Visible = true;
            }
            for (int i = activeOutputsLength; i < 16; i++)
            {
                activeOutputs[i].Visible = false;
            }
            #endregion

            #region  Label for Expansion Port
            // 
            // iLabelPort
            // 
            this.iLabelPort.AutoSize = true;
            // White text on the same green that marks a set bit.
            this.iLabelPort.BackColor = System.Drawing.Color.FromArgb(79, 166, 0);
            // Bold 9.3-pixel font, smaller than the 10.6-pixel number labels.
            this.iLabelPort.Font = new System.Drawing.Font("Arial", 9.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.iLabelPort.ForeColor = System.Drawing.Color.White;
            // The IN tag at x 33 lies inside the input port panel's span of 19 to 64; it is added
            // to the outer panel before the port panels, and in WinForms earlier-added controls
            // draw on top, so the tag stays visible over the port.
            this.iLabelPort.Location = new System.Drawing.Point(33, 5);
            this.iLabelPort.Name = "iLabelPort";
            this.iLabelPort.Size = new System.Drawing.Size(15, 12);
            this.iLabelPort.TabIndex = 27;
            this.iLabelPort.Text = "IN";
            this.iLabelPort.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // Looks up images in the resource table M2XXBDLG.global_resources embedded in this
            // assembly; GetObject returns null for a missing key, which leaves the picture box
            // empty.
            resourcePicFiles = new ResourceManager("M2XXBDLG.global_resources", GetType().Assembly);
            // 
            // img_iLabelPortOvalShape1
            // 
            this.img_iLabelPortOvalShape1.Cursor = System.Windows.Forms.Cursors.Default;
            // The same frame image serves both ports, shown in a 44 by 110 box at the port panel's
            // origin.
            this.img_iLabelPortOvalShape1.Image = ((System.Drawing.Image)(resourcePicFiles.GetObject("frm_fullbox_0in44x110")));
            this.img_iLabelPortOvalShape1.Location = new System.Drawing.Point(0, 0);
            this.img_iLabelPortOvalShape1.Name = "img_iLabelPortOvalShape1";
            this.img_iLabelPortOvalShape1.Size = new System.Drawing.Size(44, 110);
            // 
            // iLabelPortPanel
            // 
            this.iLabelPortPanel.Controls.Add(this.img_iLabelPortOvalShape1);
            this.iLabelPortPanel.Controls.Add(this.iLabel0);
            this.iLabelPortPanel.Controls.Add(this.iLabel1);
            this.iLabelPortPanel.Controls.Add(this.iLabel2);
            this.iLabelPortPanel.Controls.Add(this.iLabel3);
            this.iLabelPortPanel.Controls.Add(this.iLabel4);
            this.iLabelPortPanel.Controls.Add(this.iLabel5);
            this.iLabelPortPanel.Controls.Add(this.iLabel6);
            this.iLabelPortPanel.Controls.Add(this.iLabel7);
            this.iLabelPortPanel.Controls.Add(this.iLabel8);
            this.iLabelPortPanel.Controls.Add(this.iLabel9);
            this.iLabelPortPanel.Controls.Add(this.iLabel10);
            this.iLabelPortPanel.Controls.Add(this.iLabel11);
            this.iLabelPortPanel.Controls.Add(this.iLabel12);
            this.iLabelPortPanel.Controls.Add(this.iLabel13);
            this.iLabelPortPanel.Controls.Add(this.iLabel14);
            this.iLabelPortPanel.Controls.Add(this.iLabel15);
            // Placed at x 19, just right of the vertical line at x 14 to 15, and 45 wide so it
            // ends at 64, leaving a 2-pixel gap before the output panel at x 66.
            this.iLabelPortPanel.Location = new System.Drawing.Point(19, 4);
            this.iLabelPortPanel.Name = "iLabelPortPanel";
            // 110 high like the frame image, which therefore fills the panel except for its last
            // pixel column (44 of 45).
            this.iLabelPortPanel.Size = new System.Drawing.Size(45, 110);
            this.iLabelPortPanel.TabIndex = 65;
            // Keeps the container out of the keyboard tab order.
            this.iLabelPortPanel.TabStop = false;
            // 
            // oLabelPort
            // 
            this.oLabelPort.AutoSize = true;
            this.oLabelPort.BackColor = System.Drawing.Color.FromArgb(79, 166, 0);
            this.oLabelPort.Font = new System.Drawing.Font("Arial", 9.3F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.oLabelPort.ForeColor = System.Drawing.Color.White;
            // The OUT tag at x 75 lies inside the output panel's span of 66 to 111, mirroring the
            // IN tag.
            this.oLabelPort.Location = new System.Drawing.Point(75, 5);
            this.oLabelPort.Name = "oLabelPort";
            this.oLabelPort.Size = new System.Drawing.Size(25, 12);
            this.oLabelPort.TabIndex = 27;
            this.oLabelPort.Text = "OUT";
            this.oLabelPort.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            resourcePicFiles = new ResourceManager("M2XXBDLG.global_resources", GetType().Assembly);
            // 
            // img_oLabelPortOvalShape1
            // 
            this.img_oLabelPortOvalShape1.Cursor = System.Windows.Forms.Cursors.Default;
            this.img_oLabelPortOvalShape1.Image = ((System.Drawing.Image)(resourcePicFiles.GetObject("frm_fullbox_0in44x110")));
            this.img_oLabelPortOvalShape1.Location = new System.Drawing.Point(0, 0);
            this.img_oLabelPortOvalShape1.Name = "img_iLabelPortOvalShape1";
            this.img_oLabelPortOvalShape1.Size = new System.Drawing.Size(44, 110);
            // 
            // oLabelPortPanel
            // 
            this.oLabelPortPanel.Controls.Add(this.img_oLabelPortOvalShape1);
            this.oLabelPortPanel.Controls.Add(this.oLabel0);
            this.oLabelPortPanel.Controls.Add(this.oLabel1);
            this.oLabelPortPanel.Controls.Add(this.oLabel2);
            this.oLabelPortPanel.Controls.Add(this.oLabel3);
            this.oLabelPortPanel.Controls.Add(this.oLabel4);
            this.oLabelPortPanel.Controls.Add(this.oLabel5);
            this.oLabelPortPanel.Controls.Add(this.oLabel6);
            this.oLabelPortPanel.Controls.Add(this.oLabel7);
            this.oLabelPortPanel.Controls.Add(this.oLabel8);
            this.oLabelPortPanel.Controls.Add(this.oLabel9);
            this.oLabelPortPanel.Controls.Add(this.oLabel10);
            this.oLabelPortPanel.Controls.Add(this.oLabel11);
            this.oLabelPortPanel.Controls.Add(this.oLabel12);
            this.oLabelPortPanel.Controls.Add(this.oLabel13);
            this.oLabelPortPanel.Controls.Add(this.oLabel14);
            this.oLabelPortPanel.Controls.Add(this.oLabel15);
            // 66 + 45 = 111 puts the output panel's right edge one pixel inside the 112-pixel
            // panel width.
            this.oLabelPortPanel.Location = new System.Drawing.Point(66, 4);
            this.oLabelPortPanel.Name = "oLabelPortPanel";
            this.oLabelPortPanel.Size = new System.Drawing.Size(45, 110);
            this.oLabelPortPanel.TabIndex = 65;
            this.oLabelPortPanel.TabStop = false;
            #endregion

            #region Rotating Label
            // AutoSize stays off so the caption keeps its fixed 14 by 119 box, spanning the full
            // panel height.
            this.rotatingLabel1.AutoSize = false;
            this.rotatingLabel1.BackColor = System.Drawing.Color.White;
            // Regular 12-pixel font in the set-bit green on white.
            this.rotatingLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rotatingLabel1.ForeColor = System.Drawing.Color.FromArgb(79, 166, 0);
            this.rotatingLabel1.Location = new System.Drawing.Point(0, 0);
            this.rotatingLabel1.Name = "rotatingLabel1";
            // NewText starts null and receives moduleName only at the very end of construction.
            this.rotatingLabel1.NewText = null;
            // RotateAngle, X and Y are RotatingLabel properties; here they are -90, -55 and -7 for
            // a strip 14 pixels wide and 119 tall.
            this.rotatingLabel1.RotateAngle = -90;
            this.rotatingLabel1.Size = new System.Drawing.Size(14, 119);
            this.rotatingLabel1.TabIndex = 66;
            this.rotatingLabel1.X = -55F;
            this.rotatingLabel1.Y = -7F;
            #endregion

            #region Images
            // A new manager over the same table replaces the field value, then supplies the
            // vertical line bitmap.
            ResourceManager mgr = new ResourceManager("M2XXBDLG.global_resources", GetType().Assembly);
            resourcePicFiles = mgr;
            // The cast yields null if the key is missing and throws InvalidCastException if the
            // resource is not a Bitmap.
            System.Drawing.Bitmap bitmap1 = (System.Drawing.Bitmap)mgr.GetObject("frm_rect_vertical");
            this.img_verticalGreenLine.Cursor = System.Windows.Forms.Cursors.Default;
            this.img_verticalGreenLine.Image = bitmap1;
            this.img_verticalGreenLine.InitialImage = bitmap1;
            // The line starts at y -2 and is 159 tall, longer than the 119-pixel panel, so it is
            // clipped at both ends; at x 14 it separates the caption strip (x 0 to 13) from the
            // port panels.
            this.img_verticalGreenLine.Location = new System.Drawing.Point(14, -2);
            this.img_verticalGreenLine.Name = "pictureBox4";
            this.img_verticalGreenLine.Size = new System.Drawing.Size(2, 159);
            #endregion

            this.BackColor = System.Drawing.Color.White;
            // Order matters because the first control added is drawn on top: the caption, the IN
            // and OUT tags and the line all sit above the two port panels added last.
            this.Controls.Add(this.rotatingLabel1);
            this.Controls.Add(this.iLabelPort);
            this.Controls.Add(this.oLabelPort);
            this.Controls.Add(this.img_verticalGreenLine);
            this.Controls.Add(this.iLabelPortPanel);
            this.Controls.Add(this.oLabelPortPanel);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            // Default position on the parent; the 112 by 119 size bounds the inner layout, whose
            // port panels end at x 111 and y 114.
            this.Location = new System.Drawing.Point(316, 31);
            this.Name = "DigitalPanel_2_16";
            this.Size = new System.Drawing.Size(112, 119);
            this.TabIndex = 4;
            // Runs after every control is in its container; sending each frame image to the back
            // of its port panel puts the 16 number labels in front of it.
            this.img_iLabelPortOvalShape1.SendToBack();
            this.img_oLabelPortOvalShape1.SendToBack();

            // Set last, after the caption's layout properties, so the module name is applied to a
            // fully configured label.
            rotatingLabel1.NewText = moduleName;
        }

        private void tq(){}

        #region Label Events Handling Block
        protected void InitializeComponent() { }

        /// <summary>
        /// Left clicks only; other buttons do nothing. The bit index comes from the label's Name,
        /// for example iLabel12 becomes "12" and then 12, and is stored for the timer rather than
        /// acted on at once.
        /// </summary>
        private void iLabel_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            
            if (e.Button == MouseButtons.Left)
            {
                string name = ((System.Windows.Forms.Label)sender).Name;
                // Convert.ToInt32 throws FormatException if anything but digits follows the
                // prefix.
                clickedLabelIndex = Convert.ToInt32(name.Replace("iLabel", ""));
                // Starting the timer defers the toggle by the double-click interval; if a
                // double-click arrives first, its handler stops the timer and the bit is left
                // alone.
                clickTimer.Start();
            }
        }

        /// <summary>
        /// A left double-click opens the inputs window for this module and bit; the index is parsed
        /// again from the sender's name instead of taken from clickedLabelIndex.
        /// </summary>
        private void iLabel_MouseDoubleClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Stopping first cancels the toggle queued by the first click of this
                // double-click, so opening the window never flips the bit.
                clickTimer.Stop();
                int i = Convert.ToInt32(((System.Windows.Forms.Label)sender).Name.Replace("iLabel", ""));
                // Passes true plus the module and bit numbers to the singleton window: with
                // moduleIndex 2 and label iLabel5 the call is Show(true, 2, 5).
                DiscreteInputsWindow.getInstance().Show(true, moduleIndex, i);
            }
        }

        /// <summary>
        /// Any left double-click on a visible output label opens the singleton tracing window;
        /// which label was clicked is not used.
        /// </summary>
        private void oLabel_MouseDoubleClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TracingWindow.getInstance().Open();
            }
        }

        /// <summary>
        /// Fires once for each single click that was not followed by a double-click.
        /// </summary>
        private void clickTimer_Tick(object sender, EventArgs e)
        {
            // Stopping at once makes the timer one-shot; left running it would fire every interval
            // and keep flipping the same bit.
            clickTimer.Stop();
            // Reads the bit from the shared store, not from the label colour, so a change made
            // elsewhere is respected. If bit 3 reads false it is written true and label 3 turns
            // green; a later single click writes false and turns it black.
            if (discInput.readModuleBit(moduleIndex, clickedLabelIndex) == false)
            {
                discInput.writeModuleBit(moduleIndex, clickedLabelIndex, true);
                System.Drawing.Color color = System.Drawing.Color.FromArgb(79, 166, 0);
                // Recolours only this label; other labels change colour only when
                // updateInputsOnScreen runs.
                this.activeInputs[clickedLabelIndex].ForeColor = color;
            }
            else
            {
                discInput.writeModuleBit(moduleIndex, clickedLabelIndex, false);
                System.Drawing.Color color = System.Drawing.Color.Black;
                activeInputs[clickedLabelIndex].ForeColor = color;
            }
        }

        #endregion

        #region Input Output Labels Refreshing
        /// <summary>
        /// Repaints each visible input label from the shared store, green for a set bit and black
        /// for a clear one; labels past activeInputsLength are skipped, and with zero inputs the
        /// loop does nothing.
        /// </summary>
        public override void updateInputsOnScreen()
        {
            for (int i = 0; i < activeInputsLength; i++)
            {
                if (!discInput.readModuleBit(moduleIndex, i))
                {
                    System.Drawing.Color color = System.Drawing.Color.Black;
                    activeInputs[i].ForeColor = color;
                }
                else
                {
                    System.Drawing.Color color = System.Drawing.Color.FromArgb(79, 166, 0);
                    activeInputs[i].ForeColor = color;
                }
            }
        }

        /// <summary>
        /// Same repaint for outputs, reading discOutput; this is the only place output labels
        /// change colour.
        /// </summary>
        public override void updateOutputsOnScreen()
        {
            for (int i = 0; i < activeOutputsLength; i++)
            {
                if (!discOutput.readModuleBit(moduleIndex, i))
                {
                    System.Drawing.Color color = System.Drawing.Color.Black;
                    activeOutputs[i].ForeColor = color;
                }
                else
                {
                    System.Drawing.Color color = System.Drawing.Color.FromArgb(79, 166, 0);
                    activeOutputs[i].ForeColor = color;
                }
            }
        }
        #endregion
    }
}
