/*
 * Hosts the mapping grid and opens a modal PID or drum assistant window when a
 * ProgramDataOpenAssistantEvent arrives. The subscription is made when the control loads, and
 * events are delivered on the UI thread. A static field holds the open assistant, so while one is
 * showing, further requests from any MappingGrid are ignored. Closing the window clears the field,
 * which lets the next request open a new assistant. Requests carrying other view model types do
 * nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping
{
    public partial class MappingGrid : UserControl
    {
        /// <summary>
        /// This field is shared by all MappingGrid instances and is non-null only while an
        /// assistant window is open.
        /// </summary>
        private static PopupWindows _assistantWindows;

        public MappingGrid()
        {
            this.InitializeComponent();

            this.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Prism delivers the event on the UI thread, which is needed because the handler
            // creates and shows WPF windows.
            PresenterHelper.Suscribe<ProgramDataOpenAssistantEvent, ProgramDataOpenAssistantEventArgs>(this.OnProgramDataOpenAssistant, ThreadOption.UIThread);
        }

        private void OnProgramDataOpenAssistant(ProgramDataOpenAssistantEventArgs e)
        {
            // While an assistant is already open, the request is dropped and not queued.
            if (_assistantWindows == null)
            {
                if (e.DataConfigurationViewModel is PidViewModel)
                {
                    // The PID assistant is a fixed 900x700 window with no border, centred on the
                    // main window.
                    _assistantWindows = new PopupWindows
                    {
                        Owner = Application.Current.MainWindow,
                        WindowStyle = WindowStyle.None,
                        Height = 700,
                        Width = 900,
                        ResizeMode = ResizeMode.NoResize,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Title = LocalizationResources.lblPidAssistant
                    };

                    // Pressing F1 in the assistant window opens help.
                    HelpSubscriptionHelper.SubscribeF1ToHelp(_assistantWindows);

                    // The assistant shares this grid's DataContext and receives the window that
                    // hosts it.
                    _assistantWindows.PopupContent = new PidAssistant(_assistantWindows) { DataContext = this.DataContext };

                    // Closed is hooked before ShowDialog because ShowDialog blocks until the
                    // window closes.
                    _assistantWindows.Closed += this.OnAssistantClosed;

                    // The call returns only after the window has closed, so the field stays set
                    // for the whole dialog.
                    _assistantWindows.ShowDialog();
                }
                else if (e.DataConfigurationViewModel is DrumViewModel)
                {
                    // The drum assistant uses the same window setup as the PID one, but at
                    // 690x670.
                    _assistantWindows = new PopupWindows
                    {
                        Owner = Application.Current.MainWindow,
                        WindowStyle = WindowStyle.None,
                        Height = 670,
                        Width = 690,
                        ResizeMode = ResizeMode.NoResize,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Title = LocalizationResources.lblDrumAssistant
                    };

                    _assistantWindows.PopupContent = new DrumAssistant(_assistantWindows) { DataContext = this.DataContext };

                    HelpSubscriptionHelper.SubscribeF1ToHelp(_assistantWindows);

                    _assistantWindows.Closed += this.OnAssistantClosed;

                    _assistantWindows.ShowDialog();
                }
            }
        }

        private void OnAssistantClosed(object sender, EventArgs e)
        {
            // Unhooking the handler and clearing the shared field lets the next event open a fresh
            // assistant.
            _assistantWindows.Closed -= this.OnAssistantClosed;
            _assistantWindows = null;
        }
    }
}
