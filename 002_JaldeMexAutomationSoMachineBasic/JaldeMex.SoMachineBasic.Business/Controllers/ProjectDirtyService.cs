using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers
{
    /// <summary>
    /// The stack of activations and deactivations of the project's dirty marking.
    /// </summary>
    public class ProjectDirtyService : IProjectDirtyService
    {
        private readonly Stack<bool> _states = new Stack<bool>();

        public bool IsActive
        {
            get { return _states.Count == 0 || _states.Peek(); }
        }

        public void StackActivation()
        {
            _states.Push(true);
        }

        public void StackDeactivation()
        {
            _states.Push(false);
        }

        /// <summary>
        /// Removes the last stacked state (activation or deactivation); an empty stack stays empty.
        /// </summary>
        public void UnStackDeactivation()
        {
            if (_states.Count > 0)
                _states.Pop();
        }
    }
}
