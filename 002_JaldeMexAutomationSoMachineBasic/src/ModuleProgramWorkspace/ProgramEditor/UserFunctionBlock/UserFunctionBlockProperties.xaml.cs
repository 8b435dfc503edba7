namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.UserFunctionBlock
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;

    /// <summary>
    /// Interaction logic for UserFunctionBlockProperties.xaml
    /// </summary>
    public partial class UserFunctionBlockProperties : DragableFromWorkspaceView
    {
        public UserFunctionBlockProperties()
        {
            this.InitializeComponent();
            this.DataContext = new UserFunctionBlockPresenter();
        }

        /// <summary>
        /// Acts only on a real switch from one value to another (one added, one removed), so an
        /// initial selection does not commit. EndEdit pushes the edited cell value to the
        /// controller immediately instead of waiting for the row to lose focus.
        /// </summary>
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
