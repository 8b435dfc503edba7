using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// An edited copy of the settings of one I/O object; Apply writes it to the object, Cancel
    /// reads it back.
    /// </summary>
    public abstract class DataObjectViewModel : ViewModelBase
    {
        private string _symbol;
        private bool _isModified;

        protected DataObjectViewModel(IoObject baseObject)
        {
            BaseObject = baseObject;
        }

        public IoObject BaseObject { get; private set; }

        public string Address
        {
            get { return BaseObject.Address; }
        }

        /// <summary>
        /// The program uses the object.
        /// </summary>
        public bool Used
        {
            get { return BaseObject.Usages.Count > 0; }
        }

        public string Symbol
        {
            get { return _symbol; }
            set { Set(ref _symbol, value, "Symbol"); }
        }

        public bool IsModified
        {
            get { return _isModified; }
            private set
            {
                _isModified = value;
                OnPropertyChanged("IsModified");
            }
        }

        /// <summary>
        /// The object's own settings were edited since the last apply, cancel or clean.
        /// </summary>
        public bool Dirty
        {
            get { return IsModified; }
        }

        /// <summary>
        /// The object or one of its sub-settings (for example the advanced settings of an
        /// assistant) has pending edits.
        /// </summary>
        public virtual bool DeepDirty
        {
            get { return IsModified; }
        }

        /// <summary>
        /// Keeps the edited values but no longer counts them as pending.
        /// </summary>
        public void SetClean()
        {
            IsModified = false;
        }

        /// <summary>
        /// The edited values are acceptable.
        /// </summary>
        public virtual bool IsValid
        {
            get { return true; }
        }

        public void Apply()
        {
            BaseObject.Symbol = Symbol;
            Store();
            IsModified = false;
        }

        public void Cancel()
        {
            _symbol = BaseObject.Symbol;
            Load();
            IsModified = false;
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Takes the settings (not the address nor the symbol) of another object of the same kind.
        /// </summary>
        public abstract void CopyFrom(DataObjectViewModel other);

        protected abstract void Load();

        protected abstract void Store();

        protected void Set<T>(ref T field, T value, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                IsModified = true;
                OnPropertyChanged(propertyName);
            }
        }
    }
}
