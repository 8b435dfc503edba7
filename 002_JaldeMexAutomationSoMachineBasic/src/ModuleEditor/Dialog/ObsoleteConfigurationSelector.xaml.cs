using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Dialog
{
    /// <summary>
    /// Lists the obsolete settings of a device and lets the user choose to reset them.
    /// </summary>
    public partial class ObsoleteConfigurationSelector : UserControl
    {
        public ObsoleteConfigurationSelector(ObsoleteConfOptionViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
