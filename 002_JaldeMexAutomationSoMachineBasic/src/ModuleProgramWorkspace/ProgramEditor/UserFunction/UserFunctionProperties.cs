/*
 * Code-behind for the user function properties view: it sets a new UserFunctionPresenter as its
 * data context and commits the data grid's pending edit when a combo box swaps exactly one
 * selected item for another.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.UserFunction
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    public partial class UserFunctionProperties : UserControl
    {
        public UserFunctionProperties()
        {
            this.InitializeComponent();

            this.DataContext = new UserFunctionPresenter();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // force data to be committed to Business layer for data synchro (Dirty data solution)
            if (e != null && e.AddedItems.Count == 1 && e.RemovedItems.Count == 1)
            {
                this.dataGrid.EndEdit();
            }
        }
    }
}
