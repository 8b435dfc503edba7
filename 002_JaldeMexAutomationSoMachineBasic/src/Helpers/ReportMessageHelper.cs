/*
 * Shows report messages in a modal popup centred on its owner, in three variants that differ in
 * which ReportView options they set and what they return. Each variant builds a borderless,
 * fixed-size PopupWindows sized to its content and puts a ReportView tied to that window inside
 * it. It then hooks F1 to help and blocks in ShowDialog until the popup closes. Results are read
 * from the ReportView only after ShowDialog has returned.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    public class ReportMessageHelper
    {
       public static void ShowReportMessages(IEnumerable<ReportMessage> messages, 
                                             Window owner,
                                             string title,
                                             bool allowSave = true)
       {
           // The current override cursor is saved first so it can be put back after the dialog. In
           // the saving variant it is cleared, which lets the popup's elements show their own
           // cursors while it is open.
           Cursor overrideCursor = Mouse.OverrideCursor;
           if (allowSave)
           {
               Mouse.OverrideCursor = null;
           }
         var window = new PopupWindows()
                {
                    Owner = owner,
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    Title = title
                };
            window.PopupContent = new ReportView(window)
                {
                    AllowSave = allowSave,
                    Messages = messages
                };
           HelpSubscriptionHelper.SubscribeF1ToHelp(window);
           window.ShowDialog();
           // Restoring uses the same allowSave test, so with allowSave false the override cursor
           // is never read back or changed.
           if (allowSave)
           {
               Mouse.OverrideCursor = overrideCursor;
           }
        }

       public static bool ShowReportMessagesWithConfirmation(IEnumerable<ReportMessage> messages,
                                             Window owner,
                                             string title,
                                             bool allowConfirm = true)
       {
         var window = new PopupWindows()
         {
             Owner = owner,
             WindowStyle = WindowStyle.None,
             ResizeMode = ResizeMode.NoResize,
             WindowStartupLocation = WindowStartupLocation.CenterOwner,
             SizeToContent = SizeToContent.WidthAndHeight,
             Title = title
         };
         // AllowClose and AskConfirmation are always opposite here: asking for confirmation turns
         // plain closing off, and the reverse. Saving is never offered in this variant.
         var reportView = new ReportView(window)
         {
             AllowSave = false,
             AllowClose = !allowConfirm,
             AskConfirmation = allowConfirm,
             Messages = messages
         };
            window.PopupContent = reportView;
           HelpSubscriptionHelper.SubscribeF1ToHelp(window);
           window.ShowDialog();
           // Response is read after ShowDialog returns, so it holds whatever the view set while
           // the popup was open.
           return reportView.Response;
        }

       public static Tuple<bool,bool> ShowReportMessagesWithConfirmationAndRemember(IEnumerable<ReportMessage> messages,
                                             Window owner,
                                             string title, 
                                             bool allowConfirm = true, 
                                             bool allowContinue = false,
                                             bool allowExit = false,
                                             bool allowRemember = true,
                                             bool allowContactRepresentativeNote = true)
       {
           var window = new PopupWindows()
           {
               Owner = owner,
               WindowStyle = WindowStyle.None,
               ResizeMode = ResizeMode.NoResize,
               WindowStartupLocation = WindowStartupLocation.CenterOwner,
               SizeToContent = SizeToContent.WidthAndHeight,
               Title = title
           };
           // Closing and saving are both off whatever the arguments. The other options, including
           // whether remembering the choice is allowed, come straight from the caller.
           var reportView = new ReportView(window)
           {
               AllowSave = false,
               AllowClose = false,
               AskConfirmation = allowConfirm,
               Messages = messages,
               AllowRememberChoice = allowRemember,
               AllowContinue = allowContinue,
               AllowExit = allowExit,
               AllowContactRepresentativeNote = allowContactRepresentativeNote
           };
            window.PopupContent = reportView;
           HelpSubscriptionHelper.SubscribeF1ToHelp(window);
           window.ShowDialog();
           // Item1 is the view's Response and Item2 its RememberChoice. For example, (true, true)
           // means both were set when the popup closed.
           return new Tuple<bool, bool>(reportView.Response, reportView.RememberChoice);
        }
    }
}
