/*
 * Builds the program-tree node for an IL/Ladder POU, a Grafcet step POU, a user function or a user
 * function block. Each public constructor passes its own tree item type and help section to the
 * private constructor, which hooks the POU's rung collection, and then sets the node's label: a
 * number suffix for subroutines, a step-number prefix for steps, and an index prefix otherwise.
 * Property-change handlers keep that label and the node's message level in line with the POU and
 * its controller. Setting an empty step's level to Warning is shared by the PouStatus handler and
 * the rung-collection handler. UnsubscribeEvent must run when the node is discarded to detach the
 * rung-collection handler.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    /// <summary>
    /// Contains an item corresponding to an IL Ladder POU (PROGRAM, SUBROUTINE, FUNCTION, FUNCTION_BLOCK)
    /// </summary>
    public class IlLadderPouTreeItemViewModel : PouTreeItemViewModel
    {
        /// <summary>
        /// Gets the Pou.
        /// </summary>
        public IlLadderPou Pou
        {
            // Null both when there is no controller and when the base controller is not an
            // IlLadderController, because the PouController getter below casts with "as".
            get { return (PouController != null) ? PouController.Pou : null; }
        }

        /// <summary>
        /// Gets the il ladder pou controller.
        /// </summary>
        public IlLadderController PouController
        {
            get { return base.PouController as IlLadderController; }
        }

        public IlLadderPouTreeItemViewModel(ITreeNodeViewModel parent, IlLadderController ilLadderPouController, bool isEditable)
            : this(parent, ilLadderPouController, ProgramTreeItemType.IlLadderPouItem, "IlLadderPouSection", isEditable)
        {
            // The private constructor has already run; with no POU it subscribed to nothing, and
            // here the node keeps no label text.
            if (Pou == null)
                return;

            var subroutine = Pou as Subroutine;

            if (subroutine != null)
            {
                // Subroutines show their number after the name in parentheses. The number is
                // formatted with the invariant culture, so it does not follow the UI language.
                this.TextAfter = string.Format(CultureInfo.InvariantCulture, LocalizationResources.SrNumberTemplate, subroutine.Number).InsideParenthesis();
            }

            else
            {
                // An empty or null name selects the template without a name, so a nameless POU
                // still gets a readable index prefix; the POU is cast to ProgramOrganizationUnits
                // to read Name and PouIndex.
                this.TextBefore = string.Format(
                    CultureInfo.CurrentUICulture,
                    string.IsNullOrEmpty(((ProgramOrganizationUnits)PouController.Pou).Name)
                        ? LocalizationResources.PouIndexWithoutNameTemplate
                        : LocalizationResources.PouIndexTemplate,
                    ((ProgramOrganizationUnits)this.PouController.Pou).PouIndex);
            }
        }

        /// <summary>
        /// Can be used to instantiate any step POU (action or standard IL/LD step).
        /// </summary>
        /// <param name="parent">The object which contains the IlLadderPouTreeItemViewModel</param>
        /// <param name="stepPouController">The step POU controller related to the tree item</param>
        public IlLadderPouTreeItemViewModel(ITreeNodeViewModel parent, StepPouController stepPouController, bool isEditable)
            : this(parent, stepPouController, ProgramTreeItemType.Step, "GrafcetStepPouSection", isEditable)
        {
            // With a null controller TextBefore is left unset; otherwise the POU is cast to
            // GrafcetStepPou to read its step number.
            if (stepPouController != null)
            {
                this.TextBefore = string.Format(LocalizationResources.GrafcetStepIndexTemplate, ((GrafcetStepPou)stepPouController.Pou).StepNumber);
            }
        }

        public IlLadderPouTreeItemViewModel(ITreeNodeViewModel parent, UserFunctionPouController userFunctionPouController, bool isEditable)
            : this(parent, userFunctionPouController, ProgramTreeItemType.UserFunctionPouItem, "UserFunctionPouSection", isEditable)
        {
            // Unlike the IL/Ladder constructor, this always uses the template with a name and also
            // copies the POU name into Name.
            TextBefore = string.Format(LocalizationResources.PouIndexTemplate, userFunctionPouController.Pou.PouIndex);
            Name = userFunctionPouController.Pou.Name;
        }

        public IlLadderPouTreeItemViewModel(ITreeNodeViewModel parent, UserFunctionBlockPouController userFunctionPouController, bool isEditable)
            : this(parent, userFunctionPouController, ProgramTreeItemType.UserFunctionBlockPouItem, "UserFunctionBlockSection", isEditable)
        {
            TextBefore = string.Format(LocalizationResources.PouIndexTemplate, userFunctionPouController.Pou.PouIndex);
            Name = userFunctionPouController.Pou.Name;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">The parent TreeViewElement</param>
        /// <param name="ilLadderPouController">The controller of the Pou</param>
        /// <param name="programTreeItemType">The type of the <see cref="IlLadderPouTreeItemViewModel"/></param>
        /// <param name="helpSection">The section in help file linked to the current POU</param>
        private IlLadderPouTreeItemViewModel(ITreeNodeViewModel parent, IlLadderController ilLadderPouController, ProgramTreeItemType programTreeItemType,
            string helpSection, bool isEditable)
            : base(parent, ilLadderPouController, programTreeItemType, helpSection, isEditable)
        {
            if (Pou == null)
                return;

            // Lets a step node fall back to Warning as soon as all its rungs are removed;
            // UnsubscribeEvent removes this handler again.
            Pou.RungEntities.CollectionChanged += OnRungEntitiesCollectionChanged;
        }

        /// <summary>
        /// Only PouStatus is handled here; every other controller property goes to the base
        /// handler.
        /// </summary>
        protected override void OnIlLadderPouControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var pou = sender as IlLadderController;
            if (pou != null)
            {
                if (e.PropertyName == "PouStatus")
                {
                    var stepPou = pou as StepPouController;
                    if (stepPou != null)
                    {
                        // A non-transition step with no rungs is held at Warning whatever its
                        // PouStatus is. For example, a cleared step with an error status still
                        // shows Warning, while a transition with zero rungs shows its own status.
                        if (!(pou is TransitionPouController) && !stepPou.Rungs.Any())
                        {
                            // The step POU has been cleared, the message level must be only "Warning"
                            MessageLevel = MessageLevel.Warning;
                            return;
                        }
                    }

                    MessageLevel = pou.PouStatus;
                }
                else
                {
                    base.OnIlLadderPouControllerPropertyChanged(sender, e);
                }
            }
        }

        protected override void OnPouPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The base handler runs first; label updates follow and return early for senders that
            // are not IL/Ladder POUs.
            base.OnPouPropertyChanged(sender, e);

            var pou = sender as IlLadderPou;
            if (pou == null) return;

            var isSubroutine = pou as Subroutine;

            if (e.PropertyName == "Name")
            {
                // The backing field is assigned and both Name and DisplayedName notifications are
                // raised here, instead of going through the Name setter.
                _name = ((ProgramOrganizationUnits)Pou).Name;
                OnPropertyChanged("Name");
                OnPropertyChanged("DisplayedName");

                if (isSubroutine != null)
                    SubroutineHelper.UpdateSubroutineNameInLinkedObject(isSubroutine);
            }

            // A Name change also lands here because an empty or non-empty name switches the prefix
            // template. The Number branch below is only reached for other property names.
            if (e.PropertyName == "PouIndex"
                || e.PropertyName == "Name"
                || e.PropertyName.Equals("StepNumber"))
            {
                // Subroutines carry their label in TextAfter, so they need no prefix update.
                if (isSubroutine != null)
                    return;

                if (PouController is StepPouController)
                {
                    TextBefore = string.Format(LocalizationResources.GrafcetStepIndexTemplate, ((GrafcetStepPou)PouController.Pou).StepNumber);
                }
                else
                {
                    TextBefore = string.Format(CultureInfo.CurrentUICulture,
                        string.IsNullOrEmpty(((ProgramOrganizationUnits)Pou).Name)
                            ? LocalizationResources.PouIndexWithoutNameTemplate
                            : LocalizationResources.PouIndexTemplate,
                        ((ProgramOrganizationUnits)Pou).PouIndex);
                }
            }
            else if (e.PropertyName == "Number" && isSubroutine != null)
            {
                TextAfter = string.Format(CultureInfo.InvariantCulture, LocalizationResources.SrNumberTemplate, isSubroutine.Number).InsideParenthesis();
            }
        }

        /// <summary>
        /// Only step controllers react. An emptied rung list forces Warning, and any other change
        /// leaves the level until the next PouStatus notification.
        /// </summary>
        private void OnRungEntitiesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var step = PouController as StepPouController;

            if (step != null)
            {
                if (!step.Rungs.Any())
                {
                    // The step POU has been cleared, the message level must be only "Warning"
                    MessageLevel = MessageLevel.Warning;
                }
            }
        }

        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            // The POU is read again through the controller, so the handler is detached from the
            // same collection it was attached to when the controller is unchanged.
            if (Pou != null)
            {
                Pou.RungEntities.CollectionChanged -= OnRungEntitiesCollectionChanged;
            }
        }
    }
}
