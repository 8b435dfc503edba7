namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// What text is being typed while the editors hold back their shortcuts and undo.
    /// </summary>
    public enum SuspendReason
    {
        IsInNoReasonInEdition,
        IsInEdition,
        IsInCommentEdition,
        IsInPouNameEdition,
        IsInPouCommentEdition,
        RungCommentEdit,
        RungRenameEdit,
        RungRenumbering,
        LdContactVariableEdition,
        LdCoilVariableEdition,
        BlockNameEdition,
        ModuleProgramView,
        ChangeProgramDescription,
        ChangePouName,
        ChangeTaskName,
        ChangeValue,
        ChangeValueProgram,
        ChangeValueTask
    }
}
