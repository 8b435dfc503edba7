namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// The tab, or the kind of tab, in which a program item opens or whose selection the
    /// program tree follows.
    /// </summary>
    public enum TabItemTypeEnum
    {
        ApplicationTabItem,
        ToolboxTabItem,
        DataDisplayed,
        DisplayedInGrowl,

        // The names the tree presenter reads for the two tabs the tree view sets.
        Ide = ApplicationTabItem,
        Application = ApplicationTabItem,
        ProgramTreeView = ApplicationTabItem,
        PouEditor = ApplicationTabItem,
        Toolbox = ToolboxTabItem,
        ProgramTree = ToolboxTabItem,
        DataConfiguration = ToolboxTabItem
    }
}
