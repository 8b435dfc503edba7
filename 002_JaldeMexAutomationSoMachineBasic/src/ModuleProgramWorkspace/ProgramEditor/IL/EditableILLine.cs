using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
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

        /// <summary>
        /// The box handles the click itself, so the grid of rungs does not select the rung: the
        /// line typed in makes its rung the selected one, whose lines the IL keys act on, and is
        /// its only line in edition (Enter opens the new line after the line in edition).
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (Line != null)
            {
                var rung = Line.ParentRung as RungController;
                if (rung != null && rung.PouController != null && rung.PouController.SelectedRung != rung)
                {
                    rung.PouController.SelectedRung = rung;
                }
                if (rung != null)
                {
                    foreach (var other in rung.InstructionLines)
                    {
                        other.IsEditing = false;
                    }
                }
                SetEditing(Line, true);
            }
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
