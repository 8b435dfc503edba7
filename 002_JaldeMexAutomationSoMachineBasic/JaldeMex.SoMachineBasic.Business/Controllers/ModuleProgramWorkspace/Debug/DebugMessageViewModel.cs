using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// A program message as the message list shows it: in the section of its severity, grouped by
    /// POU then rung, at its position in the check's output.
    /// </summary>
    public class DebugMessageViewModel
    {
        public DebugMessageViewModel(DebugMessage message, string pouName, int position)
        {
            MessageBase = message;
            Position = position;
            FirstGroupName = pouName ?? string.Empty;
            SecondGroupName = message.Rung == null
                ? string.Empty
                : (string.IsNullOrEmpty(message.Rung.Name) ? Common.CommonResources.LocalizationResources.NormalRung + " " + message.Rung.RungIndex : message.Rung.Name);
            SectionRank = IsError(message.Level) ? 2 : IsWarning(message.Level) ? 1 : 0;
        }

        public DebugMessage MessageBase { get; private set; }

        public string Text
        {
            get { return MessageBase.Text; }
        }

        public string FirstGroupName { get; private set; }

        public string SecondGroupName { get; private set; }

        /// <summary>
        /// Errors 2, warnings 1, other messages 0: higher sections come first.
        /// </summary>
        public int SectionRank { get; private set; }

        public int Position { get; private set; }

        /// <summary>
        /// Whether a message of that level is an error (the list's errors section, the program status).
        /// </summary>
        internal static bool IsError(MessageLevel level)
        {
            return level == MessageLevel.Error || level == MessageLevel.ERRORS || level == MessageLevel.ERRORS_DIOCT
                || level == MessageLevel.RuntimeError || level == MessageLevel.SourceCodeError;
        }

        /// <summary>
        /// Whether a message of that level is a warning (the list's warnings section, the program status).
        /// </summary>
        internal static bool IsWarning(MessageLevel level)
        {
            return level == MessageLevel.Warning || level == MessageLevel.WARNINGS || level == MessageLevel.WARNINGS_DIOCT;
        }
    }
}
