#region Using Directives

using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace
{
  /// <summary>
  /// Interaction logic for ExportTraceDataView.xaml
  /// </summary>
  public partial class ExportTraceDataView
  {
    #region Public constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="ExportTraceDataView" /> class.
    /// </summary>
    public ExportTraceDataView()
    {

      InitializeComponent();
    }

    #endregion

  }
}
