using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.LanguageModel
{
    /// <summary>
    /// The elementary types of the language and their kinds.
    /// </summary>
    public class LanguageTypeInfo
    {
        private static readonly HashSet<string> NumberTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SINT", "INT", "DINT", "USINT", "UINT", "UDINT", "BYTE", "WORD", "DWORD", "REAL"
        };

        /// <summary>True for an integer, bit string or real type (not BOOL, TIME or a string).</summary>
        public bool IsNumber(string typeName)
        {
            return !string.IsNullOrEmpty(typeName) && NumberTypes.Contains(typeName.Trim());
        }
    }
}
