/*
 * Lists the ladder editor actions that shortcut sets can bind. Members take implicit values from
 * zero in declaration order, so inserting or reordering one renumbers every member after it
 * wherever the number is stored or compared.
 */
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// An editing action of the ladder editor that a keyboard shortcut or a toolbar button starts.
    /// </summary>
    public enum LadderAction
    {
        ContactNO,
        ParallelContactNO,
        ContactNC,
        ParallelContactNC,
        PositiveTransitionDetection,
        ParallelPositiveTransitionDetection,
        NegativeTransitionDetection,
        ParallelNegativeTransitionDetection,
        Coil,
        ReverseCoil,
        PositiveEdge,
        NegativeEdge,
        PositiveTransitionDetectionCoil,
        NegativeTransitionDetectionCoil,
        Jump,
        JumpCondition,
        Return,
        ReturnCondition,
        Pou,
        FunctionBlock,
        OperationBlock,
        HorizontalLink,
        VerticalLink,
        FreeLine,
        BranchMode,
        SeriesMode,
        CustomComment,
        UserVariables,
        MessageError,
        PauProgramming,
        /// <summary>
        /// Of the shortcut sets defined in DefaultShortcutSets, only BasicLite binds these three.
        /// </summary>
        OpenFunctionBlockMenu,
        OpenXorMenu,
        OpenOthersMenu
    }
}
