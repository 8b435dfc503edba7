using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The shown state of a rung: its displayed name and its online-change state.
    /// </summary>
    public class RungViewModel : INotifyPropertyChanged
    {
        private readonly RungEntity _entity;
        private string _prefix = "Rung";
        private bool _hasPendingChanges;
        private bool _hasInvalidChanges;

        public RungViewModel(RungEntity entity)
        {
            _entity = entity;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Occurs when the prefix of the displayed name has changed.
        /// </summary>
        public event EventHandler RungPrefixChanged;

        public string Prefix
        {
            get { return _prefix; }
            set
            {
                if (_prefix == value) return;
                _prefix = value;
                OnPropertyChanged("Prefix");
                OnPropertyChanged("DisplayedName");
                var handler = RungPrefixChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets the name shown for the rung: prefix and index, then its name if it has one.
        /// </summary>
        public string DisplayedName
        {
            get
            {
                string indexed = _prefix + _entity.RungIndex;
                return string.IsNullOrEmpty(_entity.Name) ? indexed : indexed + " - " + _entity.Name;
            }
        }

        /// <summary>
        /// Gets or sets whether the rung was changed online and the change is not sent yet.
        /// </summary>
        public bool HasPendingChanges
        {
            get { return _hasPendingChanges; }
            set { if (_hasPendingChanges != value) { _hasPendingChanges = value; OnPropertyChanged("HasPendingChanges"); } }
        }

        /// <summary>
        /// Gets or sets whether the rung's online change does not validate and cannot be sent.
        /// </summary>
        public bool HasInvalidChanges
        {
            get { return _hasInvalidChanges; }
            set { if (_hasInvalidChanges != value) { _hasInvalidChanges = value; OnPropertyChanged("HasInvalidChanges"); } }
        }

        private void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
