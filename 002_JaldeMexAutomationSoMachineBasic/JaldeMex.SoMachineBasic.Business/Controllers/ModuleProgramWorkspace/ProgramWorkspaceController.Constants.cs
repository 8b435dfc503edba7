/*
 * Resets every constant of the software configuration to "0" as a single undoable step, allowed
 * only while the application is stopped and the configuration can be edited.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Reset of the values of the program's constants (%KW, %KD, %KF).
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        public bool ResetConstantsCommandCanExecute()
        {
            // A constant counts as set when its value is neither empty nor exactly "0"; "0.0"
            // therefore counts as set and enables the reset.
            return !ApplicationContext.IsRunning && ApplicationContext.CanEditConfiguration
                && CurrentProject.SoftwareConfiguration.AllConstants.Any(c => !string.IsNullOrEmpty(c.Value) && c.Value != "0");
        }

        /// <summary>Sets every constant's value back to 0, as one undo step.</summary>
        public void ResetConstantsCommandExecute()
        {
            if (!ResetConstantsCommandCanExecute())
            {
                return;
            }
            var constants = CurrentProject.SoftwareConfiguration.AllConstants.ToList();
            // The old values are taken before the reset, index for index with the constants list,
            // so undo can put each one back on the same constant.
            var values = constants.Select(c => c.Value).ToList();
            System.Action reset = () => constants.ForEach(c => c.Value = "0");
            // The reset runs once now; the same delegate is recorded as the redo action.
            reset();
            TransactionManager.Record(new UndoRedoCommand("Reset constants",
                () => { for (int i = 0; i < constants.Count; i++) constants[i].Value = values[i]; },
                reset));
        }
    }
}
