/*
 * Exposes this toolbar's menu headers and first menu items through overridden properties, and
 * supplies the name of its tooltip template. Each menu property returns an element field that
 * InitializeComponent assigns, so those properties read null until the constructor has run.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
	public sealed partial class ProgramEditorAsianSet2Toolbar
	{
		public override MenuItem FunctionBlocksMenuHeader
		{
		    get
		    {
		        return functionBlocksMenuHeader;
		    }
		}

	    public override MenuItem XorMenuHeader
		{
            get
            {
                return xorMenuHeader;
            }
        }

	    public override MenuItem OtherMenuHeader
	    {
	        get
	        {
                return otherMenuHeader;
	        }
	    }

	    public override MenuItem FirstFunctionBlockMenuItem
		{
            get
            {
                return firstFunctionBlockMenuItem;
            }
        }

        public override MenuItem FirstXorMenuItem
		{
            get
            {
                return firstXorMenuItem;
            }
		}

        public override MenuItem FirstOtherMenuItem
		{
            get 
            {
                return firstOtherMenuItem;
            }
		}

        /// <summary>
        /// Returns a fixed string rather than an element field, so it is the only override here
        /// that works before InitializeComponent.
        /// </summary>
        protected override string ToolbarTemplateName
		{
            get 
            {
                return "AsianSet2ToolBarToolTipTemplate";
            }
		}

		public ProgramEditorAsianSet2Toolbar()
		{
			// Loads the XAML and assigns the named fields that the menu properties return.
			InitializeComponent();
		}
    }
}
