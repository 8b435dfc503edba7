using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The view of one rung, as the program workspace drives it from the keyboard.
    /// </summary>
    public interface IRungView
    {
        bool IsDrawing { get; }

        /// <summary>True while the rung's context menu is open.</summary>
        bool IsContextMenuOpen { get; }

        /// <summary>True while the rung shows a modal message box.</summary>
        bool MessageDialogBoxOpened { get; }

        void GiveFocus();

        void StartDrawing();

        void StopDrawing();

        /// <summary>Cancels the stroke being drawn; false when there was none.</summary>
        bool CancelDrawing();

        void DrawInDirection(DrawingDirection direction);

        void CancelDragging();

        void ShowCrossRefFromIl();

        int GetInstructionLineCarretPosition(object source);

        InstructionLineViewModel GetInstructionLineViewModel(object source);

        void StartIlAnimation(IlAction action);

        /// <summary>Tells the user that a rung label is not valid, or that another rung has it.</summary>
        void NotifyInvalidLabel(string label, bool alreadyUsed = false);
    }
}
