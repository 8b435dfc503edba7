using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The program workspace: the POU editors open in it, the view it shows, the MAST/FAST task
    /// settings, constants and watch list import/export, and undo/redo of these changes.
    /// </summary>
    public partial class ProgramWorkspaceController : IProgramWorkspaceController
    {
        protected readonly ObservableCollection<PouController> _pouControllers = new ObservableCollection<PouController>();
        private PouController _selectedPouController;
        private WorkspaceViewType _currentView;
        private string _watchlistImportFilePath;
        private string _watchlistExportDirectory;

        public ProgramWorkspaceController()
            : this(ServiceLocator.Current.GetInstance<ISoMachineBasicContext>(), ServiceLocator.Current.GetInstance<ITransactionManager>())
        {
            DebugMessageService = ServiceLocator.Current.GetInstance<Services.Program.IDebugMessageService>();
        }

        public ProgramWorkspaceController(ISoMachineBasicContext context, ITransactionManager transactionManager)
        {
            Context = context;
            TransactionManager = transactionManager;
            Connection = null;
            TasksView = new TasksViewModel();
            ConstantImportExportController = new ConstantImportExportController(this);
            IncludeWatchlistHeaders = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ISoMachineBasicContext Context { get; private set; }

        public IApplicationContext ApplicationContext
        {
            get { return Context.ApplicationContext; }
        }

        public ProjectDescriptor CurrentProject
        {
            get { return Context.CurrentProject; }
        }

        public ITransactionManager TransactionManager { get; private set; }

        public IProgramWorkspaceView AttachedView { get; set; }

        public ConstantImportExportController ConstantImportExportController { get; private set; }

        public TasksViewModel TasksView { get; private set; }

        private WatchListController _watchListController;
        private MemoryObjects.ConstantStringAssistantViewModel _constantStringAssistantViewModel;

        /// <summary>
        /// The string assistant of the constant words view.
        /// </summary>
        public MemoryObjects.ConstantStringAssistantViewModel ConstantStringAssistantViewModel
        {
            get { return _constantStringAssistantViewModel ?? (_constantStringAssistantViewModel = new MemoryObjects.ConstantStringAssistantViewModel(Context)); }
        }

        /// <summary>
        /// The watch lists shown in the workspace.
        /// </summary>
        public WatchListController WatchListController
        {
            get { return _watchListController ?? (_watchListController = new WatchListController(Context, false)); }
        }

        /// <summary>
        /// Shows a watch list in the workspace; with <paramref name="addToSelection"/> the lists
        /// selected before stay selected.
        /// </summary>
        public void SelectWatchList(Monitoring.WatchListViewModel watchList, bool addToSelection)
        {
            WatchListController.SelectWatchList(watchList, addToSelection);
            if (watchList != null)
            {
                SelectedProgramTreeItemType = ProgramTreeItemType.WatchList;
                SelectedProgramTreeItemName = watchList.Entity.Name;
                DisplayView(WorkspaceViewType.WatchList);
            }
        }

        /// <summary>
        /// Ctrl-click on a watch list in the tree: toggles it in the selection and shows the watch list view.
        /// </summary>
        public void ToggleSelectionOnWatchList(Monitoring.WatchListViewModel watchList)
        {
            WatchListController.ToggleSelectionOnWatchList(watchList);
            if (WatchListController.SelectedWatchList != null)
            {
                SelectedProgramTreeItemType = ProgramTreeItemType.WatchList;
                SelectedProgramTreeItemName = WatchListController.SelectedWatchList.Entity.Name;
                DisplayView(WorkspaceViewType.WatchList);
            }
        }

        public ProgramTreeItemType SelectedProgramTreeItemType { get; set; }

        public string SelectedProgramTreeItemName { get; set; }

        public ProgramTreeItemType SelectedMappingType { get; set; }

        #region POU editors

        public ObservableCollection<PouController> PouControllers
        {
            get { return _pouControllers; }
        }

        public PouController SelectedPouController
        {
            get { return _selectedPouController; }
            set
            {
                if (_selectedPouController != value)
                {
                    // Sent while the outgoing editor is still selected, so that its views can
                    // apply their pending changes first.
                    RaisePropertyChanged("SelectedPouControllerChanging");
                }
                _selectedPouController = value;
                KeepSelectedPouInSelection(value);
                RaisePropertyChanged("SelectedPouController");
            }
        }

        /// <summary>
        /// The chart being edited: the selected Grafcet unit, or the chart of the selected step or
        /// transition; null when the selection is no part of a chart.
        /// </summary>
        public PouController SelectedGrafcetController
        {
            get
            {
                var element = _selectedPouController as StepPouController;
                return element != null && element.GrafcetController != null ? element.GrafcetController : _selectedPouController as GrafcetController;
            }
        }

        /// <summary>
        /// The editor of a POU: the one open already, or a new one of the POU's language.
        /// </summary>
        public PouController GetPouController(PouBase pou)
        {
            if (pou == null)
            {
                return null;
            }
            var controller = _pouControllers.FirstOrDefault(c => c.Pou == pou);
            if (controller == null)
            {
                switch (pou.PouType)
                {
                    case PouType.Grafcet:
                        controller = new GrafcetController(Context, TransactionManager) { DebugMessageService = DebugMessageService };
                        break;
                    case PouType.Step:
                        controller = new StepPouController((Entities.Program.Pou.IlLadder.IlLadderPou)pou, TransactionManager);
                        break;
                    case PouType.Transition:
                        controller = new TransitionPouController((Entities.Program.Pou.IlLadder.IlLadderPou)pou, TransactionManager);
                        break;
                    case PouType.UserFunction:
                        controller = new UserFunctionPouController((Entities.Program.Pou.UserFunction.UserFunctionPou)pou, TransactionManager) { Context = Context };
                        break;
                    case PouType.UserFunctionBlock:
                        controller = new UserFunctionBlockPouController((Entities.Program.Pou.UserFunctionBlock.UserFunctionBlockPou)pou, TransactionManager) { Context = Context };
                        break;
                    default:
                        controller = new IlLadderController((Entities.Program.Pou.IlLadder.IlLadderPou)pou, TransactionManager);
                        break;
                }
                controller.Software = CurrentProject.SoftwareConfiguration;
                controller.Context = Context;
                controller.TransactionManager = TransactionManager;
                controller.Pou = pou;
                _pouControllers.Add(controller);
            }
            return controller;
        }

        /// <summary>
        /// The program's message list, which the Grafcet charts' checks feed.
        /// </summary>
        public Services.Program.IDebugMessageService DebugMessageService { get; set; }

        public PouController GetPouController(Guid pouId)
        {
            return _pouControllers.FirstOrDefault(c => c.Pou != null && c.Pou.Id == pouId)
                ?? _pouControllers.OfType<GrafcetController>().SelectMany(g => g.GrafcetElementControllers).FirstOrDefault(c => c.Pou.Id == pouId)
                ?? GetPouController(CurrentProject.SoftwareConfiguration.Pous.FirstOrDefault(p => p.Id == pouId));
        }

        /// <summary>
        /// Shows a POU of the project in the program editor.
        /// </summary>
        public void OpenPou(PouBase pou)
        {
            SelectedPouController = GetPouController(pou);
            SelectedProgramTreeItemType = ProgramTreeItemType.IlLadderPouItem;
            SelectedProgramTreeItemName = pou.Name;
            DisplayView(WorkspaceViewType.ProgramEditor);
        }

        /// <summary>
        /// Closes the editors of the POUs that are no longer in the project; a chart's messages go with it.
        /// </summary>
        public void ReleaseRemovedPous()
        {
            var pous = CurrentProject.SoftwareConfiguration.Pous;
            foreach (var controller in _pouControllers.Where(c => !pous.Contains(c.Pou)).ToList())
            {
                _pouControllers.Remove(controller);
                if (controller is GrafcetController && DebugMessageService != null)
                {
                    DebugMessageService.UpdateGrafcetMessages(controller.Pou, Enumerable.Empty<Debug.DebugMessageViewModelBase>());
                }
                if (controller == SelectedPouController)
                {
                    SelectedPouController = null;
                }
            }
        }

        #endregion

        #region Views

        public WorkspaceViewType CurrentView
        {
            get { return _currentView; }
        }

        /// <summary>
        /// Shows a view. The property views (cross references, element properties) open in the
        /// panes below the editor; DataConfiguration only refreshes those panes.
        /// </summary>
        public void DisplayView(WorkspaceViewType viewType)
        {
            switch (viewType)
            {
                case WorkspaceViewType.DataConfiguration:
                    RaisePropertyChanged("DisplayedViews");
                    return;
                case WorkspaceViewType.CrossReferenceView:
                case WorkspaceViewType.AddDdtEntityView:
                case WorkspaceViewType.ProgramDebug:
                case WorkspaceViewType.SymbolList:
                    OpenPropertyView(viewType, ViewTitle(viewType));
                    break;
            }
            _currentView = viewType;
            RaisePropertyChanged("CurrentView");
        }

        /// <summary>
        /// The title of a property view's pane; the presenter gives the translated one.
        /// </summary>
        protected virtual string ViewTitle(WorkspaceViewType viewType)
        {
            return viewType.ToString();
        }

        /// <summary>The help section of the view shown last.</summary>
        public string CurrentSectionId { get; private set; }

        /// <summary>
        /// Shows a view with the help section it stands for; a null section keeps the current one.
        /// </summary>
        public void DisplayView(WorkspaceViewType viewType, string sectionId)
        {
            if (sectionId != null)
            {
                CurrentSectionId = sectionId;
            }

            DisplayView(viewType);
        }

        /// <summary>
        /// The tree node types of a POU: they show the POU's editor; an event node, named by its
        /// subroutine's number or name, shows the subroutine's.
        /// </summary>
        private static readonly ProgramTreeItemType[] PouTreeItemTypes =
        {
            ProgramTreeItemType.Pou, ProgramTreeItemType.IlLadderPouItem, ProgramTreeItemType.IlLadderPouTreeItem,
            ProgramTreeItemType.FreePou, ProgramTreeItemType.Grafcet, ProgramTreeItemType.GrafcetPouTreeItem, ProgramTreeItemType.Edo,
            ProgramTreeItemType.Step, ProgramTreeItemType.UserFunctionPouItem, ProgramTreeItemType.UserFunctionBlockPouItem
        };

        /// <summary>
        /// The tree node types of a rung: they show the editor of the rung's POU.
        /// </summary>
        private static readonly ProgramTreeItemType[] RungTreeItemTypes =
        {
            ProgramTreeItemType.Rung, ProgramTreeItemType.IlLadderRung, ProgramTreeItemType.StaticRung, ProgramTreeItemType.GrafcetTransitionRung
        };

        /// <summary>
        /// Shows the view of the item selected in the program tree; a task opens its editor.
        /// </summary>
        public void UpdateDisplayedView(string sectionId)
        {
            var software = CurrentProject.SoftwareConfiguration;
            switch (SelectedProgramTreeItemType)
            {
                case ProgramTreeItemType.MasterTask:
                    TasksView.Load(software.MastTask);
                    DisplayView(WorkspaceViewType.TaskMast);
                    break;
                case ProgramTreeItemType.FastTask:
                    TasksView.Load(software.FastTask);
                    DisplayView(WorkspaceViewType.TaskFast);
                    break;
                case ProgramTreeItemType.Behavior:
                    DisplayView(WorkspaceViewType.CpuBehaviour);
                    break;
                case ProgramTreeItemType.WatchList:
                    DisplayView(WorkspaceViewType.WatchList);
                    break;
                case ProgramTreeItemType.CrossReferences:
                    DisplayView(WorkspaceViewType.CrossReferenceView);
                    break;
                case ProgramTreeItemType.ElementProperties:
                    DisplayView(WorkspaceViewType.AddDdtEntityView);
                    break;
                case ProgramTreeItemType.Debug:
                    DisplayView(WorkspaceViewType.ProgramDebug);
                    break;
                case ProgramTreeItemType.SymbolEntities:
                    DisplayView(WorkspaceViewType.SymbolList);
                    break;
                default:
                    // The tree opens the editor of the POU or rung it selects before it publishes
                    // the selection; POUs may share a name, so the name is searched only when that
                    // editor is not the named one.
                    var controller = SelectedPouController;
                    if (PouTreeItemTypes.Contains(SelectedProgramTreeItemType))
                    {
                        if (controller == null || controller.Pou == null || controller.Pou.Name != SelectedProgramTreeItemName)
                        {
                            controller = GetPouController(SelectedProgramTreeItemType == ProgramTreeItemType.Edo
                                ? Program.Pou.IlLadder.SubroutineHelper.FindSubroutineByName(SelectedProgramTreeItemName, software)
                                : software.Pous.FirstOrDefault(p => p.Name == SelectedProgramTreeItemName));
                        }
                    }
                    else if (!RungTreeItemTypes.Contains(SelectedProgramTreeItemType))
                    {
                        controller = null;
                    }

                    if (controller != null)
                    {
                        SelectedPouController = controller;
                        DisplayView(WorkspaceViewType.ProgramEditor);
                        // A user function (block) shows its properties in a pane of its own.
                        if (controller is Program.Pou.UserFunction.UserFunctionPouController)
                        {
                            var properties = controller is Program.Pou.UserFunctionBlock.UserFunctionBlockPouController ? WorkspaceViewType.UserFunctionBlock : WorkspaceViewType.UserFunction;
                            OpenPropertyView(properties, ViewTitle(properties));
                        }
                    }
                    else
                    {
                        DisplayView(WorkspaceViewType.DataEditor);
                    }
                    break;
            }
        }

        #endregion

        #region MAST and FAST tasks

        private bool IsTaskEdited(TaskEntity task)
        {
            var editor = TasksView.TaskEditorManager;
            return editor != null && editor.Source == task && editor.IsModified;
        }

        /// <summary>
        /// A periodic task's period must lie within the controller's range; the FAST task is
        /// always periodic.
        /// </summary>
        private bool IsTaskPeriodValid(TaskEntity task, int minimumPeriod)
        {
            return task.ScanMode == TaskScanMode.Cyclic
                || (task.Period >= minimumPeriod && task.Period <= CurrentProject.HardwareConfiguration.MaximumTaskPeriod);
        }

        public bool SaveMastTaskCommandCanExecute()
        {
            var mast = CurrentProject.SoftwareConfiguration.MastTask;
            return ApplicationContext.CanEditConfiguration && IsTaskEdited(mast)
                && IsTaskPeriodValid(TasksView.TaskEditorManager.Task, CurrentProject.HardwareConfiguration.MinimumMastTaskPeriod);
        }

        public void SaveMastTaskCommandExecute()
        {
            TasksView.TaskEditorManager.Apply(TransactionManager);
        }

        public bool CancelMastTaskCommandCanExecute()
        {
            return IsTaskEdited(CurrentProject.SoftwareConfiguration.MastTask);
        }

        public void CancelMastTaskCommandExecute()
        {
            TasksView.TaskEditorManager.Cancel();
        }

        public bool SaveFastTaskCommandCanExecute()
        {
            var fast = CurrentProject.SoftwareConfiguration.FastTask;
            var edited = IsTaskEdited(fast) ? TasksView.TaskEditorManager.Task : null;
            return ApplicationContext.CanEditConfiguration && edited != null
                && edited.ScanMode == TaskScanMode.Periodic
                && IsTaskPeriodValid(edited, CurrentProject.HardwareConfiguration.MinimumFastTaskPeriod);
        }

        public void SaveFastTaskCommandExecute()
        {
            TasksView.TaskEditorManager.Apply(TransactionManager);
        }

        public bool CancelFastTaskCommandCanExecute()
        {
            return IsTaskEdited(CurrentProject.SoftwareConfiguration.FastTask);
        }

        public void CancelFastTaskCommandExecute()
        {
            TasksView.TaskEditorManager.Cancel();
        }

        #endregion

        #region Watch lists import/export

        public string WatchlistImportFilePath
        {
            get { return _watchlistImportFilePath; }
            set
            {
                _watchlistImportFilePath = value;
                RaisePropertyChanged("WatchlistImportFilePath");
            }
        }

        public string WatchlistExportDirectory
        {
            get { return _watchlistExportDirectory; }
            set
            {
                _watchlistExportDirectory = value;
                RaisePropertyChanged("WatchlistExportDirectory");
            }
        }

        public bool IncludeWatchlistHeaders { get; set; }

        protected bool ChooseExportDirectoryCommandCanExecute()
        {
            return AttachedView != null;
        }

        protected void ChooseExportDirectoryCommandExecute()
        {
            var directory = AttachedView.GetDirectoryPath();
            if (directory != null)
            {
                WatchlistExportDirectory = directory;
            }
        }

        protected bool ChooseWatchlistImportFilePathCommandCanExecute()
        {
            return AttachedView != null;
        }

        protected void ChooseWatchlistImportFilePathCommandExecute()
        {
            var file = AttachedView.GetFilePath();
            if (file != null)
            {
                WatchlistImportFilePath = file;
            }
        }

        public bool ExportWatchlistCommandCanExecute()
        {
            return !string.IsNullOrEmpty(WatchlistExportDirectory) && Directory.Exists(WatchlistExportDirectory)
                && CurrentProject.SoftwareConfiguration.WatchLists.Count > 0;
        }

        /// <summary>
        /// Writes each watch list to "name.csv" in the export folder, one address per line.
        /// </summary>
        public void ExportWatchlistCommandExecute()
        {
            ExportWatchLists(CurrentProject.SoftwareConfiguration.WatchLists, WatchlistExportDirectory);
            CloseWatchlistCommandExecute();
        }

        /// <summary>
        /// Writes each watch list to "name.csv" in the folder, one address per line.
        /// </summary>
        public void ExportWatchLists(IEnumerable<WatchListEntity> watchListsToExport, string directory)
        {
            foreach (var watchList in watchListsToExport)
            {
                var lines = new List<string>();
                if (IncludeWatchlistHeaders)
                {
                    lines.Add("Address;Symbol");
                }
                lines.AddRange(watchList.Items.Select(i => i.Address + ";" + (i.Symbol ?? string.Empty)));
                File.WriteAllLines(Path.Combine(directory, watchList.Name + ".csv"), lines);
            }
        }

        /// <summary>
        /// Reads the items of a watch list file; lines that are not addresses, such as a header, are skipped.
        /// </summary>
        public static IList<WatchListItemEntity> ReadWatchListItems(string filePath)
        {
            var items = new List<WatchListItemEntity>();
            foreach (var line in File.ReadAllLines(filePath))
            {
                var cells = line.Split(';', ',', '\t');
                if (cells[0].Trim().StartsWith("%"))
                {
                    items.Add(new WatchListItemEntity { Address = cells[0].Trim(), Symbol = cells.Length > 1 ? cells[1].Trim() : null });
                }
            }
            return items;
        }

        public bool ImportWatchlistCommandCanExecute()
        {
            return !string.IsNullOrEmpty(WatchlistImportFilePath) && File.Exists(WatchlistImportFilePath)
                && ApplicationContext.CanEditConfiguration;
        }

        /// <summary>
        /// Adds the file as a watch list named after it (a name taken already gets a number);
        /// lines that are not addresses, such as a header, are skipped. Undo removes it.
        /// </summary>
        public void ImportWatchlistCommandExecute()
        {
            ImportWatchListFile(WatchlistImportFilePath);
            CloseWatchlistCommandExecute();
        }

        /// <summary>
        /// Adds the file as a watch list named after it (a name taken already gets a number). Undo removes it.
        /// </summary>
        public WatchListEntity ImportWatchListFile(string filePath)
        {
            var watchLists = CurrentProject.SoftwareConfiguration.WatchLists;
            var baseName = Path.GetFileNameWithoutExtension(filePath);
            var name = baseName;
            for (int i = 1; watchLists.Any(w => w.Name == name); i++)
            {
                name = baseName + "_" + i;
            }
            var watchList = new WatchListEntity { Name = name };
            foreach (var item in ReadWatchListItems(filePath))
            {
                watchList.Items.Add(item);
            }
            watchLists.Add(watchList);
            TransactionManager.Record(new UndoRedoCommand("Import watch list " + name,
                () => watchLists.Remove(watchList), () => watchLists.Add(watchList)));
            return watchList;
        }

        public bool CloseWatchlistCommandCanExecute()
        {
            return AttachedView != null;
        }

        public void CloseWatchlistCommandExecute()
        {
            if (AttachedView != null)
            {
                AttachedView.CloseCsvView();
            }
        }

        #endregion

        #region Undo / redo

        public bool UndoCommandCanExecute()
        {
            return TransactionManager.CanUndo && ApplicationContext.CanEditConfiguration;
        }

        public void UndoCommandExecute()
        {
            TransactionManager.Undo();
        }

        public bool RedoCommandCanExecute()
        {
            return TransactionManager.CanRedo && ApplicationContext.CanEditConfiguration;
        }

        public void RedoCommandExecute()
        {
            TransactionManager.Redo();
        }

        #endregion

        public void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
                // The chart being edited follows the selected unit.
                if (propertyName == "SelectedPouController")
                {
                    handler(this, new PropertyChangedEventArgs("SelectedGrafcetController"));
                }
            }
        }
    }
}
