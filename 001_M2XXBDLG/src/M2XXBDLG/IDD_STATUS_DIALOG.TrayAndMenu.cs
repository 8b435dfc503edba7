/*
 * Handles the status dialog's live cartridge inputs, its restore from the tray icon, and its
 * context menu. updateCartridgeInputs reads cartridge slots 0 and 1 and shows analog values as
 * numbers and digital bits as label colours. Double-clicking the tray icon brings back the dialog
 * and those companion windows whose shown flags are set, including the time window whose flag the
 * menu items set. The context menu stays open after a right click on an item and closes after a
 * left click. It does this through a flag that is set on click and read when the menu tries to
 * close.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.ExceptionServices;
using M2XXBDLG;

namespace M2XXBDLG {
	/// <summary>
	/// Summary description for IDD_STATUS_DIALOG.
	/// </summary>
    public partial class IDD_STATUS_DIALOG : System.Windows.Forms.Form {
        #region Custom Code
        //Show IDD_TIME_WINDOW
        private static IDD_TIME_WINDOW ffrm_time = null;    //Form static reference

        private static IDD_STATUS_DIALOG instance = null; //Form static reference
        //Updating of configured inputs management
        delegate void UpdateConfiguredInputsOnScreenDelegate();

        /// <summary>
        /// Refreshes the input labels of both cartridge slots; the two blocks are the same except
        /// for the slot index, 0 or 1, and the labels they write.
        /// </summary>
        void updateCartridgeInputs()
        {
            CartridgeConf conf = cartridge1Conf; //to remove nullity warning
            if(conf != null)
            {
                switch( conf.Type )
                {   
                    case CARTRIDGE_TYPE.M2500_R_IN: 
                    {
                        // Analog readings are shown only when the port direction includes input.
                        if( ( conf.PortDirection == CARTRIDGE_PORT_DIRECTION.ANALOG_IN ) ||
                            ( conf.PortDirection == CARTRIDGE_PORT_DIRECTION.IN_OUT ) ) 
                        {
                            for( int i = 0; i < conf.NumberOfPorts; i++ )
                            {
                                if( analogInput.getCartridgePortEnabledStatus( 0, i ) )
                                {
                                    int analogRead = analogInput.readCartridgePort( 0, i );
                                    // Port 0's reading goes to c1Label2 and every later port's
                                    // reading to c1Label3; a disabled port shows "-" instead of a
                                    // number.
                                    if( i == 0 )
                                        c1Label2.Text = System.Convert.ToString(analogRead);
                                    else
                                        c1Label3.Text = System.Convert.ToString(analogRead);
                                }
                                else
                                {
                                    if( i == 0 )
                                        c1Label2.Text = "-";
                                    else
                                        c1Label3.Text = "-";
                                }
                            }
                        }
                        break;
                    }
                    case CARTRIDGE_TYPE.M2500_DIO:
                    {
                        if( conf.PortDirection == CARTRIDGE_PORT_DIRECTION.IN_OUT )
                        {
                            // Each active digital input label turns black for a clear bit and
                            // green for a set bit; the bit index matches the label's index in
                            // activeCartridgeDigitalInputs.
                            for( int i = 0; i < activeCartridgeDigitalInputsLength; i++ )
                            {
                                if( discInput.readCartridgeBit(0, i) == false )
                                    activeCartridgeDigitalInputs[i].ForeColor = System.Drawing.Color.Black;
                                else
                                    activeCartridgeDigitalInputs[i].ForeColor = System.Drawing.Color.FromArgb(79, 166, 0);    //opaque green
                            }
                        }
                        break;
                    }
                    // Other cartridge types leave the labels unchanged.
                    default:
                        break;
                }
            }
            
            // Same steps for the second slot, index 1, writing the c2 labels and
            // activeCartridge2DigitalInputs.
            conf = cartridge2Conf; //to remove nullity warning
            if(conf != null)
            {
                switch( conf.Type )
                {
                    case CARTRIDGE_TYPE.M2500_R_IN:
                    {
                        if( ( conf.PortDirection == CARTRIDGE_PORT_DIRECTION.ANALOG_IN ) ||
                            ( conf.PortDirection == CARTRIDGE_PORT_DIRECTION.IN_OUT ) ) 
                        {
                            for( int i = 0; i < conf.NumberOfPorts; i++ )
                            {
                                if( analogInput.getCartridgePortEnabledStatus( 1, i ) )
                                {
                                    int analogRead = analogInput.readCartridgePort( 1, i );
                                    if( i == 0 )
                                        c2Label2.Text = System.Convert.ToString(analogRead);
                                    else
                                        c2Label3.Text = System.Convert.ToString(analogRead);
                                }
                                else
                                {
                                    if( i == 0 )
                                        c2Label2.Text = "-";
                                    else
                                        c2Label3.Text = "-";
                                }
                            }   //for         
                        }   //if
                        break;
                    }
                    case CARTRIDGE_TYPE.M2500_DIO:
                    {
                        if( conf.PortDirection == CARTRIDGE_PORT_DIRECTION.IN_OUT )
                        {
                            for( int i = 0; i < activeCartridge2DigitalInputsLength; i++ )
                            {
                                if( discInput.readCartridgeBit(1, i ) == false )
                                    activeCartridge2DigitalInputs[i].ForeColor = System.Drawing.Color.Black;
                                else
                                    activeCartridge2DigitalInputs[i].ForeColor = System.Drawing.Color.FromArgb(79, 166, 0); //opaque green

                            }
                        }
                        break;
                    }
                    default:
                        break;
                }
            }
        }  

        private void notifyIcon1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only a left double click acts. The window restore runs only when the dialog is
            // minimized, while the time window check and Activate run in both cases.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (WindowState == FormWindowState.Minimized)
                {
                    this.Hide();
                    WindowState = FormWindowState.Normal;
                    this.ShowInTaskbar = true;
                    this.notifyIcon1.Visible = false;

                    // The width is reset to formWidth only when modules are configured.
                    if (numberOfModules > 0)
                    {
                        this.SetBounds(this.Location.X, this.Location.Y, formWidth, this.Height);
                    }
                    // base.Show calls Form.Show directly, so any Show declared on this class is
                    // skipped.
                    base.Show();
                    if (infoForm.IsFormShown)
                    {
                        infoForm.restoreForm();
                    }
                    //Restoring of the expansion forms
                    if(AnalogInputsWindow.getInstance().IsFormShown)
                    {
                        AnalogInputsWindow.getInstance().Show();
                        AnalogInputsWindow.getInstance().WindowState  = FormWindowState.Normal;
                    }
                    if(DiscreteInputsWindow.getInstance().IsFormShown)
                    {
                        DiscreteInputsWindow.getInstance().Show();
                        DiscreteInputsWindow.getInstance().WindowState  = FormWindowState.Normal;
                    }
                    if(TracingWindow.getInstance().IsFormShown)
                    {
                        TracingWindow.getInstance().Open();
                        TracingWindow.getInstance().WindowState  = FormWindowState.Normal;
                    }
                }
                //Restoring of the time window
                F_FrmTimeShow = IDD_TIME_WINDOW.getInstance().F_FormShow;
                if(F_FrmTimeShow == true) {
                    IDD_TIME_WINDOW timeWindow = IDD_TIME_WINDOW.getInstance();
                    timeWindow.Show();
                    timeWindow.WindowState  = FormWindowState.Normal;
                }
                this.Activate();
            }
        }

        private void IDD_STATUS_DIALOG_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if( e.Button == MouseButtons.Right )
            {
                contextMenuStrip1.Show( this, e.Location );
            }
        }

        private void toolStripMenuItem1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                IDD_TIME_WINDOW.getInstance().Show();
                IDD_TIME_WINDOW.getInstance().F_FormShow = true;
            }
        }

        private void toolStripMenuItem2_MouseUp(object sender, MouseEventArgs e)
        {
            if( e.Button == System.Windows.Forms.MouseButtons.Left )
            {
                TracingWindow.getInstance().Open();
            }
        }

        private void picTop_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
		    if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {	
	            picTop.Visible   = false;
	            picFix.Visible   = false;
                // With no modules, the minimize button is hidden along with the top and fix
                // buttons.
                if( numberOfModules == 0 )
	                picMin.Visible   = false;

                infoForm.Open();
		    }
        }

        /// <summary>
        /// Clicking an item normally closes the menu. Here that close is cancelled unless the last
        /// click on the menu used the left button, so right-clicking an item leaves the menu open.
        /// </summary>
        private void contextMenuStrip1_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if( e.CloseReason == ToolStripDropDownCloseReason.ItemClicked &&
                !closeContextMenu )
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sets the flag that contextMenuStrip1_Closing reads: true for a left click and false for
        /// any other button.
        /// </summary>
        private void contextMenuStrip1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                closeContextMenu = true;
            }
            else
            {
                closeContextMenu = false;
            }
        }
        #endregion
        
        private void picTop_Click(object sender, EventArgs e)
        {

        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        { 
            // The components container is released only on an explicit Dispose, and base.Dispose
            // still runs through finally if that release throws.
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
}
