/*
 * View model for the free POU selector: a list of subroutine view models and the currently
 * selected one. UnsubscribeEvent releases the events of the selection and of every item, then
 * empties the list and clears the selection.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    /// <summary>
    /// This class represents the ViewModel for the PouSelector.
    /// </summary>
    public class FreePouSelectorViewModel : ViewModelBase, IReleaseEvent
    {
        #region Properties

        /// <summary>
        /// Backing field for SelectedItem, written by the setter and cleared by UnsubscribeEvent.
        /// </summary>
        private SubroutineViewModel _selectedItem;
        /// <summary>
        /// Gets or sets the value of the @SelectedItem property.
        /// </summary>
        public SubroutineViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                // Raised on every assignment, including the null set in UnsubscribeEvent.
                OnPropertyChanged(@"SelectedItem");
            }
        }

        /// <summary>
        /// Gets the list of free POUs.
        /// </summary>
        public List<SubroutineViewModel> Items
        {
            get;
            private set;
        }

        #endregion

        #region Constructor

        public FreePouSelectorViewModel()
        {
            // Starts empty and is never replaced, since the setter is private and only this
            // constructor assigns it.
            Items = new List<SubroutineViewModel>();
        }

        #endregion

        #region IReleaseEvent Members
        public void UnsubscribeEvent()
        {
            // The selection is released separately because nothing shown requires it to be one of
            // Items.
            if (SelectedItem != null)
            {
                SelectedItem.UnsubscribeEvent();
            }
            foreach (var subroutineViewModel in Items)
            {
                subroutineViewModel.UnsubscribeEvent();
            }
            // Items are cleared only after each one has been unsubscribed.
            Items.Clear();
            SelectedItem = null;
        }

        #endregion
    }
}
