/*
 * Status icons whose mouse handlers forward clicks to the main presenter's attached view. The
 * status icon opens the software error window, and the tracing icon opens the trace view. Each
 * handler reads a MainPresenter from DataContext and does nothing when none is there.
 */
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    /// <summary>
    /// Interaction logic for ProgramTabStatusIcon.xaml
    /// </summary>
    public partial class ProgramTabStatusIcon : UserControl
    {
        public ProgramTabStatusIcon()
        {
            InitializeComponent();
        }

        void OnIconStatusClick(object sender, MouseButtonEventArgs e)
        {
            var mainPresenter = DataContext as MainPresenter;
            if (mainPresenter != null)
            {
                mainPresenter.AttachedView.NavigateToSoftwareErrorWindow();
            }
        }

        void OnIsTracingClick(object sender, MouseButtonEventArgs e)
        {
            var mainPresenter = DataContext as MainPresenter;
            if (mainPresenter != null)
            {
                mainPresenter.AttachedView.NavigateToTraceView();
            }
        }
    }
}
