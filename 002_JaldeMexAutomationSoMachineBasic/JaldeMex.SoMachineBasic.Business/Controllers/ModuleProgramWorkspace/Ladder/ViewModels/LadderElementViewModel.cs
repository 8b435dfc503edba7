using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// One element of a ladder rung as the editor shows it: its entity, its cell and its
    /// editing state (selected, floating while dragged, validated once dropped).
    /// </summary>
    public class LadderElementViewModel : INotifyPropertyChanged
    {
        private bool _isSelected;
        private bool _isFloating;
        private bool _isValidated;
        private Connections _temporaryConnection;
        private Connections _initialConnection;

        public LadderElementViewModel(LadderEntity entity, IRungController parentRung)
        {
            Entity = entity;
            ParentRung = parentRung;
            _isValidated = true;
            entity.PropertyChanged += (s, e) => OnPropertyChanged(e.PropertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Makes the view model that suits the element: contacts and coils follow the PLC object
        /// of their operand.
        /// </summary>
        public static LadderElementViewModel Create(LadderEntity entity, IRungController parentRung)
        {
            if (ProgramElementTypeHelper.IsContact(entity.ElementType) || ProgramElementTypeHelper.IsCoil(entity.ElementType))
            {
                return new LadderContactOrCoilViewModel(entity, parentRung);
            }
            if (ProgramElementTypeHelper.IsFunctionBlock(entity.ElementType))
                return new LadderFunctionBlockViewModel(entity, parentRung);
            switch (entity.ElementType)
            {
                case ProgramElementTypes.CompareOperation:
                case ProgramElementTypes.Comparator:
                    return new LadderComparatorViewModel(entity, parentRung);
                case ProgramElementTypes.Operation:
                case ProgramElementTypes.LadderProgramOperationBlock:
                    return new LadderOperatorViewModel(entity, parentRung);
                case ProgramElementTypes.For:
                    return new LadderForViewModel(entity, parentRung);
            }
            return new LadderElementViewModel(entity, parentRung);
        }

        public LadderEntity Entity { get; private set; }

        public IRungController ParentRung { get; private set; }

        /// <summary>
        /// Note printed under the element in the project report; empty when it has none.
        /// </summary>
        public string ReportFootnote { get; set; }

        public ProgramElementTypes ElementType
        {
            get { return Entity.ElementType; }
        }

        public int Row
        {
            get { return Entity.Row; }
            set { Entity.Row = value; }
        }

        public int Column
        {
            get { return Entity.Column; }
            set { Entity.Column = value; }
        }

        public Connections Connections
        {
            get { return Entity.Connections; }
            set { Entity.Connections = value; }
        }

        /// <summary>
        /// The operand (address or symbol) of a contact or coil; a change on a placed element is
        /// recorded for undo by the rung.
        /// </summary>
        public string Descriptor
        {
            get { return Entity.Descriptor; }
            set
            {
                var old = Entity.Descriptor;
                Entity.Descriptor = value;
                var rung = ParentRung as RungController;
                if (rung != null && old != value && IsValidated && !IsFloating)
                {
                    rung.Record("Edit operand", () => Entity.Descriptor = old, () => Entity.Descriptor = value);
                }
            }
        }

        /// <summary>Connections shown while a wire is being drawn, not yet applied.</summary>
        public Connections VirtualConnections { get; set; }

        public int Width
        {
            get { return ProgramElementTypeHelper.GetWidth(ElementType); }
        }

        public int Height
        {
            get { return ProgramElementTypeHelper.GetHeight(ElementType); }
        }

        public bool IsContact
        {
            get { return ProgramElementTypeHelper.IsContact(ElementType); }
        }

        public bool IsCoil
        {
            get { return ProgramElementTypeHelper.IsCoil(ElementType); }
        }

        /// <summary>Final elements (coils, jumps, returns) end the rung on the right.</summary>
        public bool IsFinal
        {
            get { return ProgramElementTypeHelper.IsAction(ElementType); }
        }

        public bool IsConnector
        {
            get { return ProgramElementTypeHelper.IsConnector(ElementType); }
        }

        public bool IsVertical
        {
            get { return ElementType == ProgramElementTypes.LadderProgramVerticalLink; }
        }

        public bool IsEmpty
        {
            get { return ProgramElementTypeHelper.IsEmpty(ElementType); }
        }

        public bool IsFunctionBlock
        {
            get { return ProgramElementTypeHelper.IsFunctionBlock(ElementType); }
        }

        public bool IsComparator
        {
            get { return ElementType == ProgramElementTypes.CompareOperation || ElementType == ProgramElementTypes.Comparator; }
        }

        public bool IsOperator
        {
            get { return ElementType == ProgramElementTypes.Operation || ElementType == ProgramElementTypes.LadderProgramOperationBlock; }
        }

        /// <summary>
        /// Which text of the element is being typed: 0 none, 1 a contact's variable, 2 a coil's
        /// variable, 3 a block's name.
        /// </summary>
        public int EditionIndex
        {
            get { return _editionIndex; }
            set { if (_editionIndex != value) { _editionIndex = value; OnPropertyChanged("EditionIndex"); } }
        }
        private int _editionIndex;

        /// <summary>
        /// The cell of the selection box inside the element, counted from its first column and
        /// row; -1 when the element shows no selection box.
        /// </summary>
        public int SelectionPositionColumn
        {
            get { return _selectionPositionColumn; }
            set { if (_selectionPositionColumn != value) { _selectionPositionColumn = value; OnPropertyChanged("SelectionPositionColumn"); } }
        }
        private int _selectionPositionColumn = -1;

        public int SelectionPositionRow
        {
            get { return _selectionPositionRow; }
            set { if (_selectionPositionRow != value) { _selectionPositionRow = value; OnPropertyChanged("SelectionPositionRow"); } }
        }
        private int _selectionPositionRow = -1;

        /// <summary>Elements that open a rung on the left rail (its label, its LD edge).</summary>
        public bool IsStartElement
        {
            get { return ElementType == ProgramElementTypes.SetLabel || ElementType == ProgramElementTypes.RungLdEdge; }
        }

        /// <summary>Elements of the rung's read-only last column: a Grafcet transition, an HMI panel.</summary>
        public bool IsReadOnlyItem
        {
            get { return ElementType == ProgramElementTypes.Transition || ElementType == ProgramElementTypes.PanelHmi; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { if (_isSelected != value) { _isSelected = value; OnPropertyChanged("IsSelected"); } }
        }

        /// <summary>True while a floating element of its rung covers it: it is dimmed and takes no click.</summary>
        public bool IsStacked
        {
            get { return _isStacked; }
            set { if (_isStacked != value) { _isStacked = value; OnPropertyChanged("IsStacked"); } }
        }
        private bool _isStacked;

        /// <summary>True while the element follows the mouse and is not yet placed.</summary>
        public bool IsFloating
        {
            get { return _isFloating; }
            set
            {
                if (_isFloating == value) return;
                // The cell the element leaves when it starts floating, to go back to on cancel.
                if (value) BackupPosition = new LadderCell { Row = Row, Column = Column };
                _isFloating = value;
                OnPropertyChanged("IsFloating");
            }
        }

        /// <summary>The cell the element had before it floated; row and column -1 for an element new to the rung.</summary>
        public LadderCell BackupPosition { get; set; }

        public bool IsValidated
        {
            get { return _isValidated; }
            set { if (_isValidated != value) { _isValidated = value; OnPropertyChanged("IsValidated"); } }
        }

        /// <summary>Keeps the connections the element had before a branch preview changed them.</summary>
        public void StoreTemporaryConnection()
        {
            _temporaryConnection = Connections;
        }

        public Connections TemporaryConnection
        {
            get { return _temporaryConnection; }
        }

        /// <summary>Keeps the connections the element had when a drag started.</summary>
        public void StoreInitialConnection()
        {
            _initialConnection = Connections;
        }

        public Connections InitialConnection
        {
            get { return _initialConnection; }
        }

        protected void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
