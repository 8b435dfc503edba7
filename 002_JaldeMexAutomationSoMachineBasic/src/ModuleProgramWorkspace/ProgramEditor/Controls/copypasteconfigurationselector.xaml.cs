/*
 * Shows the copy-paste configuration view with the given program option view model as its data
 * context, so its bindings read and write that view model.
 */
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    /// <summary>
    /// Interaction logic for CopyPasteConfigurationSelector.xaml
    /// </summary>
    public partial class CopyPasteConfigurationSelector : UserControl
    {
        public CopyPasteConfigurationSelector(ProgramOptionViewModel programOptionViewModel)
        {
            this.InitializeComponent();
            this.DataContext = programOptionViewModel;
        }
    }
}
