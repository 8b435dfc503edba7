using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// A rung as seen by the elements and instruction lines it holds.
    /// </summary>
    public interface IRungController : INotifyPropertyChanged
    {
        RungEntity Entity { get; }

        IlLadderController PouController { get; }
    }
}
