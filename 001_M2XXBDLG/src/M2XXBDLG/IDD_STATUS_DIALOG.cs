/*
 * Holds the state for a Windows Forms status window: the designer-created controls plus the
 * runtime fields that sit alongside them. Banks of labels for digital inputs and outputs, analog
 * inputs and two cartridges are mirrored by label arrays, each paired with a separate length
 * counter. Separate timers handle clicks, output updates, cartridge setup and refresh, and further
 * fields record mouse position, context-menu and last-clicked-label state. The class overrides the
 * native window style used when the window is created, and it can dispose its component container
 * on request.
 */
using System.Threading;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

using M2XXBDLG;

using Microsoft.VisualBasic;

#pragma warning disable 0168

namespace M2XXBDLG
{
	public partial class IDD_STATUS_DIALOG : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Starts as null, so any code that reads it must run only after an array has been
		/// assigned; expanderIndex starts at 0, the first valid array index.
		/// </summary>
		ExpansionPanel[] panels = null;
		int numberOfModules;
		int expanderIndex = 0;
		int FormModel = 0;
		int formWidth = 419;
		
		/// <summary>
		/// Edges are stored as left, top, right and bottom. The right edge of 418 is one less than
		/// formWidth (419), so columns 0 through 418 span exactly 419 pixels.
		/// </summary>
		int FormShapeRec01L = 0;
		int FormShapeRec01T = 0;
		int FormShapeRec01R = 418;
		int FormShapeRec01B = 192;
		
		/// <summary>
		/// This second rectangle starts with exactly the same bounds as the first, so the two give
		/// the same shape until one of them is changed.
		/// </summary>
		int FormShapeRec02L = 0;
		int FormShapeRec02T = 0;
		int FormShapeRec02R = 418;
		int FormShapeRec02B = 192;
		
		IDD_INFO_FORM infoForm = null;
		/// <summary>
		/// There are seven label arrays, one for each group of controls: digital inputs, digital
		/// outputs, analog inputs, and digital inputs and outputs for each of the two cartridges.
		/// </summary>
		System.Windows.Forms.Label[] activeDigitalInputs;
		System.Windows.Forms.Label[] activeDigitalOutputs;
		System.Windows.Forms.Label[] activeAnalogInputs;
		System.Windows.Forms.Label[] activeCartridgeDigitalInputs;
		System.Windows.Forms.Label[] activeCartridge2DigitalInputs;
		System.Windows.Forms.Label[] activeCartridgeDigitalOutputs;
		System.Windows.Forms.Label[] activeCartridge2DigitalOutputs;
		/// <summary>
		/// Both cartridge configurations start as null and must be assigned before any member is
		/// read from them.
		/// </summary>
		CartridgeConf cartridge1Conf = null;
		CartridgeConf cartridge2Conf = null;
		/// <summary>
		/// Each counter starts at zero and is stored separately from its array, so it is not the
		/// same value as that array's Length and has to be kept in step with it explicitly.
		/// </summary>
		int activeDigitalInputsLength = 0;
		int activeDigitalOutputsLength = 0;
		int activeAnalogInputsLength = 0;
		int activeCartridgeDigitalInputsLength = 0;
		int activeCartridgeDigitalOutputsLength = 0;
		int activeCartridge2DigitalInputsLength = 0;
		int activeCartridge2DigitalOutputsLength = 0;
		int cartridgeIndex;
		/// <summary>
		/// All four I/O objects start as null, so code that uses them must check for null or run
		/// only after assignment.
		/// </summary>
		DiscreteInput discInput = null;
		AnalogInput analogInput = null;
		DiscreteOutput discOutput = null;
		AnalogOutput analogOutput = null;
		
		/// <summary>
		/// Both start at -1, which lies outside the valid index range of any array (0 and up), so
		/// it reads as "no label recorded yet" until a real index and type are stored.
		/// </summary>
		int clickedLabelIndex = -1;
		int clickedLabelType = -1;
		
		
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		
		System.Resources.ResourceManager langRM;
		
		/// <summary>
		/// These flags and coordinates have no initializers, so the bools start as false and the
		/// ints as 0.
		/// </summary>
		private bool F_FrmTimeShow;
		
		private bool MDrag;
		private int MouseX;
		private int MouseY;
		
		private bool closeContextMenu;
		
