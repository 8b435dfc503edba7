using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView
{
    /// <summary>
    /// The editor view of a POU: where the mouse last was, for pasting there.
    /// </summary>
    public interface IPouView
    {
        Point GetLastMousePoint();
    }
}
