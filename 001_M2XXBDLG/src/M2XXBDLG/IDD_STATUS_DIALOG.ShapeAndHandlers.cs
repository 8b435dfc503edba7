/*
 * Gives the status dialog its custom outline and handles its mouse, timer and window-state events.
 * roundFormOff traces a GraphicsPath around one or two stored rectangles with rounded corners and
 * clips the window to it. To drag the form, MouseDown stores the cursor's offset from the form,
 * and MouseMove then moves both this form and infoForm, which stays docked above it. A single
 * click on an input label only starts clickTimer, and the bit is toggled when the timer ticks; a
 * double click stops that timer and opens a detail window instead. The update methods read
 * simulated CPU and cartridge I/O and show each bit as a green or black label colour and each
 * analog value as label text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel.Design;

namespace M2XXBDLG
{
    public partial class IDD_STATUS_DIALOG : Form
    {
        #region FORM RESIZE METHODS

        /// <summary>
        /// Builds the window outline clockwise from the top-left corner and assigns it to Region,
        /// so only the inside of the path is drawn and hit-tested. FormModel picks the shape: cases
        /// 1 to 3 join the FormShapeRec01 rectangle with the FormShapeRec02 rectangle, and any
        /// other value outlines FormShapeRec01 alone. The four corner flags are read only in that
        /// default case. Each corner arc uses a 10 by 10 bounding box, so its radius is 5. Within
        /// one figure each added segment is joined to the end of the previous one by a straight
        /// connector, which fills the gaps between arcs and lines.
        /// </summary>
        private void roundFormOff(bool leftUpperCorner, bool rightUpperCorner, bool rightLowerCorner, bool leftLowerCorner)
        {
            // p is a field rather than a local, so the path built here outlives the call; each
            // call replaces it with a new one.
            p = new GraphicsPath();
            int r, l, u, d, r_new, l_new, u_new;
            int r_1, u_1, l_1, r_2, r_3, u_2, l_2, d_1, d_2, i, rr, lft;
            Rectangle tl = default(Rectangle); ;
            Rectangle tr = default(Rectangle); ;
            Rectangle tb = default(Rectangle); ;
            Rectangle lt = default(Rectangle); ;
            Rectangle rt = default(Rectangle); ;
            Rectangle lb = default(Rectangle); ;
            Rectangle rb = default(Rectangle); ;
            int FormW;

            // Arc angles follow the GDI+ convention, measured clockwise from the positive x axis.
            // A start of 180 draws a top-left corner, -90 a top-right, 0 a bottom-right and 90 a
            // bottom-left, each sweeping 90 degrees.
            switch (FormModel)
            {
                case 1:

                    // The right edges are fields and are decremented in place, so every call in
                    // cases 1 to 3 leaves them one pixel further left for the next call. With
                    // FormShapeRec01R at 300, it becomes 299 and the top-right arc box starts at x
                    // 288.
                    FormShapeRec01R--;
                    FormShapeRec02R--;

                    // Corner boxes are placed 11 pixels in from a right or bottom edge, so a
                    // 10-pixel box ends one pixel short of that edge.
                    tl = new Rectangle(new Point(0, 0), new Size(10, 10));
                    tr = new Rectangle(new Point(FormShapeRec01R - 11, 0), new Size(10, 10));
                    lt = new Rectangle(new Point(FormShapeRec01R - 11, FormShapeRec01B - 11), new Size(10, 10));
                    lb = new Rectangle(new Point(0, FormShapeRec01B - 11), new Size(10, 10));
                    rb = new Rectangle(new Point(FormShapeRec02L, FormShapeRec02B - 11), new Size(10, 10));
                    rt = new Rectangle(new Point(FormShapeRec02R - 11, FormShapeRec02B - 11), new Size(10, 10));
                    FormW = FormShapeRec01B;
                    r = FormShapeRec02B;
                    l_new = FormShapeRec01L + 10;
                    u = FormShapeRec01T + 10;
                    u_new = FormShapeRec01T + 10;
                    r_new = FormShapeRec01R - 10;
                    r_2 = FormShapeRec01R - 10;
                    l_1 = FormShapeRec01L + 10;
                    d_1 = FormShapeRec01B - 20;
                    r_3 = FormShapeRec02R - 10;
                    l_2 = FormShapeRec02L + 10;
                    d_2 = r - 20;

                    // Case 1 runs along the first rectangle's top and down its right side to 20
                    // above its bottom, then turns that corner. It follows the second rectangle's
                    // top out to that rectangle's right side, goes down and around its bottom and
                    // back up its left side. Finally it returns along the first rectangle's bottom
                    // and closes up the left edge.
                    p.StartFigure();

                        p.AddArc(tl, (float)180, (float)90);
                        p.AddLine(l_new, 0, r_new, 0);
                        p.AddArc(tr, (float)-90, (float)90);
                        rr = FormShapeRec01R;
                        p.AddLine(rr, u_new, rr, d_1);
                        p.AddArc(lt, (float)0, (float)90);
                        i = FormShapeRec02T;
                        p.AddLine(r_2, i, FormShapeRec02R, i);
                        rr = FormShapeRec02R;
                        p.AddLine(rr, FormShapeRec02T, rr, d_2);
                        p.AddArc(rt, (float)0, (float)90);
                        r = FormShapeRec02B;
                        p.AddLine(r_3, r, l_2, r);
                        p.AddArc(rb, (float)90, (float)90);
                        lft = FormShapeRec02L;
                        p.AddLine(lft, FormShapeRec02B, lft, FormShapeRec02T);
                        d = FormShapeRec01B;
                        p.AddLine(r_2, d, l_1, d);
                        p.AddArc(lb, (float)90, (float)90);
                        // FormW holds the first rectangle's bottom here, so this line runs up the
                        // left edge from that bottom to 10 below the top. CloseFigure then joins
                        // it to the start of the top-left arc.
                        p.AddLine(0, FormW, 0, u);

                    p.CloseFigure();

                    break;

                case 2:

                    FormShapeRec01R--;
                    FormShapeRec02R--;

                    tl = new Rectangle(new Point(0, 0), new Size(10, 10));
                    tr = new Rectangle(new Point(FormShapeRec01R - 11, 0), new Size(10, 10));
                    tb = new Rectangle(new Point(FormShapeRec02R - 11, FormShapeRec02T - 3), new Size(10, 10));
                    rt = new Rectangle(new Point(FormShapeRec02R - 11, FormShapeRec02B - 11), new Size(10, 10));
                    rb = new Rectangle(new Point(FormShapeRec02L, FormShapeRec02B - 11), new Size(10, 10));
                    lb = new Rectangle(new Point(0, FormShapeRec01B - 11), new Size(10, 10));
                    FormW = FormShapeRec01B;
                    r = FormShapeRec02B;
                    l = FormShapeRec01L + 10;
                    l_new = FormShapeRec01L + 10;
                    u = FormShapeRec01T + 10;
                    u_new = FormShapeRec01T + 10;
                    r_new = FormShapeRec01R - 10;
                    r_1 = FormShapeRec01R - 10;
                    u_1 = FormShapeRec01T + 10;
                    l_1 = FormShapeRec01L + 10;
                    r_2 = FormShapeRec02R - 10;
                    r_3 = FormShapeRec02R - 10;
                    u_2 = FormShapeRec02T + 7;
                    l_2 = FormShapeRec02L + 10;
                    d_1 = r - 20;

                    p.StartFigure();
                    
                        p.AddArc(tl, (float)180, (float)90);
                        p.AddLine(l_new, 0, r_new, 0);
                        p.AddArc(tr, (float)-90, (float)90);
                        p.AddLine(FormShapeRec01R, u_new, FormShapeRec01R, FormShapeRec01B - 3);
                        i = FormShapeRec02T - 3;
                        p.AddLine(FormShapeRec01R, i, r_2, i);
                        p.AddArc(tb, (float)-90, (float)90);
                        rr = FormShapeRec02R;
                        p.AddLine(rr, u_2, rr, d_1);
                        p.AddArc(rt, (float)0, (float)90);
                        r = FormShapeRec02B;
                        p.AddLine(r_3, r, l_2, r);
                        p.AddArc(rb, (float)90, (float)90);
                        lft = FormShapeRec02L;
                        p.AddLine(lft, FormShapeRec02B, lft, FormShapeRec02T);
                        d = FormShapeRec01B;
                        p.AddLine(FormShapeRec02L, d, l_1, d);
                        p.AddArc(lb, (float)90, (float)90);
                        p.AddLine(0, FormW, 0, u);
                    
                    
                    p.CloseFigure();
               
                    break;

                case 3:
                    FormShapeRec01R--;
                    FormShapeRec02R--; tl = new Rectangle(new Point(0, 0), new Size(10, 10));

                    tr = new Rectangle(new Point(FormShapeRec01R - 11, 0), new Size(10, 10));

                    rt = new Rectangle(new Point(FormShapeRec02R - 11, FormShapeRec02B - 11), new Size(10, 10));

                    rb = new Rectangle(new Point(FormShapeRec02L, FormShapeRec02B - 11), new Size(10, 10));

                    lb = new Rectangle(new Point(0, FormShapeRec01B - 11), new Size(10, 10));

                    FormW = FormShapeRec01B;

                    r = FormShapeRec02B;

                    l = FormShapeRec01L + 10;
                    l_new = FormShapeRec01L + 10;
                    u = FormShapeRec01T + 10;
                    u_new = FormShapeRec01T + 10;
                    r_new = FormShapeRec01R - 10;
                    r_1 = FormShapeRec01R - 10;
                    u_1 = FormShapeRec01T + 10;
                    l_1 = FormShapeRec01L + 10;
                    r_2 = FormShapeRec02R - 10;
                    r_3 = FormShapeRec02R - 10;

                    l_2 = FormShapeRec02L + 10;

                    d_1 = r - 20;

                    p.StartFigure();

                        p.AddArc(tl, (float)180, (float)90);
                        p.AddLine(l_new, 0, r_new, 0);
                        p.AddArc(tr, (float)-90, (float)90);

                        // Case 3 has no inner corner: a single slanted line goes from the first
                        // rectangle's right edge, 10 below its top, to the second rectangle's
                        // right edge, 20 above its bottom.
                        p.AddLine(FormShapeRec01R, u_new, FormShapeRec02R, d_1);

                        p.AddArc(rt, (float)0, (float)90);
                        r = FormShapeRec02B;
                        p.AddLine(r_3, r, l_2, r);
                        p.AddArc(rb, (float)90, (float)90);
                        lft = FormShapeRec02L;
                        p.AddLine(lft, FormShapeRec02B, lft, FormShapeRec02T);
                        d = FormShapeRec01B;
                        p.AddLine(FormShapeRec02L, d, l_1, d);
                        p.AddArc(lb, (float)90, (float)90);
                        p.AddLine(0, FormW, 0, u);
                    
                    p.CloseFigure();
                   

                    break;

                default:
                    // ORIGINAL situation = M2x0                    

                    tl = new Rectangle(new Point(0, 0), new Size(10, 10));
                    tr = new Rectangle(new Point(FormShapeRec01R - 11, 0), new Size(10, 10));
                    lt = new Rectangle(new Point(FormShapeRec01R - 11, FormShapeRec01B - 11), new Size(10, 10));
                    lb = new Rectangle(new Point(0, FormShapeRec01B - 11), new Size(10, 10));

                    // All edge variables start at the first rectangle's bounds. The flag checks
                    // below pull line endpoints in by 10 only at corners that get an arc, so a
                    // corner whose flag is false stays a sharp right angle.
                    l = FormShapeRec01L;
                    l_new = FormShapeRec01L;
                    r = FormShapeRec01R;
                    r_new = FormShapeRec01R;
                    u = FormShapeRec01T;
                    u_new = FormShapeRec01T;
                    d = FormShapeRec01B;
                    d_1 = FormShapeRec01B;

                    l_2 = FormShapeRec01L;

                    r_2 = FormShapeRec01R;
                    r_3 = FormShapeRec01R;
                    u_1 = FormShapeRec01T;
                    d_2 = FormShapeRec01B;
                    l_1 = FormShapeRec01L;


                    // modify all the round corners
                    if (leftUpperCorner)
                    {
                        l_new += 10;
                        u_new += 10;
                    }
                    if (rightUpperCorner)
                    {
                        r_new -= 10;
                        u_1 += 10;
                    }
                    if (rightLowerCorner)
                    {
                        r_2 -= 10;
                        d_1 -= 10;
                    }
                    if (leftLowerCorner)
                    {
                        l_1 += 10;
                        d_1 -= 10;
                    }
                    
                    p.StartFigure();

                   
                        // Each arc is added only when its flag is set; with leftUpperCorner false,
                        // no arc is drawn and the top edge starts at FormShapeRec01L.
                        if (leftUpperCorner)
                        {
                            p.AddArc(tl, (float)180, (float)90);
                        }
                        p.AddLine(l_new, 0, r_new, 0);
                        if (rightUpperCorner)
                        {
                            p.AddArc(tr, (float)-90, (float)90);
                        }

                        r = FormShapeRec01R;
                        // The right edge spans u_1 to d_1, each shortened by 10 at a rounded end.
                        // With top 0, bottom 200 and only rightUpperCorner set, it runs from y 10
                        // to y 200.
                        p.AddLine(r, u_1, r, d_1);

                        if (rightLowerCorner)
                        {
                            p.AddArc(lt, (float)0, (float)90);
                        }
                        d = FormShapeRec01B;
                        p.AddLine(r_2, d, l_1, d);

                        if (leftLowerCorner)
                        {
                            p.AddArc(lb, (float)90, (float)90);
                        }
                        // The left edge runs from d_2, which is never shortened, up to u_new,
                        // which is 10 below the top when the top-left corner is rounded.
                        p.AddLine(0, d_2, 0, u_new);
                    
                    p.CloseFigure();
            


                    break;
            }
            // A new Region is built from p on every call and replaces the form's previous one.
            Region = new Region(p);
        }

        #endregion

        #region IDD_STATUS_DIALOG FORM METHODS

        /// <summary>
        /// Fills the two menu item captions and the picFix tooltip with strings looked up by key in
        /// langRM; running it again refreshes all three.
        /// </summary>
        private void updateStrings()
        {

            this.toolStripMenuItem1.Text = langRM.GetString("TME_MNG_FORM_TITLE");

            this.toolStripMenuItem2.Text = langRM.GetString("TRC_FORM_TITLE");

            this.picFixToolTip.SetToolTip(this.picFix, langRM.GetString("GLOBAL_ALWAYS_ON_TOP"));
        }

        /// <summary>
        /// Moves the form while the left button is held, after a MouseDown on the form has set
        /// MDrag. The new position is the cursor's screen position minus the offset stored at
        /// MouseDown. With Left 450 and the cursor grabbed at x 500, MouseX is 50, and moving the
        /// cursor to x 620 puts Left at 570.
        /// </summary>
        private void IDD_STATUS_DIALOG_MouseMove(object sender, MouseEventArgs e)
        {

            int nBorderWidth;
            Point mousePosition;

            if (e.Button == System.Windows.Forms.MouseButtons.Left && MDrag == true)
            {

                mousePosition = System.Windows.Forms.Control.MousePosition;
                this.Top = mousePosition.Y - MouseY;

                mousePosition = System.Windows.Forms.Control.MousePosition;
                this.Left = mousePosition.X - MouseX;
                
                // Go ahead and move the info form too
                if (infoForm != null)
                {
                    infoForm.Left = this.Left;
                    // infoForm is docked so that its bottom sits 20 pixels below this form's top.
                    // With infoForm.Height 100, nBorderWidth is -80 and infoForm.Top becomes
                    // this.Top - 80.
                    nBorderWidth = 20 - infoForm.Height;
                    infoForm.Top = this.Top + nBorderWidth;
                    infoForm.Refresh();
                }


                // Repaints synchronously on each move instead of waiting for the next queued
                // paint.
                this.redraw();
            }
        }

        /// <summary>
        /// While pressed, the pin shows the image that MouseUp will show once TopMost has flipped,
        /// and infoForm's pin gets the same image. infoForm must be non-null here.
        /// </summary>
        private void picFix_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (this.TopMost == true)
                {
                    picFix.Image = imlFiguras.Images[2];
                    infoForm.setPicFixImage(imlFiguras.Images[2]);
                }
                else
                {
                    picFix.Image = imlFiguras.Images[3];
                    infoForm.setPicFixImage(imlFiguras.Images[3]);
                }
            }
        }

        /// <summary>
        /// WinForms raises MouseClick before MouseUp, so picFix_MouseClick has already toggled
        /// TopMost when this runs. The image left in place therefore matches the new state: image 3
        /// when on top and image 2 otherwise.
        /// </summary>
        private void picFix_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (this.TopMost == true)
                {
                    picFix.Image = imlFiguras.Images[3];
                    infoForm.setPicFixImage(imlFiguras.Images[3]);
                }
                else
                {
                    picFix.Image = imlFiguras.Images[2];
                    infoForm.setPicFixImage(imlFiguras.Images[2]);
                }
            }
        }

        /// <summary>
        /// picMin shows image 1 while pressed and image 0 after release; the minimising itself
        /// happens in picMin_MouseClick.
        /// </summary>
        private void picMin_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                picMin.Image = imlFiguras.Images[1];
            }
        }

        private void picMin_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                picMin.Image = imlFiguras.Images[0];
            }
        }

        private void picFix_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                ManageTopMost();
            }
        }

        /// <summary>
        /// Flips TopMost on this form and copies the new value to infoForm and the five singleton
        /// companion windows, so they are raised or lowered together. infoForm must exist when this
        /// is called.
        /// </summary>
        public void ManageTopMost()
        {
            this.TopMost = !this.TopMost;
            infoForm.TopMost = this.TopMost;

            AnalogInputsWindow.getInstance().TopMost = this.TopMost;
            DiscreteInputsWindow.getInstance().TopMost = this.TopMost;
            TracingWindow.getInstance().TopMost = this.TopMost;
            TracingConfigurationWindow.getInstance().TopMost = this.TopMost;
            IDD_TIME_WINDOW.getInstance().TopMost = this.TopMost;

        }

        /// <summary>
        /// Starts a drag on a left press and records where the cursor sits relative to the form's
        /// top-left corner; IDD_STATUS_DIALOG_MouseMove keeps that offset constant.
        /// Control.MousePosition is in screen coordinates, the same space as Left and Top of a
        /// top-level form.
        /// </summary>
        private void IDD_STATUS_DIALOG_MouseDown(object sender, MouseEventArgs e)
        {
            Point mousePosition;

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                MDrag = true;

                mousePosition = System.Windows.Forms.Control.MousePosition;

                MouseX = mousePosition.X - Left;
                mousePosition = System.Windows.Forms.Control.MousePosition;
                MouseY = mousePosition.Y - Top;
            }

        }
        /// <summary>
        /// Releasing the left button clears MDrag, so MouseMove stops moving the form even if a
        /// later move reports the left button held.
        /// </summary>
        private void IDD_STATUS_DIALOG_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                MDrag = false; ;
            }
        }

        /// <summary>
        /// Places the form at screen position 450, 500, centres the logo, sizes infoForm to match
        /// and decides whether infoForm shows its minimise button.
        /// </summary>
        private void IDD_STATUS_DIALOG_Load(object sender, EventArgs e)
        {

            this.Left = 450;
            this.Top = 500;

            // Compute the right def for the "text logo"
            int nTrueWidth = picTop.Width - 6;
            // The logo is centred in panel1 as though it were 6 pixels narrower than it is. With
            // panel1 300 wide and picTop 106 wide, nTrueWidth is 100 and picTop lands at x 100, y
            // 1.
            Point nPosition = new Point((panel1.Width - nTrueWidth)/2, 1);
            picTop.Location = nPosition;

            // infoForm is given panel1's width plus 6 and the rotating label's current text.
            infoForm.update(panel1.Width + 6, this.rotatingLabel1.NewText);

            // Are we going to have a M2x1 button?
            if ((numberOfModules == 0) || (HwConfigurationXml.ExpanderIdx == 0)){
                // The minimise button on infoForm is shown when there are no modules or
                // ExpanderIdx is 0, and hidden otherwise.
                infoForm.setPicMinVisibility(true);
            }
            else{
                infoForm.setPicMinVisibility(false);
            }
        }

        /// <summary>
        /// Delays acting on a single click. It records which label was hit and starts clickTimer
        /// with the system double-click time. clickTimer_Tick then toggles the bit only if
        /// iLabel_MouseDoubleClick has not stopped the timer first.
        /// </summary>
        private void iLabel_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                string senderName;
                senderName = ((System.Windows.Forms.Label)sender).Name;

                if (senderName.Contains("iLabel"))
                {
                    // The index is the number after the prefix in the control name: iLabel7 gives
                    // CPU input 7, and c2Label3 gives 3 with cartridgeIndex 1. A suffix that is
                    // not an integer makes Convert.ToInt32 throw FormatException.
                    clickedLabelIndex = Convert.ToInt32(senderName.Replace("iLabel", ""));
                    clickedLabelType = 0;
                }
                else if (senderName.Contains("c1Label"))
                {
                    clickedLabelIndex = Convert.ToInt32(senderName.Replace("c1Label", ""));
                    clickedLabelType = 1;

                    // cartridgeIndex is a field shared with clickTimer_Tick and the double-click
                    // handler, so the tick acts on the cartridge of the most recent click.
                    cartridgeIndex = 0;

                }
                else if (senderName.Contains("c2Label"))
                {
                    clickedLabelIndex = Convert.ToInt32(senderName.Replace("c2Label", ""));
                    clickedLabelType = 1;

                    cartridgeIndex = 1;
                }

                // DoubleClickTime and Interval are both in milliseconds, so the tick comes when
                // the window for a second click has passed.
                clickTimer.Interval = System.Windows.Forms.SystemInformation.DoubleClickTime;

                clickTimer.Start();
            }
        }

        /// <summary>
        /// Handles one delayed click; stopping the timer first makes it fire only once. It reads
        /// the selected bit and writes its inverse back. The label turns green (79, 166, 0) when
        /// the bit is now set and black when it is clear.
        /// </summary>
        private void clickTimer_Tick(object sender, EventArgs e)
        {
            clickTimer.Stop();
            switch (clickedLabelType)
            {
                case 0:
                    if (discInput.readCpuBit(clickedLabelIndex) == false)
                    {
                        discInput.writeCpuBit(clickedLabelIndex, true);
                        System.Drawing.Color col0 = System.Drawing.Color.FromArgb(79, 166, 0);

                        activeDigitalInputs[clickedLabelIndex].ForeColor = col0;
                    }

                    else
                    {
                        discInput.writeCpuBit(clickedLabelIndex, false);
                        System.Drawing.Color col1 = System.Drawing.Color.Black;
                        activeDigitalInputs[clickedLabelIndex].ForeColor = col1;
                    }
                    break;

                case 1:
                    // Cartridge bits are addressed by cartridgeIndex and the label index. Index 0
                    // recolours activeCartridgeDigitalInputs, and any other value recolours
                    // activeCartridge2DigitalInputs.
                    if (discInput.readCartridgeBit(cartridgeIndex, clickedLabelIndex) == false)
                    {
                        discInput.writeCartridgeBit(cartridgeIndex, clickedLabelIndex, true);
                        if (cartridgeIndex == 0)
                        {
                            System.Drawing.Color col0 = System.Drawing.Color.FromArgb(79, 166, 0);
                            activeCartridgeDigitalInputs[clickedLabelIndex].ForeColor = col0;
                        }
                        else
                        {
                            System.Drawing.Color col0 = System.Drawing.Color.FromArgb(79, 166, 0);
                            activeCartridge2DigitalInputs[clickedLabelIndex].ForeColor = col0;
                        }

                    }

                    else
                    {
                        discInput.writeCartridgeBit(cartridgeIndex, clickedLabelIndex, false);
                        if (cartridgeIndex == 0)
                        {
                            System.Drawing.Color col1 = System.Drawing.Color.Black;
                            activeCartridgeDigitalInputs[clickedLabelIndex].ForeColor = col1;
                        }
                        else
                        {
                            System.Drawing.Color col1 = System.Drawing.Color.Black;
                            activeCartridge2DigitalInputs[clickedLabelIndex].ForeColor = col1;
                        }

                    }
                    break;
            }
        }

        /// <summary>
        /// Invalidate marks the whole client area for repainting, and Update paints it at once
        /// instead of waiting for the message queue. MouseMove calls this on every step of a drag.
        /// </summary>
        public void redraw()
        {
            this.Invalidate();
            this.Update();
        }

        #endregion

        // To handle the WindowState change events...
        protected override void OnResize(EventArgs e)
        {
            // Copies this form's WindowState onto each companion window that is currently shown,
            // but only while the simulator is running, so minimising or restoring the status
            // dialog carries them along. Hidden windows are left alone. base.OnResize runs last,
            // so Resize handlers see the companions already updated.
            if (Module1.simulatorState == SIM_STATES.stRUN)
            {
                // Input/Output Status Win...
                if (infoForm.IsFormShown)
                {
                    infoForm.WindowState = this.WindowState;
                }
                // Analog Inputs Win....
                if (AnalogInputsWindow.getInstance().IsFormShown)
                {
                    AnalogInputsWindow.getInstance().WindowState = this.WindowState;
                }
                // Numerical Inputs Win..
                if (DiscreteInputsWindow.getInstance().IsFormShown)
                {
                    DiscreteInputsWindow.getInstance().WindowState = this.WindowState;
                }
                // Tracing Win...
                if (TracingWindow.getInstance().IsFormShown)
                {
                    TracingWindow.getInstance().WindowState = this.WindowState;
                }
                // Tracing Configuration Win
                if (TracingConfigurationWindow.getInstance().IsFormShown)
                {
                    TracingConfigurationWindow.getInstance().WindowState = this.WindowState;
                }
                // Time Win...
                if (IDD_TIME_WINDOW.getInstance().F_FormShow)
                {
                    // The time window reports whether it is shown through F_FormShow rather than
                    // IsFormShown.
                    IDD_TIME_WINDOW.getInstance().WindowState = this.WindowState;
                }
            }
            base.OnResize(e);
        }


        /// <summary>
        /// Minimising goes through WindowState, so OnResize also minimises the shown companion
        /// windows while the simulator is running.
        /// </summary>
        public void minimizeForm()
        {
            this.WindowState = FormWindowState.Minimized;
            // To the tray: notifyIcon1_MouseDoubleClick brings the window back.
            notifyIcon1.Visible = true;
        }

        /// <summary>
        /// Refreshes one CPU analog input label. The labels sit two places further on in
        /// activeAnalogInputs, so port 0 writes activeAnalogInputs[2]. Ports at or beyond
        /// activeAnalogInputsLength are ignored, and the value is converted to UInt16 before
        /// display.
        /// </summary>
        public void updateStatusDialogAnalogInput(int port)
        {
            if (port < activeAnalogInputsLength)
            {
                UInt16 val = (UInt16)analogInput.readCpuPort(port);
                activeAnalogInputs[port + 2].Text = Convert.ToString(val);
            }
        }

        /// <summary>
        /// Shows one cartridge analog input value; cartridgeOffset 0 means cartridge 1, 1 means
        /// cartridge 2, and any other offset does nothing. Nothing changes unless the cartridge has
        /// a configuration whose direction is input or input/output. Port 0 goes to label 2 and any
        /// other port to label 3, and a disabled port shows a dash.
        /// </summary>
        public void updateStatusDialogCartridgeInput(int cartridgeOffset, int port)
        {
            int readVal;

            if (cartridgeOffset == 0)
            {
                CartridgeConf cartConfTemp = cartridge1Conf;

                if ((cartConfTemp != null) && ((cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_INPUT) ||
                                       (cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_INPUT_OUTPUT)))
                {
                    if (analogInput.getCartridgePortEnabledStatus(0, port))
                    {
                        readVal = analogInput.readCartridgePort(0, port);
                        if (port == 0)
                        {
                            c1Label2.Text = Convert.ToString(readVal);
                        }
                        else
                        {
                            c1Label3.Text = Convert.ToString(readVal);
                        }
                    }

                    else
                    {
                        if (port == 0)
                        {
                            c1Label2.Text = "-";
                        }
                        else
                        {
                            c1Label3.Text = "-";
                        }
                    }
                }

            }
            else if (cartridgeOffset == 1)
            {
                CartridgeConf cartConfTemp = cartridge2Conf;

                if (cartConfTemp != null)
                {
                    if ((cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_INPUT) ||
                        (cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_INPUT_OUTPUT))
                    {
                        if (analogInput.getCartridgePortEnabledStatus(1, port))
                        {
                            readVal = analogInput.readCartridgePort(1, port);
                            if (port == 0)
                            {
                                c2Label2.Text = Convert.ToString(readVal);
                            }
                            else
                            {
                                c2Label3.Text = Convert.ToString(readVal);
                            }
                        }
                        else
                        {
                            if (port == 0)
                            {
                                c2Label2.Text = "-";
                            }
                            else
                            {
                                c2Label3.Text = "-";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes a module input update to the panel at moduleOffset, and does nothing when panels
        /// is null or too short.
        /// </summary>
        public void updateModuleAnalogInput(int moduleOffset, int port)
        {
            if ((panels != null) && (moduleOffset < panels.Length))
            {
                panels[moduleOffset].updateInputOnScreen(port);
            }
        }

        /// <summary>
        /// A left click on picMin minimises the form to the tray through minimizeForm.
        /// </summary>
        private void picMin_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                minimizeForm();
            }
        }

        /// <summary>
        /// Stopping clickTimer first cancels the toggle still waiting from iLabel_MouseClick. The
        /// second argument to DiscreteInputsWindow.Show is 0 for CPU inputs, 1 for cartridge 1 and
        /// 2 for cartridge 2, followed by the index parsed from the label name. Any name that
        /// contains neither iLabel nor c1Label is treated as a c2Label.
        /// </summary>
        private void iLabel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                clickTimer.Stop();
                string senderName;
                senderName = ((System.Windows.Forms.Label)sender).Name;

                if (senderName.Contains("iLabel"))
                {
                    int idx = Convert.ToInt32(senderName.Replace("iLabel", ""));

                    DiscreteInputsWindow.getInstance().Show(false, 0, idx);
                }
                else if (senderName.Contains("c1Label"))
                {
                    int idx = Convert.ToInt32(senderName.Replace("c1Label", ""));

                    cartridgeIndex = 0;

                    DiscreteInputsWindow.getInstance().Show(false, 1, idx);
                }
                else
                {
                    int idx = Convert.ToInt32(senderName.Replace("c2Label", ""));

                    cartridgeIndex = 1;

                    DiscreteInputsWindow.getInstance().Show(false, 2, idx);
                }
            }
        }

        /// <summary>
        /// A double click on an output label opens the tracing window.
        /// </summary>
        private void oLabel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {

                TracingWindow.getInstance().Open();
            }
        }

        /// <summary>
        /// Analog labels use the same offset of two as updateStatusDialogAnalogInput: aLabel5 opens
        /// native analog input 3, while aLabel0 and aLabel1 keep their numbers.
        /// </summary>
        private void aLabel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                int index = Convert.ToInt32(((Label)sender).Name.Replace("aLabel", ""));
                if (index > 1)
                {
                    index -= 2;   // Skip the first two analog input labels
                }

                AnalogInputsWindow.getInstance().Show(DEV_TYPE.SIM_NATIVE_ANALOG_INPUT, 0, index);
            }
        }

        /// <summary>
        /// Opens the detail window for a cartridge label. Names containing c1Label refer to
        /// cartridge 1 (offset 0), and all others to cartridge 2 (offset 1).
        /// </summary>
        private void cartLabel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                int index;
                CartridgeConf cartConfTemp;
                
                string senderName;
                senderName = ((System.Windows.Forms.Label)sender).Name;

                int offsetIdx = 0;
                if (senderName.Contains("c1Label"))
                {
                    index = Convert.ToInt32(senderName.Replace("c1Label", ""));
                    cartConfTemp = cartridge1Conf;
                }
                else
                {
                    offsetIdx = 1;
                    index = Convert.ToInt32(senderName.Replace("c2Label", ""));
                    cartConfTemp = cartridge2Conf;
                }

                // After indices above 1 lose two, an input cartridge opens AnalogInputsWindow. An
                // input/output cartridge does the same only for indices 0 to 3, and every other
                // case opens the tracing window; a missing configuration does nothing. For
                // example, c1Label6 gives index 4, so on an input/output cartridge it opens
                // tracing, and c1Label6 is the label where updateCartridgeOutputs shows that
                // cartridge's output.
                if (index > 1)
                {
                    index -= 2;   // Skip the first two analog input labels
                }

                if (cartConfTemp != null)
                {
                    if ((cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_INPUT) ||
                        ((cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_INPUT_OUTPUT) && (index < 4)))
                    {
                        AnalogInputsWindow.getInstance().Show(DEV_TYPE.SIM_CARTRIDGE_ANALOG_INPUT, offsetIdx, index);
                    }
                    else
                    {
                        TracingWindow.getInstance().Open();
                    }
                }
            }
        }

        /// <summary>
        /// Sets each CPU input label's colour from its current bit: green (79, 166, 0) when set,
        /// black when clear. Unlike clickTimer_Tick, it only reads bits.
        /// </summary>
        private void updateInputLeds()
        {
            int temp_digitalInCnt;

            for (temp_digitalInCnt = 0; temp_digitalInCnt < activeDigitalInputsLength; temp_digitalInCnt++)
            {
                if (discInput.readCpuBit(temp_digitalInCnt) == false)
                {
                    System.Drawing.Color col0 = System.Drawing.Color.Black;
                    activeDigitalInputs[temp_digitalInCnt].ForeColor = col0;
                }
                else
                {
                    System.Drawing.Color col1 = System.Drawing.Color.FromArgb(79, 166, 0);

                    activeDigitalInputs[temp_digitalInCnt].ForeColor = col1;
                }
            }
        }

        /// <summary>
        /// Colours the labels the same way as updateInputLeds, but from the CPU output bits in
        /// discOutput.
        /// </summary>
        private void updateOutputLeds()
        {
            int temp_digitalOutCnt;

            for (temp_digitalOutCnt = 0; temp_digitalOutCnt < activeDigitalOutputsLength; temp_digitalOutCnt++)
            {
                if (discOutput.readCpuBit(temp_digitalOutCnt) == false)
                {
                    System.Drawing.Color col0 = System.Drawing.Color.Black;
                    activeDigitalOutputs[temp_digitalOutCnt].ForeColor = col0;
                }
                else
                {
                    System.Drawing.Color col1 = System.Drawing.Color.FromArgb(79, 166, 0);

                    activeDigitalOutputs[temp_digitalOutCnt].ForeColor = col1;
                }
            }
        }

        /// <summary>
        /// Refreshes what each configured cartridge shows for its outputs, and skips a cartridge
        /// that has no configuration. Analog output cartridges show each port's value, and analog
        /// input/output cartridges show port 0 in label 6. Discrete input/output cartridges
        /// recolour their output labels, and other combinations leave the labels alone.
        /// </summary>
        private void updateCartridgeOutputs()
        {
            int temp_portCnt;
            int readVal;
            CartridgeConf cartConfTemp;

            // Cartridge 1
            cartConfTemp = cartridge1Conf;
            if (cartConfTemp != null)
            {
                switch (cartConfTemp.Type)
                {
                    case CARTRIDGE_TYPE.CARTRIDGE_ANALOG:
                        if (cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_OUTPUT)
                        {
                            // Port 0 writes label 2 and every later port writes label 3, so with
                            // more than two ports label 3 shows the last port read.
                            for (temp_portCnt = 0; temp_portCnt < cartridge1Conf.NumberOfPorts; temp_portCnt++)
                            {
                                if (analogOutput.getCartridgePortEnabledStatus(0, temp_portCnt))
                                {
                                    readVal = analogOutput.readCartridgePort(0, temp_portCnt);
                                    if (temp_portCnt == 0)
                                    {
                                        c1Label2.Text = Convert.ToString(readVal);
                                    }
                                    else
                                    {
                                        c1Label3.Text = Convert.ToString(readVal);
                                    }
                                }

                                else
                                {
                                    if (temp_portCnt == 0)
                                    {
                                        c1Label2.Text = "-";
                                    }
                                    else
                                    {
                                        c1Label3.Text = "-";
                                    }
                                }
                            }
                        }
                        else if (cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_INPUT_OUTPUT)
                        {

                            // Only port 0 of the output side is shown, in label 6; the input side
                            // of such a cartridge is shown by updateStatusDialogCartridgeInput.
                            if (analogOutput.getCartridgePortEnabledStatus(0, 0))
                            {
                                readVal = analogOutput.readCartridgePort(0, 0);
                                c1Label6.Text = Convert.ToString(readVal);
                            }

                            else
                            {
                                c1Label6.Text = "-";
                            }
                        }
                        break;

                    case CARTRIDGE_TYPE.CARTRIDGE_DISCRETE:
                        if (cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_INPUT_OUTPUT)
                        {
                            // The loop bound comes from activeCartridgeDigitalOutputsLength rather
                            // than from the configuration's port count.
                            for (temp_portCnt = 0; temp_portCnt < activeCartridgeDigitalOutputsLength; temp_portCnt++)
                            {
                                if (discOutput.readCartridgeBit(0,temp_portCnt) == false)
                                {
                                    System.Drawing.Color col0 = System.Drawing.Color.Black;
                                    activeCartridgeDigitalOutputs[temp_portCnt].ForeColor = col0;
                                }
                                else
                                {
                                    System.Drawing.Color col1 = System.Drawing.Color.FromArgb(79, 166, 0);

                                    activeCartridgeDigitalOutputs[temp_portCnt].ForeColor = col1;
                                }
                            }
                        }
                        break;

                    default:
                        break;
                }
            }

            // Cartridge 2
            cartConfTemp = cartridge2Conf;
            // Cartridge 2 repeats the same cases with cartridge index 1 and the c2 labels and
            // arrays.
            if (cartConfTemp != null)
            {
                switch (cartConfTemp.Type)
                {
                    case CARTRIDGE_TYPE.CARTRIDGE_ANALOG:
                        if (cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_OUTPUT)
                        {
                            for (temp_portCnt = 0; temp_portCnt < cartridge2Conf.NumberOfPorts; temp_portCnt++)
                            {
                                if (analogOutput.getCartridgePortEnabledStatus(1, temp_portCnt))
                                {
                                    readVal = analogOutput.readCartridgePort(1, temp_portCnt);
                                    if (temp_portCnt == 0)
                                    {
                                        c2Label2.Text = Convert.ToString(readVal);
                                    }
                                    else
                                    {
                                        c2Label3.Text = Convert.ToString(readVal);
                                    }
                                }

                                else
                                {
                                    if (temp_portCnt == 0)
                                    {
                                        c2Label2.Text = "-";
                                    }
                                    else
                                    {
                                        c2Label3.Text = "-";
                                    }
                                }
                            }
                        }
                        else if (cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_INPUT_OUTPUT)
                        {

                            if (analogOutput.getCartridgePortEnabledStatus(1, 0))
                            {
                                readVal = analogOutput.readCartridgePort(1, 0);
                                c2Label6.Text = Convert.ToString(readVal);
                            }

                            else
                            {
                                c2Label6.Text = "-";
                            }

                        }
                        break;

                    case CARTRIDGE_TYPE.CARTRIDGE_DISCRETE:
                        if (cartConfTemp.PortDirection == CARTRIDGE_PORT_DIRECTION.CARTRIDGE_DIRECTION_INPUT_OUTPUT)
                        {
                            for (temp_portCnt = 0; temp_portCnt < activeCartridge2DigitalOutputsLength; temp_portCnt++)
                            {
                                if (discOutput.readCartridgeBit(1,temp_portCnt) == false)
                                {
                                    System.Drawing.Color col0 = System.Drawing.Color.Black;
                                    activeCartridge2DigitalOutputs[temp_portCnt].ForeColor = col0;
                                }
                                else
                                {
                                    System.Drawing.Color col1 = System.Drawing.Color.FromArgb(79, 166, 0);

                                    activeCartridge2DigitalOutputs[temp_portCnt].ForeColor = col1;
                                }
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Refreshes every CPU analog input label in one pass, with the same offset of two as
        /// updateStatusDialogAnalogInput, so port n appears in activeAnalogInputs[n + 2].
        /// </summary>
        private void updateAnalogInputFields()
        {
            int temp_portCnt;

            for (temp_portCnt = 0; temp_portCnt < activeAnalogInputsLength; temp_portCnt++)
            {
                UInt16 val = (UInt16)analogInput.readCpuPort(temp_portCnt);
                activeAnalogInputs[temp_portCnt + 2].Text = Convert.ToString(val);
            }
        }

       
    }
}
