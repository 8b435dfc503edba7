/*
 * WPF control that, once loaded, hands itself to the RtcTimePresenter found in its DataContext,
 * then shows that presenter's messages, questions and report lists through shared dialog helpers.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.RtcTimeManagement
{
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using Helpers;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.RtcTime;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;

	public partial class RtcTimeView : UserControl, IRtcTimeView
	{
		public RtcTimeView()
		{
			this.InitializeComponent();
			this.Loaded += new RoutedEventHandler(this.RtcTimeViewLoaded);
		}

		private void RtcTimeViewLoaded(object sender, RoutedEventArgs e)
		{
			var presenter = this.DataContext as RtcTimePresenter;
			// With any other DataContext, or none, no presenter receives this view, so nothing is
			// attached.
			if (presenter != null)
			{
				presenter.OnViewLoaded(this);
			}
		}

		public void Display(string message, string title, InformationLevel level)
		{
			DialogBoxHelper.Display(message, title, level);
		}

		public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
		{
			// The level argument is dropped; this control is passed as the owner of the question
			// box.
			return DialogBoxHelper.Ask(message, title, possibleResponses, this);
		}

		public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
		{
			// Reports open over the application's main window rather than over this control.
			ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
		}
	}
}
