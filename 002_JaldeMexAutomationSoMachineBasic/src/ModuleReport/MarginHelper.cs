/*
 * Upper limit for a sum of margins: 200 hundredths of an inch, that is 2 inches.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport
{
    public static class MarginHelper
    {
        public const  double MAX_MARGIN_SUM_HUNDREDTHS_OF_AN_INCH = 200.0;
    }
}
