namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree
{
    /// <summary>
    /// What a hardware tree command event asks for.
    /// </summary>
    public enum RequestedCommand
    {
        CopyCommand,
        PasteCommand,
        HardwareRenaming,
        HardwareRenamingCanceled,
        HardwareDeletion,
        RefreshSerialLine,
        RefreshModbus,
        SelectElement,
        SelectRoot,

        // The names the tree and the panels publish, as their readers test them: the serial line
        // and Ethernet pages ask the tree to reload their nodes after an apply.
        Apply = RefreshSerialLine,
        Compile = RefreshModbus,
        RemoveDevice = HardwareDeletion,
        CopyConfiguration = CopyCommand,
        PasteConfiguration = PasteCommand,
        RenameDevice = HardwareRenaming,
        Cancel = HardwareRenamingCanceled,
        SetSelectedDevice = SelectElement,
        SelectRemoteServer = SelectElement,
        SetSelectedProtocol = SelectRoot,
        DeselectRemoteServer = SelectRoot
    }
}
