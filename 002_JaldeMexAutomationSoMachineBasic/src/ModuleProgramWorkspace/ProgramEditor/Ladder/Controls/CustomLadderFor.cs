/*
 * Ladder FOR block control whose template may hold a button named forAssistantButton. Clicking it
 * opens a modal assistant window, but only when the DataContext is a LadderForViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	public class CustomLadderFor : Control
	{
		private Button _forAssistantButton;
		static CustomLadderFor()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderFor), new FrameworkPropertyMetadata(typeof(CustomLadderFor)));
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// If the template has no element of that name, or it is not a Button, no click handler
			// is attached and the assistant cannot be opened.
			_forAssistantButton = Template.FindName("forAssistantButton", this) as Button;
			SubscribeToEvent();
		}

		private void SubscribeToEvent()
		{
			if(_forAssistantButton != null)
			{
				_forAssistantButton.Click += (sender, args) => OpenAssistant();
			}
		}

		private void OpenAssistant()
		{
			var forViewModel = DataContext as LadderForViewModel;
			if(forViewModel != null)
			{
				// Borderless, fixed 300 by 300 window centred on the main window; ShowDialog
				// blocks until it closes. The assistant receives the popup and a
				// ForAssistantViewModel built from this block's view model.
				var popup = new PopupWindows
				{
					Owner = Application.Current.MainWindow,
					WindowStyle = WindowStyle.None,
					Height = 300,
					Width = 300,
					ResizeMode = ResizeMode.NoResize,
					WindowStartupLocation = WindowStartupLocation.CenterOwner,
					Title = DisplayModules.Resources.LocalizationResources.ForAssistantTitle
				};
				var forAssistant = new ForAssistant(popup);
				forAssistant.DataContext = new ForAssistantViewModel(forViewModel);
				popup.PopupContent = forAssistant;
				popup.ShowDialog();
			}
		}
	}
}
