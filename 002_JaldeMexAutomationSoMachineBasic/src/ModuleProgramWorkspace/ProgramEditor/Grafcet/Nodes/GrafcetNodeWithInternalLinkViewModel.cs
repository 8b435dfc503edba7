using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    /// <summary>
    /// A fork or junction: a horizontal bar (its internal link) as wide as the branches it joins.
    /// </summary>
    public abstract class GrafcetNodeWithInternalLinkViewModel : GrafcetNodeViewModel
    {
        protected GrafcetNodeWithInternalLinkViewModel(IGrafcetElement grafcetElement, IGrafcetActions grafcetActions, int height)
            : base(grafcetElement, grafcetActions, grafcetActions as GrafcetPresenter, height, 2)
        {
        }

        public override void UnsubscribeEvent()
        {
        }
    }
}
