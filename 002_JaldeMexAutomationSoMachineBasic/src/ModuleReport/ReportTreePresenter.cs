using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Report;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Report;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport
{
    /// <summary>
    /// The tree of the report's sub-reports: checking or unchecking one includes it in the next
    /// report or leaves it out.
    /// </summary>
    public class ReportTreePresenter
    {
        #region Constructors

        /// <summary>
        /// One subscription for every tree: each activation change reaches the sub-report of its id.
        /// </summary>
        static ReportTreePresenter()
        {
            PresenterHelper.Suscribe<SubReportActivationChangedEvent, SubReportActivationChangedEventArgs>(OnSubReportActivationChanged, ThreadOption.PublisherThread);
        }

        /// <summary>
        /// A root item with an item per sub-report of the report manager, checked as it is.
        /// </summary>
        public ReportTreePresenter()
        {
            Root = new ReportTreeItemViewModel(Resources.LocalizationResources.ReportHeader) { IsExpanded = true };
            foreach (SubReport report in ReportManager.Instance.SubReports)
            {
                var item = new ReportTreeItemViewModel(report) { Parent = Root };
                Root.Children.Add(item);
                item.SetActivated(report.IsActivated, false);
            }

            Items = new ObservableCollection<ReportTreeItemViewModel> { Root };
        }

        #endregion

        #region Properties

        /// <summary>
        /// The root item; unchecking it leaves every sub-report out.
        /// </summary>
        public ReportTreeItemViewModel Root { get; private set; }

        /// <summary>
        /// The items of the tree: the root alone.
        /// </summary>
        public ObservableCollection<ReportTreeItemViewModel> Items { get; private set; }

        #endregion

        #region Event handlers

        private static void OnSubReportActivationChanged(SubReportActivationChangedEventArgs e)
        {
            foreach (SubReport report in ReportManager.Instance.SubReports.Where(r => r.Guid == e.Id))
            {
                report.IsActivated = e.IsActivated;
            }
        }

        #endregion
    }
}
