using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    /// <summary>
    /// Builds what the controller runs from the project and sends it, without blocking the caller.
    /// </summary>
    public interface IAsyncCodeGeneratorService
    {
        /// <summary>
        /// Starts sending the configuration of objects changed while connected; progress receives
        /// the percentage done.
        /// </summary>
        IAsyncResult BeginSetOnlineConfiguration(ProjectDescriptor project, List<BasePlcObject> objects, Action<int> progress, object state);

        ActionResult EndSetConfigurationOnline(IAsyncResult asyncResult);
    }
}
