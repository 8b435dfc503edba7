using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    public static class PouRungNameHelper
    {
        /// <summary>
        /// The label shown before a rung's name in the program tree: "Rung 2" for a rung of an
        /// IL/Ladder unit, "Tr 2" for a transition condition; empty without a rung.
        /// </summary>
        public static string RungTextBefore(RungEntity rung, PouType pouType)
        {
            if (rung == null)
            {
                return string.Empty;
            }
            var prefix = pouType == PouType.Txt ? "Tr" : "Rung";
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", prefix, rung.RungIndex);
        }
    }
}
