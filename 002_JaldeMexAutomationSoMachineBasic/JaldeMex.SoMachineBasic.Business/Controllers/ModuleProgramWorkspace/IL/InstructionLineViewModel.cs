using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL
{
    /// <summary>
    /// One IL line of a rung as the editor shows it: its text, its number in the rung and its
    /// editing state.
    /// </summary>
    public class InstructionLineViewModel : INotifyPropertyChanged
    {
        private int _serialNumber;
        private bool _isSelected;
        private bool _isEditing;
        private bool _isEditingComment;

        public InstructionLineViewModel(InstructionLineEntity entity, IRungController parentRung)
        {
            Entity = entity;
            ParentRung = parentRung;
            entity.PropertyChanged += (s, e) => OnPropertyChanged(e.PropertyName == "InstructionLine" ? "InstText" : e.PropertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public InstructionLineEntity Entity { get; private set; }

        public IRungController ParentRung { get; private set; }

        /// <summary>The instruction typed on the line; a change is recorded for undo by the rung.</summary>
        public string InstText
        {
            get { return Entity.InstructionLine; }
            set { SetRecorded("Edit IL line", Entity.InstructionLine, value, v => Entity.InstructionLine = v); }
        }

        /// <summary>The comment typed on the line; a change is recorded for undo by the rung.</summary>
        public string Comment
        {
            get { return Entity.Comment; }
            set { SetRecorded("Edit IL comment", Entity.Comment, value, v => Entity.Comment = v); }
        }

        private void SetRecorded(string description, string old, string value, System.Action<string> set)
        {
            if (old == value)
            {
                return;
            }
            set(value);
            var rung = ParentRung as RungController;
            if (rung != null)
            {
                rung.Record(description, () => set(old), () => set(value));
            }
        }

        /// <summary>The text with the '!' token separators taken out.</summary>
        public string SourceWithoutSeparators
        {
            get { return (InstText ?? string.Empty).Replace("!", string.Empty); }
        }

        /// <summary>Position of the line in its rung, from 0.</summary>
        public int SerialNumber
        {
            get { return _serialNumber; }
            set { if (_serialNumber != value) { _serialNumber = value; OnPropertyChanged("SerialNumber"); } }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { if (_isSelected != value) { _isSelected = value; OnPropertyChanged("IsSelected"); } }
        }

        public bool IsEditing
        {
            get { return _isEditing; }
            set { if (_isEditing != value) { _isEditing = value; OnPropertyChanged("IsEditing"); } }
        }

        public bool IsEditingComment
        {
            get { return _isEditingComment; }
            set { if (_isEditingComment != value) { _isEditingComment = value; OnPropertyChanged("IsEditingComment"); } }
        }

        /// <summary>A paste goes above this line.</summary>
        public bool InsertAbove { get; set; }

        /// <summary>A paste goes below this line.</summary>
        public bool InsertBelow { get; set; }

        private void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
