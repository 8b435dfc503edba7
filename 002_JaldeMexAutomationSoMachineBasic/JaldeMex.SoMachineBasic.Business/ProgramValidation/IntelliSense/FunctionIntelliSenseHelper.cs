using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.IntelliSense.Models;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.IntelliSense
{
    /// <summary>
    /// The functions that smart coding offers while an operation is typed.
    /// </summary>
    public static class FunctionIntelliSenseHelper
    {
        /// <summary>Functions written before their operand, without parentheses.</summary>
        private static readonly string[] WithoutParenthesis = { "INC", "DEC" };

        private static readonly IList<FunctionIntelliSenseDescriptor> Functions = new InstructionValidatorManager().FunctionOperators
            .Select(f => new FunctionIntelliSenseDescriptor { FunctionIdentifier = f, HelpSectionId = f, UseParenthesis = !WithoutParenthesis.Contains(f) })
            .ToList();

        /// <summary>All the functions, in the order of the instruction list language.</summary>
        public static IList<FunctionIntelliSenseDescriptor> AllFunctions
        {
            get { return Functions; }
        }

        /// <summary>
        /// The functions whose name starts with the given text (any case), in alphabetical order;
        /// none for an empty text.
        /// </summary>
        public static IList<FunctionIntelliSenseDescriptor> GetMatchingFunctions(string text)
        {
            if (string.IsNullOrEmpty(text))
                return new List<FunctionIntelliSenseDescriptor>();
            return Functions.Where(f => f.FunctionIdentifier.StartsWith(text, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f.FunctionIdentifier, StringComparer.Ordinal).ToList();
        }
    }
}
