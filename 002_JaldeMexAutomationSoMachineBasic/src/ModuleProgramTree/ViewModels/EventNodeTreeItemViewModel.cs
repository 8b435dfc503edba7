/*
 * Builds the program-tree node for an event, either a discrete input or a high-speed counter
 * threshold, linked to an IL/Ladder POU controller. Both public constructors pass through one
 * private constructor, which fixes the node type to Edo, makes it non-editable and names it after
 * the event's subroutine number. The event address goes into TextBefore through a localized
 * template. A null controller marks the node as an unassociated event. Renames of the linked POU
 * are copied back into the node and, for subroutines, into the object the event is linked to.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    #region EventNodeTreeItemViewModel Class
    public class EventNodeTreeItemViewModel : PouTreeItemViewModel
    {
        public string EventAddress
        {
            get { return _eventAddress; }
        }

        public IlLadderPou Pou
        {
            // Returns null when there is no controller, or when the stored controller is not an
            // IlLadderController.
            get { return PouController != null ? PouController.Pou : null; }
        }

        public new IlLadderController PouController
        {
            // Hides the base property. Because of the cast, a base controller of another kind
            // reads as null here.
            get { return base.PouController as IlLadderController; }
        }
        private readonly string _eventAddress;

        public EventNodeTreeItemViewModel(ITreeNodeViewModel parent, IlLadderController ilLadderPouController, DiscretInput discretInput)
            : this(parent, ilLadderPouController, discretInput.Address, ProgramTreeItemType.Edo, false, discretInput.SubroutineNumber)
        {
        }

        /// <summary>
        /// The threshold address joins the counter address and the threshold index, so counter
        /// "HSC0" with threshold index 1 gives "HSC0.TH1".
        /// </summary>
        public EventNodeTreeItemViewModel(ITreeNodeViewModel parent, IlLadderController ilLadderPouController, Threshold threshold, HighSpeedCounter highSpeedCounter)
            : this(parent, ilLadderPouController, highSpeedCounter.Address + "." + "TH" + threshold.Index, ProgramTreeItemType.Edo, false, threshold.SubroutineNumber)
        {
        }

        /// <summary>
        /// The controller can be null. The base constructor that takes an explicit name skips every
        /// subscription in that case.
        /// </summary>
        private EventNodeTreeItemViewModel(ITreeNodeViewModel parent, IlLadderController ilLadderPouController, string address, ProgramTreeItemType programTreeItemType, bool isEditable, string name)
            : base(parent, (PouController)ilLadderPouController, programTreeItemType, "Event", isEditable, name)
        {
            _eventAddress = address;
            // The name comes after this text, because DisplayedName is TextBefore followed by
            // Name.
            TextBefore = string.Format(LocalizationResources.treeviewEventTemplate, _eventAddress);

            // Event is unassociated so red icon when automatic check (delete icon replaced by red icon)
            if (this.PouController == null)
            {
                // PT60442
                MessageLevel = MessageLevel.Maximum;
            }
        }

        protected override void OnPouPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var pou = sender as ProgramOrganizationUnits;

            // Reacts only to a Name change on a POU, and only while a controller is linked,
            // because the next line reads the name through it.
            if (pou != null && e.PropertyName == "Name" && this.PouController != null)
            {
                // The Name setter calls OnNameChanged, which writes to PouViewModel.Name. Its
                // equality check ends the round trip once the values match.
                this.Name = PouController.Pou.Name;

                // PT60397: Name of subroutine must be updated in the low-speed group where the EDO is linked
                var subroutine = pou as Subroutine;
                if (subroutine != null)
                {
                    SubroutineHelper.UpdateSubroutineNameInLinkedObject(subroutine);
                }
            }
        }

    }
    #endregion
}
