/*
 * Builds and owns the properties tree: one root item of type None holding five fixed children,
 * each tagged with its own PropertiesTreeItemType. Selection travels both ways through one event.
 * Assigning SelectedItem publishes a PropertiesTreeSelectionChangeEvent with the item's type, and
 * this presenter also subscribes to that event, so a selection published elsewhere moves the
 * highlight to the child with the matching type. When the presenter receives its own publish, the
 * handler finds the same item again, and the setter's equality check stops the loop.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Microsoft.Practices.Prism.Events;
    using Automation.SoMachineBasic.Business.Controllers.ModulePropertiesTree;
    using Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels;
    using Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
    using Automation.SoMachineBasic.UI.DisplayModules.Resources;
    using Automation.SoMachineBasic.Entities;
    using Automation.SoMachineBasic.UI.Presenters.Common;


    /// <summary>
    /// Presenter that handles the module properties tree behavior.
    /// </summary>
    public class PropertiesTreePresenter : PropertiesTreeController
    {
        #region fields

        /// <summary>
        /// Root collection bound by the view; it holds only the root item.
        /// </summary>
        private readonly ObservableCollection<PropertiesTreeItemViewModel> _itemsList;
        /// <summary>
        /// Root of type None; the handler searches only its direct children.
        /// </summary>
        private readonly PropertiesTreeItemViewModel _projectPropertiesItem;
        private PropertiesTreeItemViewModel _selectedItem;
       
        #endregion

        #region properties

        /// <summary>
        /// The list of bindable root items of the properties tree.
        /// </summary>
        public ObservableCollection<PropertiesTreeItemViewModel> ItemsList
        {
            get
            {
                return this._itemsList;
            }
        }
        public PropertiesTreeItemViewModel SelectedItem
        {
            get
            {
                return this._selectedItem;
            }

            set
            {
                // Reference comparison: reassigning the current item neither notifies nor
                // republishes, which ends the round trip through the presenter's own subscription.
                if (this._selectedItem != value)
                {
                    this._selectedItem = value;
                    RaisePropertyChanged("SelectedItem");
                    // Setting null clears the selection without publishing anything.
                    if (this._selectedItem!=null)
                    {
                        var args = new PropertiesTreeSelectionChangeEventArgs { PropertiesTreeItemType = this._selectedItem.Type };
                        // Publish event with the full payload
                        PresenterHelper.Publish<PropertiesTreeSelectionChangeEvent, PropertiesTreeSelectionChangeEventArgs>(args);
                    }
                    
                }
            }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesTreePresenter" /> class.
        /// </summary>
        public PropertiesTreePresenter()
        {
            this._itemsList = new ObservableCollection<PropertiesTreeItemViewModel>();
            // The None type keeps the root out of selection: IsSelected ignores it, and the
            // handler drops events carrying it.
            this._projectPropertiesItem = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeMain, PropertiesTreeItemType.None, "Properties");

            // The container...
            this._itemsList.Add(this._projectPropertiesItem);

          
                // Insertion order is display order. The five types are distinct, so the lookup in
                // the handler matches at most one child.
                PropertiesTreeItemViewModel projectInformationsItem = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeFrontPage, PropertiesTreeItemType.UserInformations, "FrontPage");
                this._projectPropertiesItem.Children.Add(projectInformationsItem);
                PropertiesTreeItemViewModel projectCompanyInformations = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeCompany, PropertiesTreeItemType.CompanyInformations, "Company");
                this._projectPropertiesItem.Children.Add(projectCompanyInformations);
                PropertiesTreeItemViewModel projectProtectionInformations = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeProjectInformation, PropertiesTreeItemType.ProjectInformations, "ProjetInformation");
                this._projectPropertiesItem.Children.Add(projectProtectionInformations);
                PropertiesTreeItemViewModel projectInformations = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeProjectProtection, PropertiesTreeItemType.ProjectProtection, "ProjetProtection");
                this._projectPropertiesItem.Children.Add(projectInformations);
                PropertiesTreeItemViewModel applicationProtection = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeApplicationProtection, PropertiesTreeItemType.ApplicationProtection, "ApplicationProtection");
                this._projectPropertiesItem.Children.Add(applicationProtection);
                // The subscription is made after this assignment, so this first publish does not
                // reach the presenter's own handler. IsSelected is set separately because the
                // SelectedItem setter never touches the item's flag.
                this.SelectedItem = projectInformationsItem;
                projectInformationsItem.IsSelected = true;
                // Setup subscriptions
                Automation.SoMachineBasic.UI.Presenters.Common.PresenterHelper.Suscribe<PropertiesTreeSelectionChangeEvent, PropertiesTreeSelectionChangeEventArgs>(OnPropertiesTreeSelectionChanged, ThreadOption.PublisherThread);
            

        }

        private void OnPropertiesTreeSelectionChanged(PropertiesTreeSelectionChangeEventArgs args)
        {

            // A None event comes from selecting the root; ignoring it leaves the current child
            // highlighted.
            if (args.PropertiesTreeItemType==PropertiesTreeItemType.None)
            {
                return;
            }
            if (this.SelectedItem!=null)
            {
                // The old flag is cleared first so that at most one child stays flagged.
                this.SelectedItem.IsSelected = false;
            }
            // Example: an event carrying CompanyInformations selects the "Company" child. If no
            // child has the type, SelectedItem becomes null, nothing is published and nothing is
            // flagged.
            this.SelectedItem = this._projectPropertiesItem.Children.OfType<PropertiesTreeItemViewModel>().FirstOrDefault(t => t.Type == args.PropertiesTreeItemType);
            if (this.SelectedItem!=null)
            {
                this.SelectedItem.IsSelected = true;
            }
        }

       

      
        #endregion
    }
}
