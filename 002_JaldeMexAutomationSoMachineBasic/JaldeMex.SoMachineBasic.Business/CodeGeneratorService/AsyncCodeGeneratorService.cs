/*
 * Begin runs SetOnlineConfiguration as a Task, which is itself the IAsyncResult and carries state
 * as AsyncState; End blocks on its Result. The work fails early without a project or a connection.
 * Otherwise it writes the addresses of the given objects through the link and reports 100 percent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    /// <summary>
    /// Sends configurations to the controller through the controller link. The link is a plain
    /// stand-in (<see cref="ConnectionPollingService"/>): without a connected (simulated)
    /// controller the exchange fails and says so.
    /// </summary>
    public class AsyncCodeGeneratorService : IAsyncCodeGeneratorService
    {
        private readonly ConnectionPollingService _link = ConnectionPollingService.Instance;

        public IAsyncResult BeginSetOnlineConfiguration(ProjectDescriptor project, List<BasePlcObject> objects, Action<int> progress, object state)
        {
            return Task.Factory.StartNew(s => SetOnlineConfiguration(project, objects, progress), state);
        }

        public ActionResult EndSetConfigurationOnline(IAsyncResult asyncResult)
        {
            // Throws if passed a result not made by Begin; an exception other than
            // InvalidOperationException arrives wrapped in an AggregateException.
            return ((Task<ActionResult>)asyncResult).Result;
        }

        private ActionResult SetOnlineConfiguration(ProjectDescriptor project, List<BasePlcObject> objects, Action<int> progress)
        {
            var link = _link;
            if (project == null || !link.IsConnected)
            {
                return new ActionResult(false, "No controller is connected.");
            }

            // A null list counts as empty and null entries are skipped, so an empty address list
            // is still written.
            var addresses = (objects ?? new List<BasePlcObject>()).Where(o => o != null).Select(o => o.Address).ToList();
            try
            {
                link.WriteOnlineConfiguration(addresses);
            }
            catch (InvalidOperationException e)
            {
                return new ActionResult(false, e.Message);
            }

            if (progress != null)
            {
                // Runs once, only on success, on the task's thread rather than the caller's.
                progress(100);
            }
            return new ActionResult(true, null);
        }
    }
}
