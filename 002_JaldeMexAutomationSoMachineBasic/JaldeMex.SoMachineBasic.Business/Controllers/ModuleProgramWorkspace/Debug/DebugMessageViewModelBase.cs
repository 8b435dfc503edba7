using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// A message of the program check about one element (a rung, a chart element, ...).
    /// </summary>
    public class DebugMessageViewModelBase
    {
        public DebugMessageViewModelBase(string message, object element, MessageLevel level, MessageSource source)
        {
            Message = message;
            Element = element;
            Level = level;
            Source = source;
        }

        public string Message { get; private set; }

        public object Element { get; private set; }

        public MessageLevel Level { get; private set; }

        public MessageSource Source { get; private set; }
    }
}
