#region Using Directives
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using JaldeMex.Automation.SoMachineBasic.Entities;
using System.Diagnostics.CodeAnalysis;
#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace
{
    /// <summary>
    ///   Interaction logic for TraceView.xaml
    /// </summary>
    public partial class TraceView
    {
        #region Public constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="TraceView" /> class.
        /// </summary>
        public TraceView()
        {
            InitializeComponent();
            // The view language follows the application culture, so the bindings format numbers
            // and times the same way as the rest of the tool.
            Language = XmlLanguage.GetLanguage(SoMachineBasicContext.Instance.ApplicationContext.ApplicationCulture.IetfLanguageTag);

            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        #endregion

        #region Private methods

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Relative time is selected each time the view is loaded.
            this.radioButtonRelativeTime.IsChecked = true;
        }

        /// <summary>
        /// The chart draws the series of the trace lines of its view model.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = e.NewValue as TraceViewModel;
            this.traceChart.RenderableSeries = viewModel == null ? null
                : new System.Collections.ObjectModel.ObservableCollection<Abt.Controls.SciChart.Visuals.RenderableSeries.IRenderableSeries>(System.Linq.Enumerable.Select(viewModel.TraceLines, l => l.RenderSeries));
        }

        #endregion
    }
}
