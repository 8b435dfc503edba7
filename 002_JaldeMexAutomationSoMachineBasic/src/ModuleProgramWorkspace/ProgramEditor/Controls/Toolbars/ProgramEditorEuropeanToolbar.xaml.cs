using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    /// <summary>
    /// Extension of IEC61131 toolbar inheriting ProgramEditorToolbarBase
    /// for European program editor
    /// </summary>
    /// <seealso cref="T:JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars.ProgramEditorToolbarBase" />
    /// <seealso cref="T:System.Windows.Markup.IComponentConnector" />
    public sealed partial class ProgramEditorEuropeanToolbar
    {
        #region Properties
        /// <summary>
        /// Gets the toolbar function block menu header.
        /// </summary>
        /// <value>
        /// The function blocks menu header.
        /// </value>
        public override MenuItem FunctionBlocksMenuHeader
        {
            get
            {
                // Returns the field generated from x:Name="functionBlocksMenuHeader" in the XAML,
                // so it is null until InitializeComponent has run; renaming the XAML element
                // breaks this getter at compile time.
                return functionBlocksMenuHeader;
            }
        }

        /// <summary>
        /// Gets the toolbar coil menu header.
        /// </summary>
        /// <value>
        /// The xor menu header.
        /// </value>
        public override MenuItem XorMenuHeader
        {
            get
            {
                // The XAML places this menu first in the horizontal stack, ahead of the function
                // block menu, although the base exposes it second.
                return xorMenuHeader;
            }
        }

        /// <summary>
        /// Gets the toolbar other menu header.
        /// </summary>
        /// <value>
        /// The other menu header.
        /// </value>
        public override MenuItem OtherMenuHeader
        {
            get
            {
                return otherMenuHeader;
            }
        }

        /// <summary>
        /// Gets the first function block menu item.
        /// </summary>
        /// <value>
        /// The first function block menu item.
        /// </value>
        public override MenuItem FirstFunctionBlockMenuItem
        {
            get
            {
                // This must stay the first child of functionBlocksMenuHeader; moving the x:Name to
                // another entry changes which item the base treats as first.
                return firstFunctionBlockMenuItem;
            }
        }

        /// <summary>
        /// Gets the first coil menu item.
        /// </summary>
        /// <value>
        /// The first xor menu item.
        /// </value>
        public override MenuItem FirstXorMenuItem
        {
            get
            {
                // Named on the first of the four entries under xorMenuHeader (the XOR tools).
                return firstXorMenuItem;
            }
        }

        /// <summary>
        /// Gets the first other menu item.
        /// </summary>
        /// <value>
        /// The first other menu item.
        /// </value>
        public override MenuItem FirstOtherMenuItem
        {
            get
            {
                return firstOtherMenuItem;
            }
        }

        /// <summary>
        /// Gets the name of the toolbar template.
        /// </summary>
        /// <value>
        /// The name of the toolbar template.
        /// </value>
        protected override string ToolbarTemplateName
        {
            get
            {
                // Resource key looked up for this toolbar's tooltips; it must match the key of an
                // existing template resource.
                return "EuropeanToolBarToolTipTemplate";
            }
        }
        #endregion

        #region Construtor
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramEditorEuropeanToolbar" /> class.
        /// </summary>
        public ProgramEditorEuropeanToolbar()
        {
            // Creates the menus and assigns the named fields; every property above returns null
            // before this call.
            InitializeComponent();
        }
        #endregion
    }
}
