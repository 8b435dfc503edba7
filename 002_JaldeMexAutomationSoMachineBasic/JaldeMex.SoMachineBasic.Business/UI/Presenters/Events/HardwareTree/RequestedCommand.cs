namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree
{
    /// <summary>
    /// What a hardware tree command event asks for.
    /// </summary>
    public enum RequestedCommand
    {
        Apply,
        Cancel,
        Compile,
        CopyCommand,
        PasteCommand,
        CopyConfiguration,
        PasteConfiguration,
        RemoveDevice,
        RenameDevice,
        HardwareRenaming,
        HardwareRenamingCanceled,
        HardwareDeletion,
        RefreshSerialLine,
        RefreshModbus,
        SelectElement,
        SelectRoot,
        SelectRemoteServer,
        DeselectRemoteServer,
        SetSelectedDevice,
        SetSelectedProtocol
    }
}
