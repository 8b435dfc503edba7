using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The configuration errors of the PLC.
    /// </summary>
    public class ErrorsController : ModuleEditorController
    {
        public ErrorsController(PlcViewModel plcViewModel)
        {
            PlcViewModel = plcViewModel;
        }

        public PlcViewModel PlcViewModel { get; private set; }

        public ObservableCollection<string> Errors
        {
            get { return PlcViewModel.Errors; }
        }

        public bool HasErrors
        {
            get { return PlcViewModel.HasErrors; }
        }
    }
}
