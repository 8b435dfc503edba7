using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The view of one rung: link drawing and element dragging in ladder, caret and line lookup in IL.
    /// </summary>
    public interface IRungView
    {
        bool IsDrawing { get; }

        void StartDrawing();

        void DrawInDirection(DrawingDirection direction);

        void StopDrawing();

        /// <summary>Cancels the link being drawn; false when there was none.</summary>
        bool CancelDrawing();

        void CancelDragging();

        void ShowCrossRefFromIl();

        /// <summary>The caret position in the IL line that <paramref name="source"/> belongs to, or -1.</summary>
        int GetInstructionLineCarretPosition(object source);

        InstructionLineViewModel GetInstructionLineViewModel(object source);
    }
}
