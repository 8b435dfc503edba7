/*
 * Symbol list view modes None, Import, Report and Export, numbered 0 to 3.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols
{
    public enum ImportExportSymbolListViewType
    {
        None,
        Import,
        Report,
        Export
    }
}
