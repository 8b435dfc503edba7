/*
 * Shows a chain of borderless, always-on-top forms that hold the status panels of the configured
 * modules side by side. ExpansionFormList builds the panels and fills each form until the next
 * panel would exceed the primary screen's width. It then starts a new form, links it to the
 * previous one through Next and Previous, and places it at that form's right edge. Each form clips
 * itself to a GraphicsPath shape and paints that shape green, and only the last form has rounded
 * right corners. Dragging any form moves the whole chain, with earlier forms following on its left
 * and later forms on its right, through the two recursive location methods.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;
using System.Runtime.ExceptionServices;

namespace M2XXBDLG {
	/// <summary>
	/// Summary description for ExpansionForm.
	/// </summary>
	public partial class ExpansionForm : System.Windows.Forms.Form
	{
		#region Custom Code
        /// <summary>
        /// Outline of the window, set by createGraphicsPath and used for the Region clip, for
        /// painting and by updateWidthFromGraphicsPath, so it has to exist before the form first
        /// paints.
        /// </summary>
        GraphicsPath p;
		/// <summary>
		/// MDrag is true between a mouse press and its release on the form; MouseX and MouseY hold
		/// the cursor's offset from the form's top-left corner during that drag.
		/// </summary>
		Boolean MDrag = false;
		Int32 MouseX = 0;
		Int32 MouseY = 0;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ImageList imlFiguras;
        private System.Windows.Forms.PictureBox picMin;
        private System.ComponentModel.IContainer components;
        //Next and Previous forms
        private Form previousForm = null;
        public Form Previous { get { return previousForm; } set { previousForm = value; } }
        private Form nextForm = null;
        public Form Next { get { return nextForm; } set { nextForm = value; } }
        #endregion

        public ExpansionForm() {
            InitializeComponent();
            // ExpansionFormList.addPanel places each panel at x = Width and then widens the form
            // by the panel width plus 3. Starting from 0, a 100-wide panel therefore lands at x 0,
            // the form becomes 103 wide, and the next panel goes at x 103.
            this.Width = 0;     //This line is *essential* for adding panels succesfully
            Previous = null;
            Next = null;
            Color c = this.BackColor;
            // Pixels drawn in the back colour become see-through, so only the painted path is
            // visible.
            TransparencyKey = c;
            Paint += new PaintEventHandler(ExpansionForm_Paint);

        }

        /// <summary>
        /// ExpansionFormList calls this on every form that gets a successor, so only the last form
        /// in the chain keeps its minimize button.
        /// </summary>
        public void hideMinimizeButton()
        {
            picMin.Visible = false;
        }

        private void disposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpansionForm));
            this.picMin = new System.Windows.Forms.PictureBox();
            this.imlFiguras = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // picMin
            // 
            this.picMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMin.Image = ((System.Drawing.Image)(resources.GetObject("picMin.Image")));
            this.picMin.Location = new System.Drawing.Point(266, 1);
            this.picMin.Name = "picMin";
            this.picMin.Size = new System.Drawing.Size(17, 18);
            this.picMin.TabIndex = 2;
            this.picMin.TabStop = false;
            this.picMin.Click += new System.EventHandler(this.picMin_Click);
            this.picMin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMin_MouseDown);
            this.picMin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMin_MouseUp);
            // 
            // imlFiguras
            // 
            this.imlFiguras.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlFiguras.ImageStream")));
            this.imlFiguras.TransparentColor = System.Drawing.Color.Transparent;
            this.imlFiguras.Images.SetKeyName(0, "form_st_right.bmp");
            this.imlFiguras.Images.SetKeyName(1, "form_st_right_dw.bmp");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(176, 70);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem1.Text = "Time Management";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem2.Text = "Outputs Tracing";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // ExpansionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(284, 143);
            this.Controls.Add(this.picMin);
            this.Cursor = System.Windows.Forms.Cursors.NoMove2D;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ExpansionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ExpansionForm";
            this.TopMost = true;
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ExpansionForm_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExpansionForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ExpansionForm_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ExpansionForm_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Custom Code
        /// <summary>
        /// Builds a clockwise outline starting at the top-left. Each corner whose flag is set is
        /// replaced by a 10 by 10 arc, and the edges next to it are shortened by 10. The outline
        /// then becomes the form's Region. Example with Width 284, Height 143 and only the right
        /// corners set, as used for the last form: top edge (0,0) to (274,0), arc in (273,0,10,10),
        /// right edge (284,10) to (284,133), arc in (273,132,10,10), bottom edge (274,143) to
        /// (0,143), left edge back to (0,0).
        /// </summary>
        public void createGraphicsPath(bool leftUpperCorner,
                        bool rightUpperCorner, bool rightLowerCorner, bool leftLowerCorner )
        {
		    p = new GraphicsPath();
	        Rectangle r1 = new Rectangle(0,0,10,10);
            Rectangle r2 = new Rectangle(this.Width - 11,0,10,10);
            Rectangle r3 = new Rectangle(this.Width - 11,this.Height - 11,10,10);
            Rectangle r4 = new Rectangle(0,this.Height - 11,10,10);
            //Defaults
            int p1X = 0;
            int p1Y = 0;
            int p2X = 0;
            int p2Y = this.Width;
            int p3X = 0;
            int p3Y = this.Height;
            int p4X = this.Height;
            int p4Y = this.Width;

	        if(leftUpperCorner == true)
            {
                p1X = 10;
                p1Y = 10;
            }
	        if(rightUpperCorner == true)
            {
                p2Y = p2Y -10; 
                p2X = 10;
            }
        	if(rightLowerCorner == true)
            {
                p4Y = p4Y -10; 
                p3Y = p3Y -10; 
            }
	        if(leftLowerCorner == true)
            {
                p3X = 10; 
                p3Y = p3Y -10; 
            }
		    p.StartFigure();
	        if(leftUpperCorner == true)
            {
                p.AddArc(r1, 180, 90);
            }
		    p.AddLine(p1X, 0, p2Y, 0 );
	        if(rightUpperCorner == true)
		        p.AddArc(r2, -90, 90);
		    p.AddLine(this.Width, p2X, this.Width, p3Y);
	        if(rightLowerCorner == true)
		        p.AddArc(r3, 0, 90);
		    p.AddLine(p4Y, this.Height, p3X, this.Height );
	        if(leftLowerCorner == true)
		        p.AddArc(r4, 90, 90);
		    p.AddLine(0, p4X, 0, p1Y);
		    p.CloseFigure();

		    // Clips the window to the outline, so nothing outside it is drawn or receives mouse
		    // input.
		    Region = new Region(p);
        }

        /// <summary>
        /// Fills the path built by createGraphicsPath in solid green, so that method must have run
        /// before the first paint.
        /// </summary>
        private void ExpansionForm_Paint( object sender, System.Windows.Forms.PaintEventArgs e )
        {
	        SolidBrush whiteSolidBrush = new SolidBrush(Color.FromArgb( 79, 166, 0 ) );
	        e.Graphics.FillPath( whiteSolidBrush, p );
        }
		#endregion

		#region Custom Code
        private void picMin_Click(object sender, System.EventArgs e)
        {
            IDD_STATUS_DIALOG.getInstance().minimizeForm();
        }

        private void picMin_MouseDown(object sender, MouseEventArgs e)
        {
            // Image 1 of imlFiguras is shown while the button is held down and image 0 after
            // release.
            picMin.Image = imlFiguras.Images[1];
        }

        private void picMin_MouseUp(object sender, MouseEventArgs e)
        {
            picMin.Image = imlFiguras.Images[0];
        }

        
        private void ExpansionForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			MDrag=true;
			// Offset of the cursor from the form's top-left corner in screen coordinates, kept so
			// the form keeps the same grab point instead of jumping its corner under the cursor.
			MouseX=System.Windows.Forms.Cursor.Position.X - this.Left;
			MouseY=System.Windows.Forms.Cursor.Position.Y - this.Top;
		}


        private void ExpansionForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            if( MDrag==true ) {
                // Moves this form so the grab offset holds and drags the earlier forms along to
                // its left. Example: cursor at (600,300) with offset (40,10) puts the form at
                // (560,290).
                setPreviousFormsLocation( true,
                        System.Windows.Forms.Cursor.Position.X-MouseX,
                        System.Windows.Forms.Cursor.Position.Y-MouseY );
                // This form has already moved, so only the later forms are laid out, starting from
                // its new Right and Top.
                setNextFormsLocation( false, Right, Top );
            }
        }


        private void ExpansionForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			MDrag=false;
		}
        
        private void ExpansionForm_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if( e.Button == MouseButtons.Right )
            {
                // The menu opens at the click point; its two items open the time window and the
                // tracing window.
                contextMenuStrip1.Show( this, e.Location );
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
                IDD_TIME_WINDOW.getInstance().Show();
                // Marks the time window as shown; the status dialog's tray restore reads this flag
                // to decide whether to reopen it.
                IDD_TIME_WINDOW.getInstance().F_FormShow = true;
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            TracingWindow.getInstance().Open();
        }

        public void updateWidthFromGraphicsPath()
        {
            // The outline spans x from 0 to the Width it was built with, so this sets the form
            // back to that width. ExpansionFormList.Show calls it right after showing each form.
            RectangleF rF = p.GetBounds();
            this.Width = (int)rF.Width;
        }

        /// <summary>
        /// Moves this form to (x, y) when moveThis is set, then puts each earlier form of the
        /// chain flush against the left edge of the one after it: x and y are this form's place.
        /// </summary>
        public void setPreviousFormsLocation(bool moveThis, int x, int y)
        {
            if( moveThis )
                Location = new Point( x, y );
            // The recursion stops at the first form whose Previous is null or not an
            // ExpansionForm.
            ExpansionForm prev = Previous as ExpansionForm;
            if( prev != null )
                prev.setPreviousFormsLocation( true, x - prev.Width, y );
        }

        /// <summary>
        /// Moves this form to (x, y) when moveThis is set; otherwise (x, y) is where the next form
        /// goes. Each later form of the chain is put flush against the right edge of the one before.
        /// </summary>
        public void setNextFormsLocation(bool moveThis, int x, int y)
        {
            if( moveThis )
            {
                Location = new Point( x, y );
                // After this form moves, the next form's x becomes this form's new right edge.
                x = Right;
            }
            ExpansionForm next = Next as ExpansionForm;
            if( next != null )
                next.setNextFormsLocation( true, x, y );
        }
		#endregion

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose; base.Dispose runs
            // in finally so it still happens if that call throws.
            if( disposing )
            {
                try
                {
                    disposeComponents();
                }
                finally
                {
                    base.Dispose( disposing );
                }
            }
            else
                base.Dispose( disposing );
        }
	}
}   //needed curly brace to avoid nested class declaration

namespace M2XXBDLG
{
	/// <summary>
	/// Summary description for ExpansionFormList.
	/// </summary>
    class ExpansionFormList : System.Collections.ArrayList
    {
        /// <summary>
        /// One panel per configured module, in module order; it stays null when no modules are
        /// configured, and the update methods check for that.
        /// </summary>
        private ExpansionPanel[] panels;

        /// <summary>
        /// Returns the last form in the list, which is the one panels are currently added to, or
        /// null when the list is empty.
        /// </summary>
        private ExpansionForm getCurrentForm()
        {
            ExpansionForm form = null;
            if( Count > 0 )
            {
                form = this[Count-1] as ExpansionForm;
            }
            return form;
        }

        /// <summary>
        /// Puts the panel at the current form's right end, 20 pixels down, and widens the form by
        /// the panel width plus 3; at least one form must already be in the list.
        /// </summary>
        private void addPanel( ExpansionPanel panel )
        {
            ExpansionForm form = getCurrentForm();
            form.Controls.Add( panel );
            Point p = new Point( form.Width, 20 );  //Hardcoded value for best location
            panel.Location = p;
            form.Width = panel.Width + form.Width + 3;
        }

        private void AddFormAndPosition( Form form )
        {
            // Taken before Add, since after Add the last form would be the new one.
            ExpansionForm referenceForm = getCurrentForm();
            Add( form );

            int referenceEdgeXCoordinate = referenceForm.Right;
            int referenceFormYCoordinate = referenceForm.Top;

            Point p = new Point( referenceEdgeXCoordinate, referenceFormYCoordinate );
            form.Location = p;
        }

        /// <summary>
        /// Only the last form gets rounded right corners, so the chain reads as one shape; each
        /// form is then repainted.
        /// </summary>
        private void Refresh( bool createPath )
        {
            for( int i = 0; i < Count; i++ )
            {
                ExpansionForm form = this[i] as ExpansionForm;

                if( i == Count-1)
                    form.createGraphicsPath( false, true, true, false );
                else
                    form.createGraphicsPath( false, false, false, false );

                form.Refresh();
            }
        }

        public ExpansionFormList()
        {
            // With a count of zero or less no forms or panels are built, and the list stays empty.
            int modulesCount = HwConfigurationXml.ModulesCount;
            if( modulesCount > 0 )
            {
                panels = new ExpansionPanel[modulesCount];
                ExpansionForm ef = new ExpansionForm();
                Add(ef);
                int screenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                for(int i = 0; i< modulesCount; i++)
                {
                    panels[i] = PanelFactory.getPanel(HwConfigurationXml.getModuleName(i),i);
                    ef = getCurrentForm();
                    // Example: on a 1280-wide screen, with a current form already 1000 wide and a
                    // 300-wide panel, 1000 is not below 1280 - 303 = 977, so the panel goes on a
                    // new form.
                    if (ef.Width < screenWidth - (panels[i].Width + 3))
                        addPanel(panels[i]);
                    else
                    {
                        ef = new ExpansionForm();
                        // The new form is linked to the current one in both directions before it
                        // becomes current, which is what lets a drag move the whole chain.
                        getCurrentForm().Next = ef;
                        ef.Previous = getCurrentForm();
                        getCurrentForm().hideMinimizeButton();
                        AddFormAndPosition(ef);
                        addPanel(panels[i]);
                    }
                }
                // Outlines are built only after all panels are in, since createGraphicsPath uses
                // each form's final Width and Height.
                Refresh(true);
            }
        }

        public void updateStatusDialogInputs()
        {
            if( panels != null )
            {
                for( int i = 0; i < panels.Length; i++ )
                {
                    panels[i].updateInputsOnScreen();
                }
            }
        }

        public void updateStatusDialogOutputs()
        {
            if( panels != null )
            {
                for( int i = 0; i < panels.Length; i++ )
                {
                    panels[i].updateOutputsOnScreen();
                }
            }
        }

        public void setFormsOwnership( Form owner )
        {
            for(int i = 0; i < Count; i++ )
            {
                ExpansionForm form = (ExpansionForm)this[i];
                form.Owner = owner;
            }
        }

        public void setTopMostProperty( bool value ) {
            for(int i = 0; i < Count; i++ ) {
                ExpansionForm form = (ExpansionForm)this[i];
                form.TopMost = value;
            }
        }

        /// <summary>
        /// Puts the first form at point and each later form flush against the right edge of the one
        /// before it, with top edges aligned.
        /// </summary>
        public void setLocation( Point point )
        {
            for(int i = 0; i < Count; i++ )
            {
                ExpansionForm form = (ExpansionForm)this[i];
                if( i == 0 )
                {
                    form.Location = point;
                }
                else
                {
                    ExpansionForm prevForm = (ExpansionForm)this[i-1];
                    Point pt = new Point( prevForm.Right, prevForm.Top);
                    form.Location = pt;
                }
            }
        }

        public void Show()
        {
            for(int i = 0; i < Count; i++ )
            {
                ExpansionForm form = (ExpansionForm)this[i];
                form.Show();
                form.updateWidthFromGraphicsPath();
            }
        }

        public void Activate() {
            for(int i = 0; i < Count; i++ ) {
                ExpansionForm form = (ExpansionForm)this[i];
                form.Activate();
            }
        }
    }
}
