using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Workspace view state: memory type and I/O representation shown, quick search, pulse
    /// generator type, properties of a ladder element and closing of the property views.
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        /// <summary>The text part a ladder element is editing (its EditionIndex).</summary>
        public enum LadderPart
        {
            Details = 3,
            NumberOfArray = 4,
            RefTable = 5
        }

        /// <summary>Most property views open side by side.</summary>
        public const int MaxDisplayedViews = 3;

        private string _quickSearch = string.Empty;
        private PtoTypeEnum _selectedPulseGeneratorType;
        private ValueRepresentationTypeEnum _selectedIoRepresentation = ValueRepresentationTypeEnum.Decimal;
        private BasePlcObject _elementPropertiesObject;
        private readonly bool[] _displayedViewInPopup = new bool[MaxDisplayedViews];
        private readonly System.Collections.Generic.List<Tuple<WorkspaceViewType, string>> _displayedViews = new System.Collections.Generic.List<Tuple<WorkspaceViewType, string>>();
        private readonly string[] _viewsTitle = new string[MaxDisplayedViews];
        private readonly MemoryObjectRepresentation _memoryObjectRepresentation = new MemoryObjectRepresentation();
        private int _lastViewClosed = -1;

        /// <summary>Which property views are shown in a popup rather than docked.</summary>
        public bool[] DisplayedViewInPopup
        {
            get { return _displayedViewInPopup; }
        }

        /// <summary>The number of property views open.</summary>
        public int DisplayedViewCount { get; set; }

        /// <summary>The property views open, in order: the view and its help section.</summary>
        public System.Collections.Generic.List<Tuple<WorkspaceViewType, string>> DisplayedViews
        {
            get { return _displayedViews; }
        }

        /// <summary>The title of each open property view, by index.</summary>
        public string[] ViewsTitle
        {
            get { return _viewsTitle; }
        }

        /// <summary>
        /// Opens a property view (cross references, element properties) after those open; a view
        /// open already stays where it is, and with three open the first docked one gives way.
        /// </summary>
        private void OpenPropertyView(WorkspaceViewType viewType, string title)
        {
            if (DisplayedViews.All(v => v.Item1 != viewType))
            {
                if (DisplayedViews.Count == MaxDisplayedViews)
                {
                    var docked = Enumerable.Range(0, MaxDisplayedViews).FirstOrDefault(i => !DisplayedViewInPopup[i]);
                    DisplayedViews.RemoveAt(docked);
                    for (int i = docked; i < MaxDisplayedViews - 1; i++)
                    {
                        DisplayedViewInPopup[i] = DisplayedViewInPopup[i + 1];
                        ViewsTitle[i] = ViewsTitle[i + 1];
                    }
                    DisplayedViewInPopup[MaxDisplayedViews - 1] = false;
                }
                ViewsTitle[DisplayedViews.Count] = title;
                DisplayedViews.Add(Tuple.Create(viewType, CurrentSectionId));
                DisplayedViewCount = DisplayedViews.Count;
                RaisePropertyChanged("Title");
            }
        }

        /// <summary>Index of the property view closed last.</summary>
        public int LastViewClosed
        {
            get { return _lastViewClosed; }
            private set { _lastViewClosed = value; }
        }

        /// <summary>
        /// Selects the first data object whose address or symbol starts with the text.
        /// </summary>
        public string QuickSearch
        {
            get { return _quickSearch; }
            set
            {
                _quickSearch = value ?? string.Empty;
                RaisePropertyChanged("QuickSearch");
                if (_quickSearch.Length == 0)
                {
                    return;
                }

                var match = AllDataObjectsVm.FirstOrDefault(vm => vm.BaseObject != null &&
                    (StartsWith(vm.BaseObject.Address, _quickSearch) || StartsWith(vm.BaseObject.Symbol, _quickSearch)));
                if (match != null)
                {
                    SelectedDataObjects.Clear();
                    SelectedDataObjects.Add(match);
                }
            }
        }

        private static bool StartsWith(string value, string text)
        {
            return value != null && value.StartsWith(text, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The kind of pulse generator the pulse view shows.</summary>
        public PtoTypeEnum SelectedPulseGeneratorType
        {
            get { return _selectedPulseGeneratorType; }
            set
            {
                _selectedPulseGeneratorType = value;
                RaisePropertyChanged("SelectedPulseGeneratorType");
            }
        }

        public MemoryTypeEnum SelectedMemoryType
        {
            get { return MemoryObjectRepresentation.MemoryType; }
        }

        /// <summary>The memory type shown, which the word views follow.</summary>
        public MemoryObjectRepresentation MemoryObjectRepresentation
        {
            get { return _memoryObjectRepresentation; }
        }

        public ValueRepresentationTypeEnum SelectedIoRepresentation
        {
            get { return _selectedIoRepresentation; }
        }

        private ElementProperties.ElementPropertiesController _elementPropertiesController;

        /// <summary>The element properties view's controller, shared by every such view.</summary>
        public ElementProperties.ElementPropertiesController ElementPropertiesController
        {
            get { return _elementPropertiesController ?? (_elementPropertiesController = new ElementProperties.ElementPropertiesController(this)); }
        }

        /// <summary>The object of the ladder element whose properties are shown.</summary>
        public BasePlcObject ElementPropertiesObject
        {
            get { return _elementPropertiesObject; }
        }

        /// <summary>Word views only; another type than the one shown.</summary>
        public bool SelectMemoryTypeCommandCanExecute(MemoryTypeEnum memoryType)
        {
            var wordView = SelectedMappingType == ProgramTreeItemType.ConstantWords || SelectedMappingType == ProgramTreeItemType.MemoryWord;
            return wordView && memoryType != SelectedMemoryType;
        }

        /// <summary>Sets the memory type shown and refreshes the data objects.</summary>
        public void SelectMemoryTypeCommandExecute(MemoryTypeEnum memoryType)
        {
            MemoryObjectRepresentation.MemoryType = memoryType;
            RaisePropertyChanged("SelectedMemoryType");
            UpdateDataObjectsViewModel();
        }

        /// <summary>Word views only: some row was edited.</summary>
        public bool ApplyMemoryEditionCommandCanExecute()
        {
            var wordView = SelectedMappingType == ProgramTreeItemType.ConstantWords || SelectedMappingType == ProgramTreeItemType.MemoryWord;
            return wordView && HasMappingChanges;
        }

        /// <summary>Writes the edited words of the view to their objects (nothing while one is invalid).</summary>
        public void ApplyMemoryEditionCommandExecute()
        {
            ApplyAllCommandExecute(SelectedMappingType);
        }

        public bool SelectIoRepresentationCommandCanExecute(ValueRepresentationTypeEnum representation)
        {
            return representation != _selectedIoRepresentation;
        }

        /// <summary>Sets how the I/O values are written in the grids.</summary>
        public void SelectIoRepresentationCommandExecute(ValueRepresentationTypeEnum representation)
        {
            _selectedIoRepresentation = representation;
            RaisePropertyChanged("SelectedIoRepresentation");
        }

        /// <summary>The parameter is the index of an open property view.</summary>
        public bool CloseViewCommandCanExecute(string viewIndex)
        {
            int index;
            return int.TryParse(viewIndex, out index) && index >= 0 && index < DisplayedViewCount;
        }

        /// <summary>Closes a property view; the views after it move down one index.</summary>
        public void CloseViewCommandExecute(string viewIndex)
        {
            if (!CloseViewCommandCanExecute(viewIndex))
            {
                return;
            }

            LastViewClosed = int.Parse(viewIndex);
            if (LastViewClosed < DisplayedViews.Count)
            {
                DisplayedViews.RemoveAt(LastViewClosed);
                for (int i = LastViewClosed; i < MaxDisplayedViews - 1; i++)
                {
                    ViewsTitle[i] = ViewsTitle[i + 1];
                }
                ViewsTitle[MaxDisplayedViews - 1] = null;
            }
            DisplayedViewCount--;
            RaisePropertyChanged("CloseView");
        }

        /// <summary>Shows the properties of the object of the ladder element selected; none for an operand that names no object.</summary>
        public void ShowElementPropertiesFromLadderCommandExecute()
        {
            var address = SelectedLadderAddress;
            _elementPropertiesObject = address == null ? null : Context.PlcObjects.GetPlcObject(address, false, true);
            RaisePropertyChanged("ElementPropertiesObject");
        }
    }
}
