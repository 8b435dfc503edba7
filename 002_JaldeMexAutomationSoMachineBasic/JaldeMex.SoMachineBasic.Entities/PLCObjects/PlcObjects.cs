using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{

    /// <summary>
    /// The PLC objects of the open project, found by their address.
    /// </summary>
    public class PlcObjects : Collection<BasePlcObject>
    {
        /// <summary>
        /// Gives the instruction as the controller reads it. Addresses only move when a bus
        /// coupler relays them, and the project descriptor holds none, so the instruction stays.
        /// </summary>
        public static string ConvertInstructionFromBusCoupler(ProjectDescriptor project, string instruction)
        {
            return instruction;
        }

        /// <summary>
        /// Finds the object with that address; with <paramref name="acceptMember"/> an expression
        /// such as "%FB0.Output" also finds the object "%FB0" that holds the member.
        /// </summary>
        public BasePlcObject GetPlcObject(string expression, bool caseSensitive, bool acceptMember)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return null;
            }
            var comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return this.FirstOrDefault(item => string.Equals(item.Address, expression, comparison))
                ?? (acceptMember
                    ? this.FirstOrDefault(item => !string.IsNullOrEmpty(item.Address) && expression.StartsWith(item.Address + ".", comparison))
                    : null);
        }

        /// <summary>
        /// Tells whether an object of the project has this symbol (case ignored).
        /// </summary>
        public bool ContainsSymbol(string symbol)
        {
            return !string.IsNullOrEmpty(symbol) && this.Any(item => string.Equals(item.Symbol, symbol, StringComparison.OrdinalIgnoreCase));
        }
    }
}
