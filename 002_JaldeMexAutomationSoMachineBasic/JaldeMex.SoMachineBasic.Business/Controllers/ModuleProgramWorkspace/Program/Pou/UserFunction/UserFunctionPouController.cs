using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction
{
    /// <summary>
    /// The controller of a user function. Its properties (name, description, return value,
    /// parameters and local variables) are edited on a working copy, checked, then applied to the
    /// POU as one undoable change ("Properties" is raised) or cancelled.
    /// </summary>
    public class UserFunctionPouController : IlLadderController
    {
        /// <summary>
        /// The compiled types a return value, parameter or variable may take.
        /// </summary>
        public static readonly IList<string> CompiledTypes = new[] { "INT", "DINT", "REAL" };

        private static readonly Regex IdentifierRegex = new Regex("^[A-Za-z_][A-Za-z0-9_]{0,31}$");

        private readonly ObservableCollection<UserFunctionObject> _userFunctionObjects = new ObservableCollection<UserFunctionObject>();
        private readonly ObservableCollection<UserFunctionObject> _returnValues = new ObservableCollection<UserFunctionObject>();
        private string _name;
        private string _description;
        private bool _isModified;
        private bool _isLoading;
        private bool _isSnapshot;

        public UserFunctionPouController()
        {
            Context = SoMachineBasicContext.Instance;
            HookEditedCollection(_userFunctionObjects);
            HookEditedCollection(_returnValues);
        }

        public UserFunctionPouController(UserFunctionPou pou, ITransactionManager transactionManager)
            : this()
        {
            TransactionManager = transactionManager;
            Pou = pou;
        }

        public UserFunctionPou UserFunctionPou
        {
            get { return Pou as UserFunctionPou; }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
                MarkModified();
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
                MarkModified();
            }
        }

        /// <summary>
        /// The parameters and local variables being edited, in declaration order.
        /// </summary>
        public ObservableCollection<UserFunctionObject> UserFunctionObjects
        {
            get { return _userFunctionObjects; }
        }

        /// <summary>
        /// The return value being edited: empty or one item.
        /// </summary>
        public ObservableCollection<UserFunctionObject> ReturnValues
        {
            get { return _returnValues; }
        }

        public bool IsModified
        {
            get { return _isModified; }
            private set
            {
                if (_isModified != value)
                {
                    _isModified = value;
                    RaisePropertyChanged("IsModified");
                }
            }
        }

        /// <summary>
        /// What prevents the edited properties from being applied; null when they are valid.
        /// </summary>
        public virtual string ValidationError
        {
            get
            {
                if (!IsIdentifier(Name))
                {
                    return string.Format("'{0}' is not a valid name: a letter or '_' then up to 31 letters, digits or '_'.", Name);
                }
                var software = Software ?? (Context != null ? Context.CurrentProject.SoftwareConfiguration : null);
                if (software != null && software.UserFunctionPous.Cast<Entities.Program.Pou.PouBase>().Concat(software.UserFunctionBlockPous)
                        .Any(p => p != Pou && string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase)))
                {
                    return string.Format("The name '{0}' is already used by another user function or function block.", Name);
                }
                var badType = ReturnValues.Concat(UserFunctionObjects).FirstOrDefault(o => !CompiledTypes.Contains(o.CompiledType));
                return badType != null ? string.Format("{0} has no valid type.", badType.DisplayedAddress) : null;
            }
        }

        /// <summary>
        /// Reloads the working copy from the POU, dropping the changes not applied.
        /// </summary>
        public virtual void Update()
        {
            _isLoading = true;
            var pou = UserFunctionPou;
            Name = pou != null ? pou.Name : null;
            Description = pou != null ? pou.Description : null;
            Replace(_returnValues, pou != null && pou.ReturnValue != null ? new[] { pou.ReturnValue.Clone() } : new UserFunctionObject[0]);
            Replace(_userFunctionObjects, pou != null ? pou.Parameters.Concat(pou.Variables).Select(o => o.Clone()) : new UserFunctionObject[0]);
            LoadEdited(pou);
            _isLoading = false;
            IsModified = false;
        }

        #region Parameters and variables

        public bool AddNewUserFunctionObjectCanExecute()
        {
            return UserFunctionPou != null && CanEdit;
        }

        /// <summary>
        /// Adds an INT parameter at the next free %PARAMn address.
        /// </summary>
        public void AddNewUserFunctionObjectExecute()
        {
            _userFunctionObjects.Add(new UserFunctionObject
            {
                Type = UserFunctionObjectType.Parameter,
                CompiledType = CompiledTypes[0],
                DisplayedAddress = NextFreeAddress(UserFunctionObjectType.Parameter)
            });
        }

        public bool DeleteUserFunctionObjectCanExecute(string address)
        {
            return CanEdit && Find(address) != null;
        }

        public void DeleteUserFunctionObjectExecute(string address)
        {
            _userFunctionObjects.Remove(Find(address));
        }

        public bool MoveUpUserFunctionObjectCanExecute(string address)
        {
            return CanEdit && _userFunctionObjects.IndexOf(Find(address)) > 0;
        }

        public void MoveUpUserFunctionObjectExecute(string address)
        {
            int index = _userFunctionObjects.IndexOf(Find(address));
            _userFunctionObjects.Move(index, index - 1);
        }

        public bool MoveDoUserFunctionObjectCanExecute(string address)
        {
            var item = Find(address);
            return CanEdit && item != null && _userFunctionObjects.IndexOf(item) < _userFunctionObjects.Count - 1;
        }

        public void MoveDoUserFunctionObjectExecute(string address)
        {
            int index = _userFunctionObjects.IndexOf(Find(address));
            _userFunctionObjects.Move(index, index + 1);
        }

        #endregion

        #region Return value

        public bool AddNewReturnValueCanExecute()
        {
            return UserFunctionPou != null && CanEdit && _returnValues.Count == 0;
        }

        public void AddNewReturnValueExecute()
        {
            _returnValues.Add(new UserFunctionObject
            {
                Type = UserFunctionObjectType.ReturnValue,
                CompiledType = CompiledTypes[0],
                DisplayedAddress = NextFreeAddress(UserFunctionObjectType.ReturnValue)
            });
        }

        public bool DeleteReturnValueCanExecute(int index)
        {
            return CanEdit && index >= 0 && index < _returnValues.Count;
        }

        public void DeleteReturnValueExecute(int index)
        {
            _returnValues.RemoveAt(index);
        }

        #endregion

        #region Apply and cancel

        public bool ApplyUserFunctionPropertiesCanExecute()
        {
            return IsModified && CanEdit && ValidationError == null;
        }

        /// <summary>
        /// Writes the working copy to the POU; with recordUndo, undo puts the former properties back.
        /// </summary>
        public void ApplyUserFunctionPropertiesExecute(bool recordUndo)
        {
            var pou = UserFunctionPou;
            var before = Snapshot(pou);
            SaveEdited(pou);
            var after = Snapshot(pou);
            if (recordUndo && TransactionManager != null)
            {
                TransactionManager.Record(new UndoRedoCommand("Properties of " + pou.Name,
                    () => Restore(before), () => Restore(after)));
            }
            Update();
            RaisePropertyChanged("Properties");
        }

        public bool CancelUserFunctionPropertiesCanExecute()
        {
            return IsModified;
        }

        public void CancelUserFunctionPropertiesExecute()
        {
            Update();
        }

        #endregion

        /// <summary>
        /// The working copy of what a function block adds to a function.
        /// </summary>
        protected virtual void LoadEdited(UserFunctionPou pou)
        {
        }

        /// <summary>
        /// Writes the working copy to the POU.
        /// </summary>
        protected virtual void SaveEdited(UserFunctionPou pou)
        {
            pou.Name = Name;
            pou.Description = Description;
            pou.ReturnValue = _returnValues.Select(o => o.Clone()).FirstOrDefault();
            Replace(pou.Parameters, _userFunctionObjects.Where(o => o.Type == UserFunctionObjectType.Parameter).Select(o => o.Clone()));
            Replace(pou.Variables, _userFunctionObjects.Where(o => o.Type == UserFunctionObjectType.LocalVariable).Select(o => o.Clone()));
        }

        protected static void Replace<T>(ObservableCollection<T> target, IEnumerable<T> items)
        {
            var list = items.ToList();
            target.Clear();
            foreach (var item in list)
            {
                target.Add(item);
            }
        }

        protected static bool IsIdentifier(string name)
        {
            return name != null && IdentifierRegex.IsMatch(name);
        }

        protected override void OnPouChanged()
        {
            // A snapshot only keeps the properties: it does not follow the POU's rungs.
            if (!_isSnapshot)
            {
                base.OnPouChanged();
            }
            Update();
        }

        /// <summary>
        /// Follows a collection of the working copy and the items it holds already.
        /// </summary>
        protected void HookEditedCollection<T>(ObservableCollection<T> collection)
        {
            collection.CollectionChanged += OnEditedCollectionChanged;
            foreach (INotifyPropertyChanged item in collection)
            {
                item.PropertyChanged += OnEditedItemPropertyChanged;
            }
        }

        /// <summary>
        /// Any change to the edited items marks the working copy modified; a parameter turned
        /// into a variable (or back) takes the next free address of its new kind.
        /// </summary>
        protected void OnEditedCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (INotifyPropertyChanged item in e.OldItems)
                {
                    item.PropertyChanged -= OnEditedItemPropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (INotifyPropertyChanged item in e.NewItems)
                {
                    item.PropertyChanged += OnEditedItemPropertyChanged;
                }
            }
            MarkModified();
        }

        private void OnEditedItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = sender as UserFunctionObject;
            if (item != null && e.PropertyName == "Type" && !_isLoading)
            {
                item.DisplayedAddress = NextFreeAddress(item.Type);
            }
            MarkModified();
        }

        /// <summary>
        /// Every edit of the working copy (and its reload) may change what prevents applying it.
        /// </summary>
        protected void MarkModified()
        {
            RaisePropertyChanged("ValidationError");
            if (!_isLoading)
            {
                IsModified = true;
            }
        }

        private UserFunctionObject Find(string address)
        {
            return _userFunctionObjects.FirstOrDefault(o => o.DisplayedAddress == address);
        }

        /// <summary>
        /// %RET for the return value, else the first %PARAMn or %VARn not used yet.
        /// </summary>
        private string NextFreeAddress(UserFunctionObjectType type)
        {
            if (type == UserFunctionObjectType.ReturnValue)
            {
                return "%RET";
            }
            var prefix = type == UserFunctionObjectType.Parameter ? "%PARAM" : "%VAR";
            int index = 0;
            while (_userFunctionObjects.Any(o => o.DisplayedAddress == prefix + index))
            {
                index++;
            }
            return prefix + index;
        }

        /// <summary>
        /// A saved copy of the POU's properties that Restore puts back.
        /// </summary>
        private object Snapshot(UserFunctionPou pou)
        {
            var copy = (UserFunctionPouController)Activator.CreateInstance(GetType());
            copy._isSnapshot = true;
            copy.Pou = pou;
            return copy;
        }

        private void Restore(object snapshot)
        {
            var copy = (UserFunctionPouController)snapshot;
            copy.SaveEdited((UserFunctionPou)copy.Pou);
            Update();
            RaisePropertyChanged("Properties");
        }
    }
}
