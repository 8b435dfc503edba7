/*
 * Builds the simulator's status dialog from the hardware configuration and keeps it refreshed at
 * run time. populateStatusDialog loads the CPU's catalog XML and registers the port counts of the
 * CPU and of each cartridge slot with the shared DiscreteInput, DiscreteOutput, AnalogInput and
 * AnalogOutput objects. It also shows, hides, sizes and places the labels, panels and pictures to
 * match. addExpansionModules then creates one ExpansionPanel per configured module, lays the
 * panels out in one or two rows, and records the FormShapeRec and FormModel values together with
 * the final form size. updateStatusDialogOutputs, which has an event-handler signature, redraws
 * output LEDs, cartridge outputs and every panel, and updateStatusDialogInputs does the same for
 * inputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Resources;

namespace M2XXBDLG
{
    public partial class IDD_STATUS_DIALOG : Form
    {
        /// <summary>
        /// Creates the one dialog lazily on the first call; later calls return that same object for
        /// as long as instance stays non-null.
        /// </summary>
        public static IDD_STATUS_DIALOG getInstance()
        {
            if (instance == null)
            {
                instance = new IDD_STATUS_DIALOG();
            }

            return instance;
        }

        /*
         * This method takes all xml information from the current hardware
         * and converts it into a proper status dialog for a simulator.
         */
        private void populateStatusDialog()
        {
            // The full hardware name goes to the rotating label and the window title, while only
            // the part before the first "/" names the catalog file.
            String cpuName = HwConfigurationXml.HwName;
            rotatingLabel1.NewText = cpuName;
            Text = cpuName;

            // IndexOf finds the first "/", so for a name such as "NAME / A / B" everything from
            // the first slash on is cut and the Trim drops the trailing space, giving
            // CatalogDirectory + "NAME.xml"; a name without a slash is only trimmed.
            int lastForwardSlash = cpuName.IndexOf("/", StringComparison.Ordinal);
            if (lastForwardSlash != -1)
            {
                cpuName = cpuName.Remove(lastForwardSlash);
            }
            cpuName = cpuName.Trim();
            // The directory is joined by plain concatenation, so CatalogDirectory has to end with
            // a path separator for the file to be found.
            String filename = HwConfigurationXml.CatalogDirectory  + cpuName+ ".xml";

            CpuConfiguration activeCpu = new CpuConfiguration(filename);

            // These counts drive both the label visibility below and the port counts registered
            // with the shared I/O objects.
            activeDigitalInputsLength = activeCpu.DigitalInputsCount;
            activeDigitalOutputsLength = activeCpu.DigitalOutputsCount;
            activeAnalogInputsLength = activeCpu.AnalogInputsCount;

            // Each I/O object is registered with the CPU's count here, before the cartridge slots
            // append their own entries further down.
            discInput = DiscreteInput.getInstance();
            discInput.addCpu(activeDigitalInputsLength);
            analogInput = AnalogInput.getInstance();
            analogInput.addCpu(activeAnalogInputsLength);
            discOutput = DiscreteOutput.getInstance();
            discOutput.addCpu(activeDigitalOutputsLength);
            // AnalogOutput gets no CPU count; it only receives cartridge entries further down.
            analogOutput = AnalogOutput.getInstance();

            // The 36 input labels are gathered into an array so they can be shown or hidden by
            // index, with label i standing for digital input i.
            activeDigitalInputs = new Label[36];
            activeDigitalInputs[0] = iLabel0;
            activeDigitalInputs[1] = iLabel1;
            activeDigitalInputs[2] = iLabel2;
            activeDigitalInputs[3] = iLabel3;
            activeDigitalInputs[4] = iLabel4;
            activeDigitalInputs[5] = iLabel5;
            activeDigitalInputs[6] = iLabel6;
            activeDigitalInputs[7] = iLabel7;
            activeDigitalInputs[8] = iLabel8;
            activeDigitalInputs[9] = iLabel9;
            activeDigitalInputs[10] = iLabel10;
            activeDigitalInputs[11] = iLabel11;
            activeDigitalInputs[12] = iLabel12;
            activeDigitalInputs[13] = iLabel13;
            activeDigitalInputs[14] = iLabel14;
            activeDigitalInputs[15] = iLabel15;
            activeDigitalInputs[16] = iLabel16;
            activeDigitalInputs[17] = iLabel17;
            activeDigitalInputs[18] = iLabel18;
            activeDigitalInputs[19] = iLabel19;
            activeDigitalInputs[20] = iLabel20;
            activeDigitalInputs[21] = iLabel21;
            activeDigitalInputs[22] = iLabel22;
            activeDigitalInputs[23] = iLabel23;
            activeDigitalInputs[24] = iLabel24;
            activeDigitalInputs[25] = iLabel25;
            activeDigitalInputs[26] = iLabel26;
            activeDigitalInputs[27] = iLabel27;
            activeDigitalInputs[28] = iLabel28;
            activeDigitalInputs[29] = iLabel29;
            activeDigitalInputs[30] = iLabel30;
            activeDigitalInputs[31] = iLabel31;
            activeDigitalInputs[32] = iLabel32;
            activeDigitalInputs[33] = iLabel33;
            activeDigitalInputs[34] = iLabel34;
            activeDigitalInputs[35] = iLabel35;

            // The first DigitalInputsCount labels are shown and the rest up to 36 are hidden; for
            // a count of 20, labels 0–19 show and 20–35 hide.
            for (int i = 0; i < activeDigitalInputsLength; i++)
            {
                activeDigitalInputs[i].Visible = true;
            }
            for (int i = activeDigitalInputsLength; i < 36; i++)
            {
                activeDigitalInputs[i].Visible = false;
            }

            resourcePicFiles = new ResourceManager("M2XXBDLG.global_resources", this.GetType().Assembly);
            // More than 24 and at most 40 digital inputs select the 95-pixel input frame, and any
            // other count, including zero, uses the 57-pixel frame. The 38-pixel difference
            // carries through: client width 357 versus 319, panel1 352 versus 314, and panels 3, 4
            // and 5 each 38 pixels further right (146 versus 108, and so on).
            int discInputLength = activeDigitalInputsLength;
            if ((discInputLength > 24) && (discInputLength <= 40))
            {
                Bitmap bmp = (Bitmap)resourcePicFiles.GetObject("frm_fullbox_0in95x110");
                pictureBox1.Size = new Size(95, 110);
                ClientSize = new Size(357, 143);
                panel1.Size = new Size(352, 119);
                panel2.Size = new Size(95, 112);
                panel3.Location = new Point(146, 4);
                panel4.Location = new Point(204, 4);
                panel5.Location = new Point(262, 4);
                // The input group caption moves with the frame width, to x 40 on the wide frame
                // and 22 on the narrow one.
                inGroupLabel.Location = new Point(40, 0);
                pictureBox1.Image = bmp;
            }
            else
            {
                Bitmap bmp = (Bitmap)resourcePicFiles.GetObject("frm_fullbox_0in57x110");
                pictureBox1.Size = new Size(57, 110);
                ClientSize = new Size(319, 143);
                panel1.Size = new Size(314, 119);
                panel2.Size = new Size(57, 112);
                panel3.Location = new Point(108, 4);
                panel4.Location = new Point(166, 4);
                panel5.Location = new Point(224, 4);
                inGroupLabel.Location = new Point(22, 0);
                pictureBox1.Image = bmp;
            }

            // Same index-based show and hide scheme as the inputs, with 24 output labels.
            activeDigitalOutputs = new Label[24];
            activeDigitalOutputs[0] = oLabel0;
            activeDigitalOutputs[1] = oLabel1;
            activeDigitalOutputs[2] = oLabel2;
            activeDigitalOutputs[3] = oLabel3;
            activeDigitalOutputs[4] = oLabel4;
            activeDigitalOutputs[5] = oLabel5;
            activeDigitalOutputs[6] = oLabel6;
            activeDigitalOutputs[7] = oLabel7;
            activeDigitalOutputs[8] = oLabel8;
            activeDigitalOutputs[9] = oLabel9;
            activeDigitalOutputs[10] = oLabel10;
            activeDigitalOutputs[11] = oLabel11;
            activeDigitalOutputs[12] = oLabel12;
            activeDigitalOutputs[13] = oLabel13;
            activeDigitalOutputs[14] = oLabel14;
            activeDigitalOutputs[15] = oLabel15;
            activeDigitalOutputs[16] = oLabel16;
            activeDigitalOutputs[17] = oLabel17;
            activeDigitalOutputs[18] = oLabel18;
            activeDigitalOutputs[19] = oLabel19;
            activeDigitalOutputs[20] = oLabel20;
            activeDigitalOutputs[21] = oLabel21;
            activeDigitalOutputs[22] = oLabel22;
            activeDigitalOutputs[23] = oLabel23;

            for (int i = 0; i < activeDigitalOutputsLength; i++)
            {
                activeDigitalOutputs[i].Visible = true;
            }
            for (int i = activeDigitalOutputsLength; i < 24; i++)
            {
                activeDigitalOutputs[i].Visible = false;
            }

            // The four analog labels work in pairs, label i and label i + 2 both belonging to
            // analog input i, so at most two analog inputs can be shown.
            activeAnalogInputs = new Label[4];
            activeAnalogInputs[0] = aLabel0;
            activeAnalogInputs[1] = aLabel1;
            activeAnalogInputs[2] = aLabel2;
            activeAnalogInputs[3] = aLabel3;

            // With one analog input, labels 0 and 2 show and the second loop hides 1 and 3; with
            // zero, it hides all four; with two, the second loop does nothing.
            for (int i = 0; i < activeAnalogInputsLength; i++)
            {
                activeAnalogInputs[i].Visible = true;
                activeAnalogInputs[i + 2].Visible = true;
            }
            for (int i = activeAnalogInputsLength; i < 2; i++)
            {
                activeAnalogInputs[i].Visible = false;
                activeAnalogInputs[i + 2].Visible = false;
            }

            // The cartridge slot count picks the picture for the cartridge area; a single slot
            // also hides the second cartridge caption.
            resourcePicFiles = new ResourceManager("M2XXBDLG.global_resources", this.GetType().Assembly);
            Int32 cartSlotsLength = activeCpu.CartridgeSlotsCount;
            if (cartSlotsLength == 1)
            {
                Bitmap bmp = (Bitmap)resourcePicFiles.GetObject("frm_fullbox_0in87x110");
                pictureBox4.Image = bmp;
                cart2GroupLabel.Visible = false;
            }
            else if (cartSlotsLength == 2)
            {
                Bitmap bmp = (Bitmap)resourcePicFiles.GetObject("frm_fullbox_2in87x110");
                pictureBox4.Image = bmp;
            }
            else
            {
                // Any slot count other than 1 or 2, including zero, removes the cartridge area:
                // the form and panel1 each shrink by 87 pixels and panel5 is hidden.
                Width = Width - 87;
                panel1.Width = panel1.Width - 87;
                panel5.Visible = false;
            }

            // The IN and OUT headers of both slots start hidden and are turned back on only by the
            // cartridge types that use them.
            c1LabelIN.Visible = false;
            c1LabelOUT.Visible = false;

            c2LabelIN.Visible = false;
            c2LabelOUT.Visible = false;

            // Port entries are appended only when at least one cartridge is present. Slot 1 is
            // handled before slot 2, and an empty slot still appends a zero to all four I/O
            // objects, so slot 2's entries always follow one entry from slot 1.
            if ((HwConfigurationXml.HasCartridge1 == true) || (HwConfigurationXml.HasCartridge2 == true))
            {
                if (HwConfigurationXml.HasCartridge1 == true)
                {
                    // CartridgeConf is built from the configured name and supplies the Name, Type,
                    // PortDirection and NumberOfPorts used below.
                    cartridge1Conf = new CartridgeConf(HwConfigurationXml.getCartridge1Name());

                    cart1GroupLabel.Text = cartridge1Conf.Name;
                    // Centres the caption in panel5; for a panel 87 wide and a caption 47 wide,
                    // Left is (87 - 47) / 2 = 20.
                    cart1GroupLabel.Left = (panel5.Width - cart1GroupLabel.Width) / 2;

                    // An RTD cartridge uses analog ports only, so its labels lose the digital
                    // click handlers and get the cartridge double-click handler instead; removing
                    // a handler that was never attached has no effect.
                    if (cartridge1Conf.Type == CARTRIDGE_TYPE.RTDCARTRIDGE)
                    {
                        c1Label0.MouseClick -= new MouseEventHandler(iLabel_MouseClick);
                        c1Label1.MouseClick -= new MouseEventHandler(iLabel_MouseClick);

                        c1Label0.MouseDoubleClick -= new MouseEventHandler(iLabel_MouseDoubleClick);
                        c1Label1.MouseDoubleClick -= new MouseEventHandler(iLabel_MouseDoubleClick);

                        c1Label0.MouseDoubleClick += new MouseEventHandler(cartLabel_MouseDoubleClick);
                        c1Label1.MouseDoubleClick += new MouseEventHandler(cartLabel_MouseDoubleClick);

                        // The analog entries depend on direction: INPUT appends NumberOfPorts
                        // inputs and zero outputs, OUTPUT does the reverse, and any other
                        // direction appends two inputs and one output whatever NumberOfPorts says.
                        // The digital objects get zero in every case.
                        if (cartridge1Conf.PortDirection == CARTRIDGE_PORT_DIRECTION.INPUT)
                        {
                            analogInput.appendCartridge(cartridge1Conf.NumberOfPorts);
                            analogOutput.appendCartridge(0);
                        }
                        else if (cartridge1Conf.PortDirection == CARTRIDGE_PORT_DIRECTION.OUTPUT)
                        {
                            analogOutput.appendCartridge(cartridge1Conf.NumberOfPorts);
                            analogInput.appendCartridge(0);
                        }
                        else
                        {
                            analogInput.appendCartridge(2);
                            analogOutput.appendCartridge(1);
                        }

                        discInput.appendCartridge(0);
                        discOutput.appendCartridge(0);

                        // A one-direction cartridge shows label 0 at the top left with label 2
                        // beside it. An INOUT cartridge instead shows the IN and OUT headers, puts
                        // label 2 under IN, and shows label 6 under OUT with its own double-click
                        // handler.
                        if (cartridge1Conf.PortDirection != CARTRIDGE_PORT_DIRECTION.INOUT)
                        {
                            c1Label0.Visible = true;
                            c1Label0.Location = new Point(3, 17);
                        }
                        else
                        {
                            c1LabelIN.Visible = true;
                            c1LabelIN.Location = new Point(6, 15);

                            c1LabelOUT.Visible = true;
                            c1LabelOUT.Location = new Point(56, 15);

                            c1Label6.Visible = true;
                            c1Label6.Location = new Point(44, 27);

                            c1Label6.MouseDoubleClick += new MouseEventHandler(cartLabel_MouseDoubleClick);
                        }

                        c1Label2.Visible = true;
                        c1Label2.Location = cartridge1Conf.PortDirection != CARTRIDGE_PORT_DIRECTION.INOUT ? new Point(13, 17) : new Point(2, 27);
                        // A second port adds label 3 under label 2 and, unless the direction is
                        // OUTPUT, label 1 under label 0.
                        if (cartridge1Conf.NumberOfPorts == 2)
                        {
                            if (cartridge1Conf.PortDirection != CARTRIDGE_PORT_DIRECTION.OUTPUT)
                            {
                                c1Label1.Visible = true;
                                c1Label1.Location = new Point(3, 28);
                            }
                            c1Label3.Visible = true;
                            c1Label3.Location = cartridge1Conf.PortDirection != CARTRIDGE_PORT_DIRECTION.INOUT ? new Point(13, 28) : new Point(2, 38);
                        }
                    } else if (cartridge1Conf.Type == CARTRIDGE_TYPE.M1KCARTRIDGE)
                    {
                        // An M1K cartridge registers no ports and changes no labels, but it still
                        // appends a zero entry to all four I/O objects.
                        analogInput.appendCartridge(0);
                        analogOutput.appendCartridge(0);
                        discInput.appendCartridge(0);
                        discOutput.appendCartridge(0);
                    }
                    else if ((cartridge1Conf.Type == CARTRIDGE_TYPE.ACO820CARTRIDGE) || (cartridge1Conf.Type == CARTRIDGE_TYPE.DCHUBCARTRIDGE) || (cartridge1Conf.Type == CARTRIDGE_TYPE.DCSATCARTRIDGE))
                    {
                        // These digital cartridge types use labels 0 and 1 as inputs and labels 4
                        // and 5 as outputs, reached by index through the cartridge arrays.
                        activeCartridgeDigitalInputs = new Label[2];
                        activeCartridgeDigitalInputs[0] = c1Label0;
                        activeCartridgeDigitalInputs[1] = c1Label1;

                        activeCartridgeDigitalOutputs = new Label[2];
                        activeCartridgeDigitalOutputs[0] = c1Label4;
                        activeCartridgeDigitalOutputs[1] = c1Label5;

                        discInput = DiscreteInput.getInstance();
                        discInput.appendCartridge(cartridge1Conf.NumberOfPorts);
                        // The same port count becomes both the input and the output length, so a
                        // two-port cartridge has two inputs and two outputs.
                        activeCartridgeDigitalInputsLength = cartridge1Conf.NumberOfPorts;
                        activeCartridgeDigitalOutputsLength = cartridge1Conf.NumberOfPorts;

                        discOutput = DiscreteOutput.getInstance();
                        discOutput.appendCartridge(cartridge1Conf.NumberOfPorts);

                        analogInput.appendCartridge(0);
                        analogOutput.appendCartridge(0);

                        // This is the mirror of the RTD swap: the cartridge double-click handler
                        // is removed and the iLabel click and double-click handlers are attached.
                        c1Label0.MouseDoubleClick -= new MouseEventHandler(cartLabel_MouseDoubleClick);
                        c1Label1.MouseDoubleClick -= new MouseEventHandler(cartLabel_MouseDoubleClick);

                        c1Label0.MouseClick += new MouseEventHandler(iLabel_MouseClick);
                        c1Label1.MouseClick += new MouseEventHandler(iLabel_MouseClick);

                        c1Label0.MouseDoubleClick += new MouseEventHandler(iLabel_MouseDoubleClick);
                        c1Label1.MouseDoubleClick += new MouseEventHandler(iLabel_MouseDoubleClick);

                        // Analog labels 2 and 3 are hidden. The IN column holds labels 0 and 1 at
                        // x 6 and the OUT column holds labels 4 and 5 at x 63, on rows 27 and 38,
                        // whatever NumberOfPorts is.
                        c1Label2.Visible = false;
                        c1Label3.Visible = false;

                        c1LabelIN.Visible = true;
                        c1LabelIN.Location = new Point(6, 15);

                        c1LabelOUT.Visible = true;
                        c1LabelOUT.Location = new Point(56, 15);

                        c1Label0.Visible = true;
                        c1Label0.Location = new Point(6, 27);

                        c1Label4.Visible = true;
                        c1Label4.Location = new Point(63, 27);

                        c1Label1.Visible = true;
                        c1Label1.Location = new Point(6, 38);

                        c1Label5.Visible = true;
                        c1Label5.Location = new Point(63, 38);
                    }
                }
                else
                {
                    // An empty slot 1 still appends one zero entry to each I/O object before slot
                    // 2 is handled.
                    analogInput.appendCartridge(0);
                    analogOutput.appendCartridge(0);
                    discInput.appendCartridge(0);
                    discOutput.appendCartridge(0);
                }

                if (HwConfigurationXml.HasCartridge2 == true)
                {
                    // Slot 2 repeats the slot 1 logic with the c2 labels, the cartridge2 fields
                    // and rows 55 or 56 pixels lower, so for example 17 becomes 72 and 27 becomes
                    // 83.
                    cartridge2Conf = new CartridgeConf(HwConfigurationXml.getCartridge2Name());

                    cart2GroupLabel.Text = cartridge2Conf.Name;
                    cart2GroupLabel.Left = (panel5.Width - cart2GroupLabel.Width) / 2;

                    if (cartridge2Conf.Type == CARTRIDGE_TYPE.RTDCARTRIDGE)
                    {
                        c2Label0.MouseClick -= new MouseEventHandler(iLabel_MouseClick);
                        c2Label1.MouseClick -= new MouseEventHandler(iLabel_MouseClick);

                        c2Label0.MouseDoubleClick -= new MouseEventHandler(iLabel_MouseDoubleClick);
                        c2Label1.MouseDoubleClick -= new MouseEventHandler(iLabel_MouseDoubleClick);

                        c2Label0.MouseDoubleClick += new MouseEventHandler(cartLabel_MouseDoubleClick);
                        c2Label1.MouseDoubleClick += new MouseEventHandler(cartLabel_MouseDoubleClick);

                        if (cartridge2Conf.PortDirection == CARTRIDGE_PORT_DIRECTION.INPUT)
                        {
                            analogInput.appendCartridge(cartridge2Conf.NumberOfPorts);
                            analogOutput.appendCartridge(0);
                        }
                        else if (cartridge2Conf.PortDirection == CARTRIDGE_PORT_DIRECTION.OUTPUT)
                        {
                            analogOutput.appendCartridge(cartridge2Conf.NumberOfPorts);
                            analogInput.appendCartridge(0);
                        }
                        else
                        {
                            analogInput.appendCartridge(2);
                            analogOutput.appendCartridge(1);
                        }

                        discInput.appendCartridge(0);
                        discOutput.appendCartridge(0);

                        if (cartridge2Conf.PortDirection != CARTRIDGE_PORT_DIRECTION.INOUT)
                        {
                            c2Label0.Visible = true;
                            c2Label0.Location = new Point(3, 72);
                        }
                        else
                        {
                            c2LabelIN.Visible = true;
                            c2LabelIN.Location = new Point(6, 71);

                            c2LabelOUT.Visible = true;
                            c2LabelOUT.Location = new Point(56, 71);

                            c2Label6.Visible = true;
                            c2Label6.Location = new Point(44, 83);

                            c2Label6.MouseDoubleClick += new MouseEventHandler(cartLabel_MouseDoubleClick);
                        }

                        c2Label2.Visible = true;
                        c2Label2.Location = cartridge2Conf.PortDirection != CARTRIDGE_PORT_DIRECTION.INOUT ? new Point(13, 72) : new Point(2, 82);
                        if (cartridge2Conf.NumberOfPorts == 2)
                        {
                            if (cartridge2Conf.PortDirection != CARTRIDGE_PORT_DIRECTION.OUTPUT)
                            {
                                c2Label1.Visible = true;
                                c2Label1.Location = new Point(3, 83);
                            }
                            c2Label3.Visible = true;
                            c2Label3.Location = cartridge2Conf.PortDirection != CARTRIDGE_PORT_DIRECTION.INOUT ? new Point(13, 83) : new Point(2, 93);
                        }
                    }
                    else if (cartridge2Conf.Type == CARTRIDGE_TYPE.M1KCARTRIDGE)
                    {
                        analogInput.appendCartridge(0);
                        analogOutput.appendCartridge(0);
                        discInput.appendCartridge(0);
                        discOutput.appendCartridge(0);
                    }
                    else if ((cartridge2Conf.Type == CARTRIDGE_TYPE.ACO820CARTRIDGE) || (cartridge2Conf.Type == CARTRIDGE_TYPE.DCHUBCARTRIDGE) || (cartridge2Conf.Type == CARTRIDGE_TYPE.DCSATCARTRIDGE))
                    {
                        // Slot 2's digital label arrays and lengths are kept separate from slot
                        // 1's.
                        activeCartridge2DigitalInputs = new Label[2];
                        activeCartridge2DigitalInputs[0] = c2Label0;
                        activeCartridge2DigitalInputs[1] = c2Label1;

                        activeCartridge2DigitalOutputs = new Label[2];
                        activeCartridge2DigitalOutputs[0] = c2Label4;
                        activeCartridge2DigitalOutputs[1] = c2Label5;

                        discInput = DiscreteInput.getInstance();
                        discInput.appendCartridge(cartridge2Conf.NumberOfPorts);
                        activeCartridge2DigitalInputsLength = cartridge2Conf.NumberOfPorts;
                        activeCartridge2DigitalOutputsLength = cartridge2Conf.NumberOfPorts;

                        discOutput = DiscreteOutput.getInstance();
                        discOutput.appendCartridge(cartridge2Conf.NumberOfPorts);

                        analogInput.appendCartridge(0);
                        analogOutput.appendCartridge(0);

                        c2Label0.MouseDoubleClick -= new MouseEventHandler(cartLabel_MouseDoubleClick);
                        c2Label1.MouseDoubleClick -= new MouseEventHandler(cartLabel_MouseDoubleClick);

                        c2Label0.MouseClick += new MouseEventHandler(iLabel_MouseClick);
                        c2Label1.MouseClick += new MouseEventHandler(iLabel_MouseClick);

                        c2Label0.MouseDoubleClick += new MouseEventHandler(iLabel_MouseDoubleClick);
                        c2Label1.MouseDoubleClick += new MouseEventHandler(iLabel_MouseDoubleClick);

                        c2Label2.Visible = false;
                        c2Label3.Visible = false;

                        c2LabelIN.Visible = true;
                        c2LabelIN.Location = new Point(6, 71);

                        c2LabelOUT.Visible = true;
                        c2LabelOUT.Location = new Point(56, 71);

                        c2Label0.Visible = true;
                        c2Label0.Location = new Point(6, 83);

                        c2Label4.Visible = true;
                        c2Label4.Location = new Point(63, 83);

                        c2Label1.Visible = true;
                        c2Label1.Location = new Point(6, 94);

                        c2Label5.Visible = true;
                        c2Label5.Location = new Point(63, 94);
                    }
                }
                else
                {
                    // An empty slot 2 also appends zeros, so both slots are represented whenever
                    // any cartridge is present and its type is one of the handled ones.
                    analogInput.appendCartridge(0);
                    analogOutput.appendCartridge(0);
                    discInput.appendCartridge(0);
                    discOutput.appendCartridge(0);
                }
            }
        }

        /// <summary>
        /// Makes the three picture buttons at the top of the dialog visible.
        /// </summary>
        public void showTopButtons()
        {
            picTop.Visible = true;
            picFix.Visible = true;
            picMin.Visible = true;
        }
        /// <summary>
        /// Replaces the image of the picFix picture button.
        /// </summary>
        public void setPicFixImage(Image img)
        {
            picFix.Image = img;
        }

        /*
         * This method is responsible for everything involved 
         * with adding expansion modules to this simulator. 
         */
        unsafe private void addExpansionModules()
        {
            // left is the x position of the next panel, y is the row it goes on, and resized
            // records whether the form has already grown for a second row when the expander is
            // module 0.
            int x, y, left;
            bool resized;

            // ExpanderIdx names the module at which a second row starts. A negative value keeps
            // every module on the first row, and a value equal to ModulesCount never starts one.
            numberOfModules = HwConfigurationXml.ModulesCount;
            expanderIndex = HwConfigurationXml.ExpanderIdx;

            if (numberOfModules > 0)
            {
                // panels is assigned only when there is at least one module, which is why both
                // update methods check it for null.
                panels = new ExpansionPanel[numberOfModules];

                y = panel1.Location.Y;
                resized = false;

                // formWidth tracks the right edge of the widest row, and FormModel starts at 0 and
                // is raised to 1, 2 or 3 below as the layout turns out.
                formWidth = Width;
                FormModel = 0;

                // Rec01 describes the first row, from the form's top left down to its current
                // height; Rec02 is filled in only when a second row is made.
                FormShapeRec01L = 0;
                FormShapeRec01T = 0;
                FormShapeRec01B = Height;

                // Modules start one pixel right of the existing form and each one takes its width
                // plus a 3-pixel gap. With Width 320 and 100-pixel panels, they are placed at 321
                // and 424, leaving left at 527.
                for (x = 0, left = (Width + 1); x < numberOfModules; x++)
                {
                    // PanelFactory picks each panel from its module name and position, and the
                    // panel is added to Controls before its Width and Height are read.
                    panels[x] = PanelFactory.getPanel(HwConfigurationXml.getModuleName(x), x);
                    Controls.Add(panels[x]);

                    int l = panels[x].Width + 3;

                    // When the expander is module 0, the second row is made once, before module 0
                    // is placed. y drops below panel1 plus 3 pixels, the form grows by the first
                    // panel's height plus 3, Rec01 ends two pixels past the original width, and
                    // Rec02 runs from the old bottom to the new one, starting at panel1's right
                    // edge.
                    if ((expanderIndex == 0) && (resized == false))
                    {
                        resized = true;
                        y = panel1.Location.Y + panel1.Height + 3;

                        FormShapeRec01R = formWidth + 2;
                        FormShapeRec02T = FormShapeRec01B;
                        Height += panels[0].Height + 3;

                        FormShapeRec02B = Height;
                        FormShapeRec02L = panel1.Width + panel1.Location.X;
                    }
                    // Modules from the expander on go on the second row. With expander 0, left
                    // still holds Width + 1; with a later expander, left was reset to just right
                    // of panel1. Rec02R follows the row's end, and a second row wider than
                    // anything so far sets FormModel to 2.
                    if ((expanderIndex >= 0) && (x >= expanderIndex)) //Start new row at the expander
                    {
                        panels[x].Location = new Point(left, y);
                        left += l;
                        FormShapeRec02R = (left + 1);
                        
                        if (formWidth < left)
                        {
                            formWidth = left;
                            FormModel = 2;
                        }
                    }
                    else
                    {
                        //Continue the row X Y
                        panels[x].Location = new Point(left, y);
                        // First-row modules widen the form, and formWidth and Rec01R follow each
                        // new right edge.
                        left += l;
                        formWidth = left;
                        FormShapeRec01R = (left + 1);

                        // This holds only at x = expanderIndex - 1, the last module of the first
                        // row, because later modules take the branch above; with expander 2 of 4
                        // it fires at module 1. It sets FormModel to 1, grows the form by one
                        // panel height plus 3, and restarts left at panel1's right edge plus 3 on
                        // the lower row.
                        if ((expanderIndex >= 1) && (x >= (expanderIndex - 1)) && (expanderIndex != numberOfModules) )
                        {
                            FormModel = 1;

                            Height += panels[0].Height + 3;
                            FormShapeRec02T = FormShapeRec01B;
                            FormShapeRec02B = Height;

                            y = panel1.Location.Y + panel1.Height + 3;
                            left = panel1.Location.X + panel1.Width + 3;

                            FormShapeRec02L = panel1.Width + panel1.Location.X;
                        }
                    }
                } //For each expansion module

                // Rows that end at the same right edge set FormModel to 3, replacing 1 or 2.
                if (FormShapeRec01R == FormShapeRec02R)
                {
                    FormModel = 3;
                }

                // One extra pixel is added to the width, and SetBounds applies the new width and
                // height while keeping the current location.
                formWidth += 1;
                Point myPoint = Location;
                SetBounds(myPoint.X, myPoint.Y, formWidth, Height);
                // The minimise picture sits 24 pixels in from the right edge of the first row, so
                // with Rec01R at 528 it lands at 504.
                picMin.Left = FormShapeRec01R - 24;
            }
            else
            {
                // Without modules the form grows only one pixel each way, and Rec01 covers the
                // whole form.
                Height += 1;
                Width += 1;

                FormShapeRec01L = 0;
                FormShapeRec01T = 0;
                FormShapeRec01B = Height;
                FormShapeRec01R = Width;
            }
        }//addExpansionModules

        private void updateStatusDialogOutputs(Object sender, EventArgs e)
        {
            // The first call after a start from XML deletes the configuration XML and moves the
            // state on, so the deletion happens once per such start.
            if (Module1.simulatorState == SIM_STATES.STARTING_FROM_XML)
            {
                HwConfigurationXml.deleteXml();
                Module1.simulatorState = SIM_STATES.STARTED_FROM_XML;
            }

            // The timer is stopped before the redraw and enabled again at the end. In between, the
            // output LEDs, cartridge outputs and each expansion panel are updated in that order.
            updateOutputsTimer.Stop();
            updateOutputLeds();
            updateCartridgeOutputs();
            // panels is only set by addExpansionModules when at least one module exists; otherwise
            // only the base dialog is updated.
            if (panels != null)
            {
                foreach (ExpansionPanel panel in panels)
                    panel.updateOutputsOnScreen();
            }
            updateOutputsTimer.Enabled = true;
        }

        /*
         * Update the status of digital inputs, analog inputs and cartridge inputs on the status dialog
         * and on any expansion modules that have been added
         */
        public void updateStatusDialogInputs()
        {
            // The order matches the output side: CPU input LEDs, analog fields, cartridge inputs,
            // then every expansion panel. This method is public and has no timer of its own here.
            updateInputLeds();
            updateAnalogInputFields();
            updateCartridgeInputs();
            if (panels != null)
            {
                foreach (ExpansionPanel panel in panels)
                    panel.updateInputsOnScreen();
            }
        }
    } // Public partial class IDD_STATUS_DIALOG
} //namespace M2XXBDLG
