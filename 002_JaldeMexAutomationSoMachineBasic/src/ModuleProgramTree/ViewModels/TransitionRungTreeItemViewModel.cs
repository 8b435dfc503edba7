/*
 * Builds the program-tree node for a rung inside a Grafcet transition condition. It follows the IL
 * rung node's pattern but registers a transition-rung item type and help section, and it labels
 * the rung through PouRungNameHelper with PouType.Txt. The label is recomputed at construction,
 * when the rung's Name or RungIndex changes, and when the prefix changes. PouController exposes
 * the controller that the base constructor stored.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using System;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public class TransitionRungTreeItemViewModel : RungTreeItemViewModel
    {
        public TransitionRungTreeItemViewModel(ITreeNodeViewModel parent,
            RungController rungController, 
            IlLadderController pouController, bool isEditable)
            : base(parent, rungController, pouController, ProgramTreeItemType.GrafcetTransitionRung, "GrafcetTransitionRungSection", isEditable)
        {
            UpdateTextBefore();
        }

        /// <summary>
        /// The editor of the transition condition that holds the rung.
        /// </summary>
        public IlLadderController PouController
        {
            // Returns the controller passed to the constructor, which is kept unchanged by the
            // base class.
            get { return IlLadderPouController; }
        }

        protected override void OnRungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var rungEntity = sender as RungEntity;
            
            // Only RungEntity senders update the node; a rename reaches Name through the base
            // handler first.
            if (rungEntity != null)
            {
                base.OnRungPropertyChanged(sender, e);
                // The label depends on both the rung name and its index, so either change rebuilds
                // it.
                if (e.PropertyName == "Name" || e.PropertyName == "RungIndex")
                {
                    UpdateTextBefore();
                }
            }
        }

        public override void OnRungPrefixChanged(object sender, EventArgs e)
        {
            UpdateTextBefore();
        }

        private void UpdateTextBefore()
        {
            // PouType.Txt selects the transition-text form of the rung prefix rather than the IL
            // form.
            TextBefore = PouRungNameHelper.RungTextBefore(RungEntity, PouType.Txt);
        }
    }
}
