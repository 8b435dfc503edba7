using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The editing context shared by the program editor views: the tool of the POU being edited.
    /// </summary>
    public static class ProgramEditorContext
    {
        private static LadderProgramElement _selectedTool = new LadderProgramElement(ProgramElementTypes.None);

        /// <summary>
        /// Gets or sets the ladder tool in use; null resets it to no tool.
        /// </summary>
        public static LadderProgramElement SelectedTool
        {
            get { return _selectedTool; }
            set { _selectedTool = value ?? new LadderProgramElement(ProgramElementTypes.None); }
        }
    }
}
