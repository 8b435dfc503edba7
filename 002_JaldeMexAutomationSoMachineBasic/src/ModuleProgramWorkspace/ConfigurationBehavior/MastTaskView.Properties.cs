using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ConfigurationBehavior
{
    /// <summary>
    /// The editor of the task that the view's fields bind to through the element name.
    /// </summary>
    public partial class MastTaskView : UserControl
    {
        /// <summary>
        /// Identifies the <see cref="TaskEditorManager"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TaskEditorManagerProperty = DependencyProperty.Register(
            "TaskEditorManager", typeof(TaskEditorManager), typeof(MastTaskView), new PropertyMetadata(null));

        /// <summary>
        /// The editor of the MAST task shown.
        /// </summary>
        public TaskEditorManager TaskEditorManager
        {
            get { return (TaskEditorManager)GetValue(TaskEditorManagerProperty); }
            set { SetValue(TaskEditorManagerProperty, value); }
        }
    }
}
