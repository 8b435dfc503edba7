using System;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou
{
    /// <summary>
    /// The name of a unit as the program tree and the editors change it. A new name is trimmed;
    /// it is refused while the unit is locked or when another unit of the program has it
    /// already (letters compared without case). An empty name is allowed: the unit is then
    /// shown by its number. A rename is recorded for undo.
    /// </summary>
    public class PouViewModel : INotifyPropertyChanged
    {
        private readonly PouController _pouController;

        public PouViewModel(PouController pouController)
        {
            _pouController = pouController;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return _pouController.Pou != null ? _pouController.Pou.Name : null; }
            set
            {
                var pou = _pouController.Pou;
                var newName = (value ?? string.Empty).Trim();
                var oldName = pou.Name;
                if (newName != (oldName ?? string.Empty) && IsNameAllowed(newName))
                {
                    Rename(newName);
                    if (_pouController.TransactionManager != null)
                    {
                        _pouController.TransactionManager.Record(new UndoRedoCommand("Rename " + oldName,
                            () => Rename(oldName), () => Rename(newName)));
                    }
                }
                else
                {
                    // The tree shows the name kept.
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>True while the unit's name is being typed.</summary>
        public bool IsPouNameChanging
        {
            get { return _isPouNameChanging; }
            set { if (_isPouNameChanging != value) { _isPouNameChanging = value; OnPropertyChanged("IsPouNameChanging"); } }
        }
        private bool _isPouNameChanging;

        /// <summary>True while the unit's comment is being typed.</summary>
        public bool IsPouCommentChanging
        {
            get { return _isPouCommentChanging; }
            set { if (_isPouCommentChanging != value) { _isPouCommentChanging = value; OnPropertyChanged("IsPouCommentChanging"); } }
        }
        private bool _isPouCommentChanging;

        public bool IsNameAllowed(string name)
        {
            if (_pouController.IsLocked)
            {
                return false;
            }
            var software = _pouController.Software;
            return name.Length == 0 || software == null
                || !software.Pous.Any(p => p != _pouController.Pou && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private void Rename(string name)
        {
            _pouController.Pou.Name = name;
            OnPropertyChanged("Name");
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