		System.Resources.ResourceManager resourcePicFiles;
		System.Windows.Forms.Timer clickTimer;
		System.Windows.Forms.Timer updateOutputsTimer;
		System.Drawing.Drawing2D.GraphicsPath p;
		private System.Windows.Forms.PictureBox picFix;
		private System.Windows.Forms.PictureBox picMin;
		private System.Windows.Forms.ImageList imlFiguras;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.PictureBox picTop;
		private System.Windows.Forms.ImageList imlFiguras02;
		private System.Windows.Forms.Timer initCartridges;
		private System.Windows.Forms.Timer tmrRefresh;
		private System.Windows.Forms.Label pwrLedLabel;
		private System.Windows.Forms.Label errLedLabel;
		private System.Windows.Forms.Label statLedLabel;
		private System.Windows.Forms.Label runLedLabel;
		private Labels.RotatingLabel rotatingLabel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label iLabel16;
		private System.Windows.Forms.Label iLabel17;
		private System.Windows.Forms.Label iLabel18;
		private System.Windows.Forms.Label iLabel19;
		private System.Windows.Forms.Label iLabel20;
		private System.Windows.Forms.Label iLabel21;
		private System.Windows.Forms.Label iLabel22;
		private System.Windows.Forms.Label iLabel8;
		private System.Windows.Forms.Label iLabel9;
		private System.Windows.Forms.Label iLabel10;
		private System.Windows.Forms.Label iLabel11;
		private System.Windows.Forms.Label iLabel12;
		private System.Windows.Forms.Label iLabel13;
		private System.Windows.Forms.Label iLabel14;
		private System.Windows.Forms.Label iLabel15;
		private System.Windows.Forms.Label iLabel23;
		private System.Windows.Forms.Label iLabel7;
		private System.Windows.Forms.Label iLabel6;
		private System.Windows.Forms.Label iLabel5;
		private System.Windows.Forms.Label iLabel4;
		private System.Windows.Forms.Label iLabel2;
		private System.Windows.Forms.Label iLabel3;
		private System.Windows.Forms.Label iLabel1;
		private System.Windows.Forms.Label iLabel0;
		private System.Windows.Forms.Label inGroupLabel;
		private System.Windows.Forms.PictureBox i_labelPortOvalShape16;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label oLabel8;
		private System.Windows.Forms.Label oLabel9;
		private System.Windows.Forms.Label oLabel10;
		private System.Windows.Forms.Label oLabel11;
		private System.Windows.Forms.Label outGroupLabel;
		private System.Windows.Forms.Label oLabel12;
		private System.Windows.Forms.Label oLabel13;
		private System.Windows.Forms.Label oLabel14;
		private System.Windows.Forms.Label oLabel15;
		private System.Windows.Forms.Label oLabel7;
		private System.Windows.Forms.Label oLabel6;
		private System.Windows.Forms.Label oLabel5;
		private System.Windows.Forms.Label oLabel4;
		private System.Windows.Forms.Label oLabel2;
		private System.Windows.Forms.Label oLabel3;
		private System.Windows.Forms.Label oLabel1;
		private System.Windows.Forms.Label oLabel0;
		private System.Windows.Forms.Label oLabel23;
		private System.Windows.Forms.Label oLabel22;
		private System.Windows.Forms.Label oLabel21;
		private System.Windows.Forms.Label oLabel20;
		private System.Windows.Forms.Label oLabel19;
		private System.Windows.Forms.Label oLabel18;
		private System.Windows.Forms.Label oLabel17;
		private System.Windows.Forms.Label oLabel16;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label analogGroupLabel;
		private System.Windows.Forms.Label aLabel3;
		private System.Windows.Forms.Label aLabel2;
		private System.Windows.Forms.Label aLabel1;
		private System.Windows.Forms.Label aLabel0;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Label cart2GroupLabel;
		private System.Windows.Forms.Label c2Label3;
		private System.Windows.Forms.Label c2Label2;
		private System.Windows.Forms.Label cart1GroupLabel;
		private System.Windows.Forms.Label c2Label1;
		private System.Windows.Forms.Label c2Label0;
		private System.Windows.Forms.Label c1Label3;
		private System.Windows.Forms.Label c1Label2;
		private System.Windows.Forms.Label c1Label1;
		private System.Windows.Forms.Label c1Label0;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label iLabel31;
		private System.Windows.Forms.Label iLabel30;
		private System.Windows.Forms.Label iLabel29;
		private System.Windows.Forms.Label iLabel28;
		private System.Windows.Forms.Label iLabel27;
		private System.Windows.Forms.Label iLabel26;
		private System.Windows.Forms.Label iLabel25;
		private System.Windows.Forms.Label iLabel24;
		private System.Windows.Forms.Label iLabel35;
		private System.Windows.Forms.Label iLabel34;
		private System.Windows.Forms.Label iLabel33;
		private System.Windows.Forms.Label iLabel32;
		private System.Windows.Forms.Label c1LabelOUT;
		private System.Windows.Forms.Label c1LabelIN;
		private System.Windows.Forms.Label c1Label5;
		private System.Windows.Forms.Label c1Label4;
		private System.Windows.Forms.Label c2Label5;
		private System.Windows.Forms.Label c2Label4;
		private System.Windows.Forms.Label c2LabelOUT;
		private System.Windows.Forms.Label c2LabelIN;
		private System.Windows.Forms.Label c1Label6;
		private System.Windows.Forms.Label c2Label6;
		private System.Windows.Forms.ToolTip picFixToolTip;
		/// <summary>
		/// Disposes the designer's component container, which owns the timers, image lists, tooltip
		/// and other non-control components added to it. The null check makes the call a no-op when
		/// the container was never created.
		/// </summary>
		private void disposeComponents()
		{
			System.ComponentModel.IContainer container = components;
			if (container != null) {
				container.Dispose();
			}
		}

		/// <summary>
		/// Windows Forms reads this property when it creates the native window handle, so the style
		/// changes below apply only at creation time, not to a window that already exists.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				// OR-ing 524288 (0x80000, the Win32 WS_SYSMENU bit) adds the system menu, whatever
				// the base style was.
				createParams.Style = createParams.Style | 524288;
				// -65537 equals ~0x10000, so the AND clears only the WS_MAXIMIZEBOX bit and leaves
				// every other bit as it was. For example, a style of 0x90000 becomes 0x80000.
				createParams.Style = createParams.Style & -65537;
				return createParams;
			}
		}
	}
}
#pragma warning restore 0168
