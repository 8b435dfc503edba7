namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The views the program workspace shows.
    /// </summary>
    public enum WorkspaceViewType
    {
        None,
        ProgramEditor,
        DataEditor,
        CrossReferenceView,
        AddDdtEntityView,
        WatchList,
        TaskMast,
        TaskFast,
        CpuBehaviour,
        MemoryConsumption,
        UserFunction,
        UserFunctionBlock,
        Industrial,

        /// <summary>The mapping and property panes below the editor.</summary>
        DataConfiguration,

        /// <summary>The program messages pane.</summary>
        ProgramDebug,

        /// <summary>The symbol list pane.</summary>
        SymbolList,
        DisplayPouEditor = ProgramEditor
    }
}
