using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// An edited copy of a program object's configuration: the values change here, are checked
    /// by <see cref="Validate"/>, and only Apply writes them to the object; Cancel reads them back.
    /// The symbol and comment are edited the same way.
    /// </summary>
    public abstract class DataConfigurationViewModelBase<T> : ViewModelBase, IDataConfigurationViewModel, IDataErrorInfo where T : BasePlcObject
    {
        public const int MaxSymbolLength = 32;

        private static readonly Regex SymbolPattern = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        protected DataConfigurationViewModelBase(T baseObject)
        {
            Object = baseObject;
            Object.PropertyChanged += OnObjectPropertyChanged;
        }

        public T Object { get; private set; }

        public BasePlcObject BaseObject
        {
            get { return Object; }
        }

        public IDataConfigurationViewModel ConcreteViewModel
        {
            get { return this; }
        }

        public string Address
        {
            get { return Object.Address; }
        }

        public int Index
        {
            get { return Object.Index; }
        }

        public string Symbol
        {
            get { return Get("Symbol", Object.Symbol); }
            set { Set("Symbol", value, Object.Symbol); }
        }

        public string Comment
        {
            get { return Get("Comment", Object.Comment); }
            set { Set("Comment", value, Object.Comment); }
        }

        /// <summary>
        /// The objects whose symbols a new symbol must differ from (null: no check of uniqueness).
        /// </summary>
        public IEnumerable<BasePlcObject> SymbolScope { get; set; }

        public virtual bool IsEditableOnline
        {
            get { return true; }
        }

        public bool DeepDirty
        {
            get { return _values.Count > 0; }
        }

        public bool IsValid
        {
            get { return string.IsNullOrEmpty(Error); }
        }

        /// <summary>
        /// The first fault of the edited values, or null.
        /// </summary>
        public string Error
        {
            get
            {
                foreach (var name in new List<string>(_values.Keys))
                {
                    var error = this[name];
                    if (error != null)
                    {
                        return error;
                    }
                }
                return this[string.Empty];
            }
        }

        public string this[string columnName]
        {
            get
            {
                return (columnName == "Symbol" || columnName == string.Empty ? ValidateSymbol() : null)
                    ?? Validate(columnName);
            }
        }

        /// <summary>
        /// Writes the edited values to the object when they are all valid.
        /// </summary>
        public bool Apply()
        {
            if (!IsValid)
            {
                return false;
            }
            Store();
            _values.Clear();
            OnPropertyChanged("DeepDirty");
            return true;
        }

        public void Cancel()
        {
            _values.Clear();
            OnPropertyChanged(null);
        }

        public void SaveCurrentViewModel()
        {
            Apply();
        }

        public void CleanCurrentViewModel()
        {
            Cancel();
        }

        public virtual bool HasCopyableConfiguration
        {
            get { return false; }
        }

        public bool CopyConfigurationFrom(IDataConfigurationViewModel source)
        {
            var other = source as DataConfigurationViewModelBase<T>;
            if (!HasCopyableConfiguration || other == null || other == this || other.GetType() != GetType())
            {
                return false;
            }
            CopyConfiguration(other);
            return true;
        }

        /// <summary>
        /// Sets the settings of another row of the same kind as edits of this one.
        /// </summary>
        protected virtual void CopyConfiguration(DataConfigurationViewModelBase<T> source)
        {
            throw new InvalidOperationException(GetType().Name + " has no configuration to copy.");
        }

        public void UnsubscribeEvent()
        {
            Object.PropertyChanged -= OnObjectPropertyChanged;
        }

        /// <summary>
        /// The fault of one edited property (or of them all for an empty name), or null.
        /// </summary>
        protected virtual string Validate(string propertyName)
        {
            return null;
        }

        /// <summary>
        /// Writes the edited values to the object: the base writes the symbol and comment, derived
        /// view models add their own values.
        /// </summary>
        protected virtual void Store()
        {
            Object.Symbol = Symbol;
            Object.Comment = Comment;
        }

        /// <summary>
        /// A symbol is empty, or an identifier of at most 32 characters that no other object of
        /// the scope holds (case ignored).
        /// </summary>
        private string ValidateSymbol()
        {
            var symbol = Symbol;
            if (!IsEdited("Symbol") || string.IsNullOrEmpty(symbol))
            {
                return null;
            }
            if (symbol.Length > MaxSymbolLength || !SymbolPattern.IsMatch(symbol))
            {
                return string.Format("\"{0}\" is not a valid symbol.", symbol);
            }
            if (SymbolScope != null && SymbolScope.Any(o => o != Object && string.Equals(o.Symbol, symbol, StringComparison.OrdinalIgnoreCase)))
            {
                return string.Format("The symbol \"{0}\" is already used.", symbol);
            }
            return null;
        }

        protected bool IsEdited(string propertyName)
        {
            return _values.ContainsKey(propertyName);
        }

        protected TValue Get<TValue>(string propertyName, TValue objectValue)
        {
            object value;
            return _values.TryGetValue(propertyName, out value) ? (TValue)value : objectValue;
        }

        protected void Set<TValue>(string propertyName, TValue value, TValue objectValue)
        {
            if (EqualityComparer<TValue>.Default.Equals(value, objectValue))
            {
                _values.Remove(propertyName);
            }
            else
            {
                _values[propertyName] = value;
            }
            OnPropertyChanged(propertyName);
            OnPropertyChanged("DeepDirty");
        }

        private void OnObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || !_values.ContainsKey(e.PropertyName))
            {
                OnPropertyChanged(e.PropertyName);
            }
        }
    }
}
