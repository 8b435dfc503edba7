using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    public interface IProgramWorkspaceController : INotifyPropertyChanged
    {
        IProgramWorkspaceView AttachedView { get; set; }

        ObservableCollection<PouController> PouControllers { get; }

        PouController SelectedPouController { get; set; }

        PouController GetPouController(PouBase pou);

        /// <summary>
        /// The open editor of a ladder/IL unit, also of a step or transition of a chart.
        /// </summary>
        Program.Pou.IlLadder.IlLadderController GetPouController(Entities.Program.Pou.IlLadder.IlLadderPou pou);

        /// <summary>
        /// The open editor of the POU with this id, also of a step or transition of a chart.
        /// </summary>
        PouController GetPouController(System.Guid pouId);

        RungController GetSelectedRungController();

        ObservableCollection<IDataConfigurationViewModel> SelectedDataObjects { get; }

        string SearchText { get; set; }

        string SymbolText { get; set; }

        bool CopyFunctionBlockConfigurationCanExecute();

        void CopyFunctionBlockConfigurationExecute();

        bool PasteFunctionBlockConfigurationCanExecute();

        void PasteFunctionBlockConfigurationExecute();

        bool CopyTextFromGridCommandCanExecute(string text);

        void CopyTextFromGridCommandExecute(string text);
    }
}
