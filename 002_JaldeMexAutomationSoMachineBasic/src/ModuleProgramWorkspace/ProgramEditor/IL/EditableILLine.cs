using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL
{
    /// <summary>
    /// The instruction text of an IL line (its DataContext is the InstructionLineViewModel): edited in
    /// place, the line being in edition while the box has the keyboard focus.
    /// </summary>
    public class EditableILLine : TextBox
    {
        public EditableILLine()
            : this("InstText")
        {
        }

        protected EditableILLine(string path)
        {
            SetBinding(TextProperty, new Binding(path) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
        }

        private InstructionLineViewModel Line
        {
            get { return DataContext as InstructionLineViewModel; }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (Line != null) SetEditing(Line, true);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            if (Line != null) SetEditing(Line, false);
        }

        protected virtual void SetEditing(InstructionLineViewModel line, bool editing)
        {
            line.IsEditing = editing;
        }
    }
}
