using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCompareProjects
{
    /// <summary>
    /// The view of a comparison of two projects.
    /// </summary>
    public interface ICompareProjectsView : ICommonView
    {
        string GetEnumStringValue(Enum enumeration);

        /// <summary>
        /// Asks where to export the comparison; null when the user cancels.
        /// </summary>
        string SaveToFilePath();
    }
}
