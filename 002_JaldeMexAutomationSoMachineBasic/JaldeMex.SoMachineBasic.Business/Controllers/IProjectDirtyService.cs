namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers
{
    /// <summary>
    /// Decides whether the edits made now mark the project dirty: callers stack an activation
    /// or a deactivation around a series of edits and unstack it when done; the top of the
    /// stack wins, and an empty stack means active.
    /// </summary>
    public interface IProjectDirtyService
    {
        bool IsActive { get; }

        void StackActivation();

        void StackDeactivation();

        void UnStackDeactivation();
    }
}
