namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// The list of smart coding functions offered while typing, one name a line.
    /// </summary>
    public class SmartCodingFunctionSuggestionsListBox : ListBox
    {
        public SmartCodingFunctionSuggestionsListBox()
        {
            DisplayMemberPath = "FunctionIdentifier";
            IsTabStop = false;
            MinWidth = 120;
        }
    }
}
