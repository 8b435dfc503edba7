namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ProgramEditorAsianSet1Toolbar.xaml
    /// </summary>
    public sealed partial class ProgramEditorAsianSet1Toolbar : ProgramEditorToolbarBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramEditorAsianSet1Toolbar"/> class.
        /// </summary>
        public ProgramEditorAsianSet1Toolbar()
        {
            // The header and first-item properties below return fields that exist only once this
            // call has loaded the XAML, so keyboard navigation relies on it running first.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the Function Blocks Menu Item Header.
        /// </summary>
        /// <value>The Function Blocks Menu Item Header.</value>
        public override MenuItem FunctionBlocksMenuHeader
        {
            get { return this.functionBlocksMenuHeader; }
        }

        /// <summary>
        /// Gets the Xor Menu Item Header.
        /// </summary>
        /// <value>The Xor Menu Item Header.</value>
        public override MenuItem XorMenuHeader
        {
            get { return this.xorMenuHeader; }
        }

        /// <summary>
        /// Gets the Other Menu Item Header.
        /// </summary>
        /// <value>The Other Menu Item Header.</value>
        public override MenuItem OtherMenuHeader
        {
            get { return this.otherMenuHeader; }
        }

        /// <summary>
        /// Gets the first menu item of Function Blocks Menu.
        /// </summary>
        /// <value>The first menu item of Function Blocks Menu.</value>
        public override MenuItem FirstFunctionBlockMenuItem
        {
            // The helper moves keyboard focus to this item when the function block menu is opened,
            // so it must be the first entry of that submenu.
            get { return this.firstFunctionBlockMenuItem; }
        }

        /// <summary>
        /// Gets the first menu item of Xor Menu.
        /// </summary>
        /// <value>The first menu item of Xor Menu.</value>
        public override MenuItem FirstXorMenuItem
        {
            get { return this.firstXorMenuItem; }
        }

        /// <summary>
        /// Gets the first menu item of Others Menu.
        /// </summary>
        /// <value>The first menu item of Others Menu.</value>
        public override MenuItem FirstOtherMenuItem
        {
            get { return this.firstOtherMenuItem; }
        }

        /// <summary>
        /// Gets the name of the toolbar template to use for tooltip.
        /// </summary>
        protected override string ToolbarTemplateName
        {
            // The name is resolved as a resource key for the tooltip template, so it must match
            // the key declared for this toolbar set.
            get
            {
                return "AsianSet1ToolBarToolTipTemplate";
            }
        }
    }
}
