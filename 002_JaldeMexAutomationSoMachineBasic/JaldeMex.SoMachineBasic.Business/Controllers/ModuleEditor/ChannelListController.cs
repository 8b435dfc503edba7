/*
 * Base class for editors that list a device's I/O objects as view models, each tracking its own
 * modified and valid state. The apply and cancel commands work either on every item or on the
 * selected one. After an apply, HardwareErrorManagementService is refreshed so the hardware errors
 * follow the new settings. Copy stores the selected view model in a static field, and paste calls
 * CopyFrom on the current selection with it. IsBehindBusCoupler checks the project's controller in
 * the catalogue.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// Base of the editors of a list of I/O objects of a device: edits are kept in the view
    /// models until applied (all or the selected one) or cancelled; the settings of the selected
    /// object can be copied and pasted on another one.
    /// </summary>
    public abstract class ChannelListController<TViewModel> : ModuleEditorController where TViewModel : DataObjectViewModel
    {
        /// <summary>
        /// A static field in a generic class exists once per TViewModel, so a copy made in one
        /// editor can be pasted in any editor of the same type. It holds the view model itself, so
        /// edits made to the source after copying also change what gets pasted.
        /// </summary>
        private static TViewModel _copiedConfiguration;
        private TViewModel _selectedDataObjectVm;
        private ICommand _copyConfigurationCommand;
        private ICommand _pasteConfigurationCommand;

        protected ChannelListController(DeviceObject source, IEnumerable<TViewModel> items)
        {
            Source = source;
            // The given sequence is enumerated once here into a new collection.
            Items = new ObservableCollection<TViewModel>(items);
        }

        public DeviceObject Source { get; private set; }

        /// <summary>
        /// The device is an expansion of a bus coupler rather than of a controller: its I/O then
        /// also have a network address.
        /// </summary>
        public bool IsBehindBusCoupler
        {
            get
            {
                // A missing project or hardware configuration leaves plc null, and the result is
                // then false.
                var plc = CurrentProject == null || CurrentProject.HardwareConfiguration == null ? null : CurrentProject.HardwareConfiguration.Plc;
                // The result is false for the CPU itself and for devices that are not among the
                // extensions. A Source that is not a ModuleExtensionObject is passed to Contains
                // as null.
                if (plc == null || plc.Cpu == null || plc.Cpu == Source || !plc.Extensions.Contains(Source as ModuleExtensionObject))
                {
                    return false;
                }
                var head = ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(plc.Cpu.Reference);
                // Only the catalogue family exactly "BusCoupler" counts. A head with no catalogue
                // item gives false.
                return head != null && head.Family == "BusCoupler";
            }
        }

        public ObservableCollection<TViewModel> Items { get; private set; }

        public TViewModel SelectedDataObjectVm
        {
            get { return _selectedDataObjectVm; }
            set
            {
                // There is no equality check, so every set raises the notification, even when the
                // same item is set again.
                _selectedDataObjectVm = value;
                RaisePropertyChanged("SelectedDataObjectVm");
            }
        }

        public ICommand CopyConfigurationCommand
        {
            get
            {
                // The command is created on first access and reused after that. It can run only
                // while an item is selected.
                return _copyConfigurationCommand ?? (_copyConfigurationCommand = new RelayCommand(
                    () => _copiedConfiguration = SelectedDataObjectVm, () => SelectedDataObjectVm != null));
            }
        }

        public ICommand PasteConfigurationCommand
        {
            get
            {
                // Paste is disabled when nothing is selected, when nothing has been copied, or
                // when the copied item is the selection itself.
                return _pasteConfigurationCommand ?? (_pasteConfigurationCommand = new RelayCommand(
                    () => SelectedDataObjectVm.CopyFrom(_copiedConfiguration),
                    () => SelectedDataObjectVm != null && _copiedConfiguration != null && _copiedConfiguration != SelectedDataObjectVm));
            }
        }

        /// <summary>
        /// Edits can be applied when some object changed and every object is valid.
        /// </summary>
        public virtual bool ApplyAllCommandCanExecute()
        {
            // Validity is checked on every item, not only the modified ones. For example, with two
            // modified valid items and one unmodified invalid item, apply is disabled.
            return Items.Any(i => i.IsModified) && Items.All(i => i.IsValid);
        }

        public virtual void ApplyAllCommandExecute()
        {
            // Only modified items are applied, and the refresh runs once after the loop.
            foreach (var item in Items.Where(i => i.IsModified))
            {
                item.Apply();
            }
            HardwareErrorManagementService.Instance.Refresh();
        }

        public bool CancelAllCommandCanExecute()
        {
            return Items.Any(i => i.IsModified);
        }

        public void CancelAllCommandExecute()
        {
            // Every item is cancelled, whether or not it was modified.
            foreach (var item in Items)
            {
                item.Cancel();
            }
        }

        public bool ApplySelectedCommandCanExecute()
        {
            return SelectedDataObjectVm != null && SelectedDataObjectVm.IsModified && SelectedDataObjectVm.IsValid;
        }

        public void ApplySelectedCommandExecute()
        {
            // There is no null check here. This relies on ApplySelectedCommandCanExecute having
            // required a selection.
            SelectedDataObjectVm.Apply();
            HardwareErrorManagementService.Instance.Refresh();
        }

        public bool CancelSelectedCommandCanExecute()
        {
            return SelectedDataObjectVm != null && SelectedDataObjectVm.IsModified;
        }

        public void CancelSelectedCommandExecute()
        {
            SelectedDataObjectVm.Cancel();
        }
    }
}
