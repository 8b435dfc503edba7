/*
 * Program editor toolbar contract. It gives its IlLadderController plus WPF menu headers for the
 * function block, Xor and other groups, each paired with the first menu item of that group.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    public interface IProgramEditorToolbarBase
    {
        IlLadderController IlLadderController { get; }

        MenuItem FunctionBlocksMenuHeader { get; }
        MenuItem XorMenuHeader { get; }
        MenuItem OtherMenuHeader { get; }

        MenuItem FirstFunctionBlockMenuItem { get; }
        MenuItem FirstXorMenuItem { get; }
        MenuItem FirstOtherMenuItem { get; }
    }
}
