using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramConversion
{
    /// <summary>
    /// The ladder counterparts of IL operands.
    /// </summary>
    public static class ILtoLadderConverter
    {
        private static readonly string[] FunctionBlockPrefixes = { "%R", "%DR", "%SCH", "%FC", "%HSC", "%PLS", "%PWM", "%PTO", "%FREQGEN", "%MSG", "%SBR", "%SC" };

        /// <summary>
        /// The ladder block for a function block address: %TM timers, %C counters, the other
        /// instances (%R, %DR, %HSC, ...) as plain blocks, and any other "%name" as a user
        /// function block; None when the text is no address.
        /// </summary>
        public static ProgramElementTypes GetFunctionBlockTypeFromDescriptor(string descriptor)
        {
            if (string.IsNullOrEmpty(descriptor) || descriptor[0] != '%' || descriptor.Length < 2)
                return ProgramElementTypes.None;
            int end = 1;
            while (end < descriptor.Length && char.IsLetter(descriptor[end])) end++;
            string prefix = descriptor.Substring(0, end);
            bool indexed = end > 1 && end < descriptor.Length && char.IsDigit(descriptor[end]);
            if (indexed && string.Equals(prefix, "%TM", StringComparison.OrdinalIgnoreCase))
                return ProgramElementTypes.TimerFunctionBlock;
            if (indexed && string.Equals(prefix, "%C", StringComparison.OrdinalIgnoreCase))
                return ProgramElementTypes.CounterFunctionBlock;
            if (indexed && FunctionBlockPrefixes.Contains(prefix, StringComparer.OrdinalIgnoreCase))
                return ProgramElementTypes.FunctionBlock;
            return ProgramElementTypes.UserFunctionBlock;
        }
    }
}
