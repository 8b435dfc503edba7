/*
 * Wraps a user function block's template so that it can be edited through the view model of its
 * internal block. Every validation, dirty state, error and change notification is taken from the
 * concrete view model. The template is only reported as the base object and as the source of the
 * tree item type. When no concrete view model is given, the wrapper acts as a valid, clean,
 * read-only entry: it has no error, Apply returns false, and Cancel does nothing.
 */
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The configuration of a block declared in a user function block: the view model of its
    /// internal block (timer, counter...) is edited; the template itself is the object saved.
    /// </summary>
    public class TemplateFunctionBlockConfigurationViewModel : IDataConfigurationViewModel
    {
        /// <summary>
        /// Reported as BaseObject, so the object handed back to the caller is the template, even
        /// though the edits go through _concrete.
        /// </summary>
        private readonly TemplateFunctionBlock _template;
        /// <summary>
        /// May be null; every member below checks for that before delegating.
        /// </summary>
        private readonly IDataConfigurationViewModel _concrete;

        public TemplateFunctionBlockConfigurationViewModel(TemplateFunctionBlock template, IDataConfigurationViewModel concreteViewModel)
        {
            _template = template;
            _concrete = concreteViewModel;
        }

        public BasePlcObject BaseObject
        {
            get { return _template; }
        }

        public IDataConfigurationViewModel ConcreteViewModel
        {
            get { return _concrete; }
        }

        /// <summary>The tree item type of the template's kind of block, or None.</summary>
        public ProgramTreeItemType ItemType
        {
            get
            {
                ProgramTreeItemType type;
                // Maps the template's block kind through the helper and falls back to None when
                // the kind has no tree item type.
                return ProgramTreeItemTypeHelper.TryGetTreeItemType(_template.Type, out type) ? type : ProgramTreeItemType.None;
            }
        }

        public bool IsEditableOnline
        {
            get { return _concrete != null && _concrete.IsEditableOnline; }
        }

        public bool DeepDirty
        {
            get { return _concrete != null && _concrete.DeepDirty; }
        }

        public bool IsValid
        {
            // A missing concrete view model counts as valid, so it never blocks saving.
            get { return _concrete == null || _concrete.IsValid; }
        }

        public string Error
        {
            get { return _concrete == null ? null : _concrete.Error; }
        }

        /// <summary>The fault of a column of the internal block, or null.</summary>
        public string this[string columnName]
        {
            get { return _concrete == null ? null : _concrete[columnName]; }
        }

        /// <summary>The changes of the internal block's view model.</summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Handlers are attached straight to the concrete view model, so the sender they
            // receive is that view model, not this wrapper. A handler added while _concrete is
            // null is dropped.
            add
            {
                if (_concrete != null)
                {
                    _concrete.PropertyChanged += value;
                }
            }
            remove
            {
                if (_concrete != null)
                {
                    _concrete.PropertyChanged -= value;
                }
            }
        }

        public bool Apply()
        {
            return _concrete != null && _concrete.Apply();
        }

        public void Cancel()
        {
            if (_concrete != null)
            {
                _concrete.Cancel();
            }
        }

        public void SaveCurrentViewModel()
        {
            // Apply's result is discarded; a failed apply is not reported to the caller of this
            // method.
            Apply();
        }

        public void CleanCurrentViewModel()
        {
            Cancel();
        }

        public void UnsubscribeEvent()
        {
            if (_concrete != null)
            {
                _concrete.UnsubscribeEvent();
            }
        }

        public bool HasCopyableConfiguration
        {
            // A template's configuration is never offered for copying, and CopyConfigurationFrom
            // below refuses every source.
            get { return false; }
        }

        public bool CopyConfigurationFrom(IDataConfigurationViewModel source)
        {
            return false;
        }
    }
}
