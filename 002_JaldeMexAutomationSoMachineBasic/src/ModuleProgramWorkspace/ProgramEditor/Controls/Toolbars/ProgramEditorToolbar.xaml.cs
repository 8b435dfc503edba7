/*
 * Code-behind for the program editor toolbar. It passes the menu headers and first items, declared
 * as named elements in XAML, to the base class through overridden properties, and names the
 * tooltip template the base class uses.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    /// <summary>
    /// Interaction logic for ProgramEditorToolbar.xaml
    /// </summary>
    public partial class ProgramEditorToolbar : ProgramEditorToolbarBase
    {
        /// <summary>
        /// Each override returns the field generated for the named XAML element. The field is
        /// assigned only by InitializeComponent, so it is null until the constructor has run that
        /// call.
        /// </summary>
        public override MenuItem FunctionBlocksMenuHeader
        {
            get { return functionBlocksMenuHeader; }
        }

        public override MenuItem XorMenuHeader
        {
            get { return xorMenuHeader; }
        }

        public override MenuItem OtherMenuHeader
        {
            get { return otherMenuHeader; }
        }

        public override MenuItem FirstFunctionBlockMenuItem
        {
            get { return firstFunctionBlockMenuItem; }
        }

        public override MenuItem FirstXorMenuItem
        {
            get { return firstXorMenuItem; }
        }

        public override MenuItem FirstOtherMenuItem
        {
            get { return firstOtherMenuItem; }
        }

        /// <summary>
        /// Resource key of the toolbar tooltip template; it must match a template defined in the
        /// resources.
        /// </summary>
        protected override string ToolbarTemplateName
        {
            get { return "SoMachineToolBarToolTipTemplate"; }
        }

        /// <summary>
        /// Initializes a new instance of the ProgramEditorToolbar class. 
        /// </summary>
        public ProgramEditorToolbar()
        {
            InitializeComponent();
        }
    }
}
