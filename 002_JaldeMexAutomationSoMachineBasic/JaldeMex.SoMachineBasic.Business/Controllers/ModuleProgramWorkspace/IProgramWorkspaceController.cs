/*
 * Declares what the program workspace offers to its views and to other controllers. That covers
 * the open POU editors and their selection, watch lists, data objects and the memory map, and
 * export, import, creation and pasting of POUs by kind. It also covers copy and paste of function
 * block configuration, grid commands, and the element properties panel. It inherits
 * INotifyPropertyChanged, so callers can watch its properties.
 */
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

        /// <summary>
        /// The GetPouController overloads are chosen by the argument's static type. A POU held as
        /// PouBase goes to this overload and gets the general PouController, while an IlLadderPou,
        /// GrafcetPou, UserFunctionPou or UserFunctionBlockPou reference gets the matching editor
        /// type.
        /// </summary>
        PouController GetPouController(PouBase pou);

        /// <summary>
        /// The open editor of a ladder/IL unit, also of a step or transition of a chart.
        /// </summary>
        Program.Pou.IlLadder.IlLadderController GetPouController(Entities.Program.Pou.IlLadder.IlLadderPou pou);

        /// <summary>
        /// The open editor of the POU with this id, also of a step or transition of a chart.
        /// </summary>
        PouController GetPouController(System.Guid pouId);

        Program.Pou.Grafcet.GrafcetController GetPouController(GrafcetPou pou);

        Program.Pou.UserFunction.UserFunctionPouController GetPouController(Entities.Program.Pou.UserFunction.UserFunctionPou pou);

        Program.Pou.UserFunctionBlock.UserFunctionBlockPouController GetPouController(Entities.Program.Pou.UserFunctionBlock.UserFunctionBlockPou pou);

        RungController GetSelectedRungController();

        ObservableCollection<PouController> SelectedPouControllers { get; }

        System.Collections.Generic.IEnumerable<Program.Pou.IlLadder.IlLadderController> IlLadderControllers { get; }

        /// <summary>
        /// Reserves the objects that the program uses.
        /// </summary>
        void AllocateMemory();

        System.Collections.Generic.IEnumerable<Program.Pou.Grafcet.GrafcetController> GrafcetControllers { get; }

        void SelectPou(PouController pouController);

        void SelectPou(PouController pouController, bool addToSelection);

        void ToggleSelectionOnPou(PouController pouController);

        WatchListController WatchListController { get; }

        void SelectWatchList(Monitoring.WatchListViewModel watchList, bool addToSelection);

        void ToggleSelectionOnWatchList(Monitoring.WatchListViewModel watchList);

        void ExportAllMastPous();

        void ExportAllPeriodicPous();

        void ExportAllEventPous();

        void ExportAllFreePous();

        void ExportAllUserFunctionPous();

        void ExportAllUserFunctionBlockPous();

        void ImportAllMastPous();

        void ImportAllFreePous();

        void ImportAllUserFunctionPous();

        void ImportAllUserFunctionBlockPous();

        /// <summary>
        /// Each AddNew method takes the language and an index, and returns the created POU typed by
        /// its kind. A new mast POU comes back only as PouBase, a free one as FreePou.
        /// </summary>
        PouBase AddNewMastPou(LanguageType languageType, int index);

        FreePou AddNewFreePou(LanguageType languageType, int index);

        Entities.Program.Pou.UserFunction.UserFunctionPou AddNewUserFunctionPou(LanguageType languageType, int index);

        Entities.Program.Pou.UserFunctionBlock.UserFunctionBlockPou AddNewUserFunctionBlockPou(LanguageType languageType, int index);

        /// <summary>
        /// Each paste method takes an index; pasting to an event also takes the event's address as
        /// a string.
        /// </summary>
        void PastePousToMast(int index);

        void PastePousToFree(int index);

        void PastePousToEvent(string eventAddress, int index);

        void PastePousToUserFunction(int index);

        void PastePousToUserFunctionBlockPou(int index);

        ObservableCollection<IDataConfigurationViewModel> SelectedDataObjects { get; }

        string SearchText { get; set; }

        string SymbolText { get; set; }

        /// <summary>
        /// Function block configuration, grid text copy and grid cross references each come as a
        /// CanExecute test and an Execute method; the grid pair takes the same string argument in
        /// both.
        /// </summary>
        bool CopyFunctionBlockConfigurationCanExecute();

        void CopyFunctionBlockConfigurationExecute();

        bool PasteFunctionBlockConfigurationCanExecute();

        void PasteFunctionBlockConfigurationExecute();

        bool CopyTextFromGridCommandCanExecute(string text);

        void CopyTextFromGridCommandExecute(string text);

        bool ShowCrossRefFromGridsCommandCanExecute(string address);

        Mapping.MemoryObjectRepresentation MemoryObjectRepresentation { get; }

        ObservableCollection<IDataConfigurationViewModel> AllDataObjectsVm { get; }

        bool IsLockedOrConnected { get; }

        bool CanSendConfigurationModificationOnline();

        void ShowCrossRefFromGridsCommandExecute(string address);

        ElementProperties.ElementPropertiesController ElementPropertiesController { get; }

        /// <summary>A ladder toolbar got or lost the keyboard focus.</summary>
        void SetToolbarFocus(bool isFocused);
    }
}
