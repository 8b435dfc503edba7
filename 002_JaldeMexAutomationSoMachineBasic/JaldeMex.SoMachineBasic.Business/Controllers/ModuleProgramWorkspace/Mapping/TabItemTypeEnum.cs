namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// The tab, or the kind of tab, in which a program item opens or whose selection the
    /// program tree follows.
    /// </summary>
    public enum TabItemTypeEnum
    {
        Ide,
        Application,
        ApplicationTabItem,
        Toolbox,
        ToolboxTabItem,
        ProgramTree,
        ProgramTreeView,
        PouEditor,
        DataConfiguration,
        DataDisplayed,
        DisplayedInGrowl
    }
}
