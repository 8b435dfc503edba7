using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// What a module replacement keeps of the replaced module: its I/O configuration and/or the
    /// symbols and comments of its I/O.
    /// </summary>
    [Flags]
    public enum ConversionType
    {
        None = 0,
        KeepConfiguration = 1,
        KeepSymbolAndComment = 2
    }
}
