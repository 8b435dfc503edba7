namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService
{
    /// <summary>
    /// What a copy or cut takes, or what has the focus for it.
    /// </summary>
    public enum CopyType
    {
        None,
        NoCopyCut,
        Pou,
        Pous,
        PousOnly,
        PousOrUserFunctionsOrUserFunctionBlocks,
        ProgramTreePou,
        Program,
        ProgramSection,
        Rung,
        Rungs,
        IL,
        InstructionLine,
        IL_Instruction = InstructionLine,
        IlLadderElement,
        Diagram,
        GrafcetElement,
        SfcStep,
        WatchList,
        WatchLists,
        WatchPoint
    }
}
