using System;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioningTree;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree
{
    /// <summary>
    /// Class of the Commissioning tree presenter. 
    /// </summary>
    public class ModuleCommissioningTreePresenter : ModuleCommissioningTreeController
    {
        /// <summary>
        /// Represents the collection of the tree view items
        /// </summary>
        private readonly ObservableCollection<CommissioningTreeItemViewModel> _itemsList;

        /// <summary>
        /// Represents the commissioning root item in list
        /// </summary>
        private readonly CommissioningTreeItemViewModel _commissioningItem;

        /// <summary>
        /// Represents the selected item of the tree view.
        /// </summary>
        private CommissioningTreeItemViewModel _selectedItem;

        public ObservableCollection<CommissioningTreeItemViewModel> ItemsList
        {
            get
            {
                return _itemsList;
            }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public CommissioningTreeItemViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                // Reassigning the same item is ignored, which stops the publish and handler from
                // looping when the handler sets the selection again.
                if (value != _selectedItem)
                {
                    _selectedItem = value;
                    RaisePropertyChanged("SelectedItem");
                    // Clearing the selection to null raises the property change but publishes
                    // nothing.
                    if (_selectedItem != null)
                    {
                        // Notify view for the new selection
                        var commissioningTreeSelectionChangeEventArgs = new CommissioningTreeSelectionChangeEventArgs { CommissioningTreeItemType = _selectedItem.Type };
                        
                        // Request Modules presenters to update the current view
                        PresenterHelper.Publish<CommissioningTreeSelectionChangeEvent, CommissioningTreeSelectionChangeEventArgs>(commissioningTreeSelectionChangeEventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleCommissioningTreePresenter"/> class.
        /// </summary>
        public ModuleCommissioningTreePresenter()
        {
            _itemsList = new ObservableCollection<CommissioningTreeItemViewModel>();

            // The root has type None, which the item view model never lets become selected, so it
            // acts only as a header.
            _commissioningItem = new CommissioningTreeItemViewModel(LocalizationResources.headerCommissioning, CommissioningTreeItemType.None, "Commissioning");
            _itemsList.Add(_commissioningItem);

            // Children are added in the order they are shown in the tree.
            var connectionItem = new CommissioningTreeItemViewModel(LocalizationResources.headerConnection, CommissioningTreeItemType.Connection, "Connect");
            _commissioningItem.Children.Add(connectionItem);

            var firmwareUpdateItem = new CommissioningTreeItemViewModel(LocalizationResources.headerFirmwareUpdate, CommissioningTreeItemType.FirmwareUpdate, "ControllerUpdate");
            _commissioningItem.Children.Add(firmwareUpdateItem);

            var memoryManagementItem = new CommissioningTreeItemViewModel(LocalizationResources.headerMenuMemoryManagement, CommissioningTreeItemType.MemoryManagement, "MemoryManagement");
            _commissioningItem.Children.Add(memoryManagementItem);

            var checkPlcItem = new CommissioningTreeItemViewModel(LocalizationResources.headerMenuCheckPlc, CommissioningTreeItemType.CheckPlc, "CheckPlc");
            _commissioningItem.Children.Add(checkPlcItem);

            var rtcTimeItem = new CommissioningTreeItemViewModel(LocalizationResources.headerMenuRtcTime, CommissioningTreeItemType.RtcTime, "RtcTime");
            _commissioningItem.Children.Add(rtcTimeItem);

            // Setting SelectedItem publishes the selection event before the subscription below
            // exists, so this presenter's own handler does not see the initial selection.
            SelectedItem = connectionItem;            
            // IsSelected is set separately because SelectedItem alone only raises a property
            // change and does not mark the node in the tree.
            connectionItem.IsSelected = true;

            // Handled on the publisher thread so the tree updates synchronously with whoever
            // requested the change.
            PresenterHelper.Suscribe<CommissioningTreeSelectionChangeEvent, CommissioningTreeSelectionChangeEventArgs>(CommissioningTreeSelectionChange, ThreadOption.PublisherThread);
        }

        /// <summary>
        /// Handle the selection change of the tree view 
        /// </summary>
        /// <param name="e">CommissioningTreeSelectionChangedEventArgs</param>
        private void CommissioningTreeSelectionChange(CommissioningTreeSelectionChangeEventArgs e)
        {
            // Check to see whether we need to change the selection
            if (e.CommissioningTreeItemType == CommissioningTreeItemType.None)
            {
                // None marks the root, which is never a selectable step, so the current selection
                // is kept.
                return;
            }

            // Unselect current item
            if (SelectedItem != null)
            {
                SelectedItem.IsSelected = false;
            }

            // Search for the new itemIndex corresponding to the new selected item
            SelectedItem = _commissioningItem.Children.FirstOrDefault(i => i.Type == e.CommissioningTreeItemType);

            // Select new item
            if (SelectedItem != null)
            {
                SelectedItem.IsSelected = true;
            }
        }
    }
}
