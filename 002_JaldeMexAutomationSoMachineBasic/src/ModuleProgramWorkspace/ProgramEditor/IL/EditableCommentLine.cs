using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL
{
    /// <summary>
    /// The comment of an IL line (its DataContext is the InstructionLineViewModel): edited in
    /// place, the line being in edition while the box has the keyboard focus.
    /// </summary>
    public class EditableCommentLine : TextBox
    {
        public EditableCommentLine()
        {
            SetBinding(TextProperty, new Binding("Comment") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
        }

        private InstructionLineViewModel Line
        {
            get { return DataContext as InstructionLineViewModel; }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (Line != null) Line.IsEditingComment = true;
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            if (Line != null) Line.IsEditingComment = false;
        }
    }
}
