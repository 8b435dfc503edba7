/*
 * Exposes the menu headers and first menu items of an American-style program editor toolbar,
 * declared in its XAML markup, by overriding base-type properties. It also overrides the toolbar
 * template name with a fixed string.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    /// <summary>
    /// Interaction logic for ProgramEditorAmericanToolbar.xaml
    /// </summary>
    public sealed partial class ProgramEditorAmericanToolbar 
    {
        #region Public properties

        /// <summary>
        /// Each getter returns the field WPF generates for the matching x:Name element in the XAML.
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
        #endregion
        #region Protected properties

        #region Toolbar Items Templates
        /// <summary>
        /// The name is a constant string, returned unchanged on every read.
        /// </summary>
        protected override string ToolbarTemplateName
        {
            get { return "AmericanToolBarToolTipTemplate"; }
        }
        #endregion

        #endregion

        #region Constructor

        public ProgramEditorAmericanToolbar()
        {
            // Loads the XAML and assigns the named-element fields, so the property getters above
            // return null if read before this call.
            InitializeComponent();

        }

        #endregion

        #region Menu methods
        #endregion
    }
}
