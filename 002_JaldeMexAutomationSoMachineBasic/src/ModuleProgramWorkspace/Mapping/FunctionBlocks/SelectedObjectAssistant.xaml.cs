using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Assistant of the selected object of the workspace (its data context): Apply writes the
    /// edited settings when they are valid and closes, Cancel drops them and closes.
    /// </summary>
    public partial class SelectedObjectAssistant
    {
        private readonly Window _owner;

        public SelectedObjectAssistant(Window owner)
        {
            InitializeComponent();
            _owner = owner;
        }

        private void OnApplyButtonClick(object sender, RoutedEventArgs e)
        {
            var controller = DataContext as ProgramWorkspaceController;
            if (controller == null || controller.SelectedDataObjectVm == null || controller.SelectedDataObjectVm.Apply())
            {
                _owner.Close();
            }
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            var controller = DataContext as ProgramWorkspaceController;
            if (controller != null && controller.SelectedDataObjectVm != null)
            {
                controller.SelectedDataObjectVm.Cancel();
            }
            _owner.Close();
        }
    }
}
