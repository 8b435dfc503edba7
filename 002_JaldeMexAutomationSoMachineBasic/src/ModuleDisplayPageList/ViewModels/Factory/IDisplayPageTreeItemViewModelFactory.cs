/*
 * Factory contract tied to one display page TemplateType: Create builds a tree item view model
 * from a DisplayPage, and CheckNode, RepairNode and CheckNodeAndRepair check or repair an existing
 * node.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    internal interface IDisplayPageTreeItemViewModelFactory
    {
        TemplateType PageType { get; }
        DisplayTreeItemViewModel Create(DisplayPage page);
        bool CheckNode(DisplayTreeItemViewModel node);
        void RepairNode(DisplayTreeItemViewModel node);
        void CheckNodeAndRepair(DisplayTreeItemViewModel node);
    }
}
