using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL
{
    /// <summary>
    /// The comment of an IL line (its DataContext is the InstructionLineViewModel): edited in
    /// place, the comment being in edition while the box has the keyboard focus.
    /// </summary>
    public class EditableCommentLine : EditableILLine
    {
        public EditableCommentLine()
            : base("Comment")
        {
        }

        protected override void SetEditing(InstructionLineViewModel line, bool editing)
        {
            line.IsEditingComment = editing;
        }
    }
}
