using System;


using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    #region GrafcetPouTreeItemViewModel Class
    public class GrafcetPouTreeItemViewModel : PouTreeItemViewModel
    {
        public GrafcetPou Pou
        {
            get { return PouController != null ? PouController.Pou : null; }
        }

        /// <summary>
        /// The cast gives null when the base controller is missing or is not a GrafcetController.
        /// </summary>
        public new GrafcetController PouController
        {
            get { return base.PouController as GrafcetController; }
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the GrafcetPouTreeItemViewModel class.
        /// </summary>
        /// <param name="parent">The parent tree node.</param>
        /// <param name="grafcetIlLadderPouController">The GRAFCET POU controller.</param>
        /// <param name="isEditable">The isEditable parameter.</param>
        public GrafcetPouTreeItemViewModel(ITreeNodeViewModel parent, GrafcetController grafcetIlLadderPouController, bool isEditable)
            : base(parent, grafcetIlLadderPouController, ProgramTreeItemType.Grafcet, "GrafcetPouSection", isEditable)
        {
            // Requires a non-null controller. When the pou has no name, a template without the
            // name is used, with the index alone.
            TextBefore = String.Format(
                System.Threading.Thread.CurrentThread.CurrentUICulture,
                String.IsNullOrEmpty(PouController.Pou.Name)
                    ? LocalizationResources.PouIndexWithoutNameTemplate
                    : LocalizationResources.PouIndexTemplate,
                PouController.Pou.PouIndex);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Changes the _pouObject.Name property to the new value for the property Name.
        /// </summary>
        /// <param name="newName">The new value.</param>
        protected override void OnNameChanged(string newName)
        {
            // Called when the 'Name' property is changed in the tree.
            // Change the name of the GRAFCET POU.
            if (PouController != null)
            {
                // This writes straight to the pou. It then raises a "Name" change, which returns
                // through OnPouPropertyChanged, where the Name setter's equality check stops the
                // loop.
                PouController.Pou.Name = newName;
            }
        }

        protected override void OnPouPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var pou = sender as ProgramOrganizationUnits;

            // Updates pou name at child level
            if (pou != null)
            {

                if (e.PropertyName == "Name")
                {
                    // This and the lines below assume the controller is set; the constructor
                    // already requires it.
                    this.Name = PouController.Pou.Name;
                }

                // Updates pou name and pou index if update of them at pou level
                if (e.PropertyName == "PouIndex" || e.PropertyName == "Name")
                {
                    TextBefore = String.Format(
                    System.Threading.Thread.CurrentThread.CurrentUICulture,
                    String.IsNullOrEmpty(PouController.Pou.Name)
                        ? LocalizationResources.PouIndexWithoutNameTemplate
                        : LocalizationResources.PouIndexTemplate,
                    PouController.Pou.PouIndex);
                }
            }
        }
        #endregion
    }
    #endregion
}
