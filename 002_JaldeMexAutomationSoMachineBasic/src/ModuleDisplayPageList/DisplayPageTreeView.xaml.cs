using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList
{
   /// <summary>
   /// The display page tree view
   /// </summary>
   public partial class DisplayPageTreeView : IDisplayView
   {
      #region Public methods

      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="DisplayPageTreeView" /> class.
      /// </summary>
      public DisplayPageTreeView()
      {
         this.InitializeComponent();

         _presenter = new DisplayPageListPresenter()
         {
            AttachedView = this
         };

         DataContext = _presenter;

         DataContextChanged += OnDataContextChanged;

         // The source object is read once here, so a later change of project or PLC leaves this
         // binding on the old serial line configuration.
         Binding dataContextBinding = new Binding()
         {
            Source = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration,
            Path = new PropertyPath("ModemReference", new object[] { }),
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
         };

         // Only the converter decides whether the grid is enabled; NotifyOnSourceUpdated lets the
         // enabled state follow changes to ModemReference.
         MultiBinding binding = new MultiBinding()
         {
            Bindings = { dataContextBinding },
            Converter = new ModemNameOrIsConnectedToBoolConverter(),
            NotifyOnSourceUpdated = true
         };

         // The binding is set on the inner grid rather than the control, so the tree and its
         // handlers are disabled while the UserControl itself stays enabled.
         mg.SetBinding(IsEnabledProperty, binding);
      }

      #endregion

      #endregion

      #region IDisplayView Members

      /// <summary>
      /// Display the specified message.
      /// </summary>
      /// <param name="message">The message.</param>
      /// <param name="title">The title.</param>
      /// <param name="level">The level.</param>
      public void Display(string message, string title, InformationLevel level)
      {
      }

      /// <summary>
      /// Asks the specified message.
      /// </summary>
      /// <param name="message">The message.</param>
      /// <param name="title">The title.</param>
      /// <param name="level">The level.</param>
      /// <param name="possibleResponses">The possible responses.</param>
      /// <returns></returns>
      public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
      {
         return DialogBoxHelper.Ask(message, title, possibleResponses, this);
      }

      /// <summary>
      /// Shows the report messages.
      /// </summary>
      /// <param name="messages">The messages.</param>
      /// <param name="reportName">Name of the report.</param>
      /// <param name="allowSave">if set to <c>true</c> [allow save].</param>
      public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
      {
      }

      #endregion

      #region Private methods

      /// <summary>
      /// Occurs when DataContext property value changed.
      /// </summary>
      /// <param name="sender">"Sender" parameter.</param>
      /// <param name="e">"Arguments" parameter.</param>
      private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         // The presenter field follows DataContext; if a context that is not a
         // DisplayDataListPresenter is assigned, the field becomes null and the handlers below
         // would fail on it.
         this._presenter = this.DataContext as DisplayPageListPresenter;
      }

      /// <summary>
      /// Treeviews the selected change handler.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs{System.Object}" /> instance containing the event data.</param>
      private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
      {
         // Reselecting the same item raises no page change event and does not publish again.
         if (e.NewValue == e.OldValue)
         {
            return; 
         }

         // Only tree items carry a page; anything else leaves the current selection and published
         // page untouched.
         var item = e.NewValue as DisplayTreeItemViewModel;
         if (item == null)
         {
            return;
         }

         // The presenter is updated before publishing so that subscribers reading it see the new
         // selection.
         _presenter.SelectedItem = item;
         SelectedPageChangeEventArgs eventArgs = new SelectedPageChangeEventArgs(_presenter, item.Page, item.Type);
         PresenterHelper.Publish<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(eventArgs);
      }

      /// <summary>
      /// Display the context menu on right button clicked.
      /// </summary>
      /// <param name="sender">The sender of the event.</param>
      /// <param name="e">The event's arguments.</param>
      private void TreeView_OnMouseDown(object sender, MouseButtonEventArgs e)
      {
         // MouseDown fires for every button; only a press that includes the right button opens the
         // menu.
         if (e.RightButton != MouseButtonState.Pressed)
         {
            return;
         }

         TreeView tree;
         if (!TryGetTreeViewFromSender(sender, out tree))
         {
            return;
         }

         DisplayTreeItemViewModel item;
         // The menu is built for the selected item, not for the node under the pointer, so nothing
         // opens when no item is selected.
         if (!TryGetViewModelFromTreeView(tree, out item))
         {
            return;
         }

         _presenter.CreateContextMenu(this, item);
      }
      
      /// <summary>
      /// Change to renaming mode on left button double clicked.
      /// </summary>
      /// <param name="sender">The sender of the event.</param>
      /// <param name="e">The event's arguments.</param>
      private void TreeView_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
      {
         TreeView tree;
         if (!TryGetTreeViewFromSender(sender, out tree))
         {
            return;
         }

         DisplayTreeItemViewModel item;
         if (!TryGetViewModelFromTreeView(tree, out item))
         {
            return;
         }

         // While locked or connected, double-click also cancels any renaming already in progress
         // instead of only refusing to start one.
         if (_presenter.IsLockedOrConnected)
         {
            item.RenamingMode = false;
         }
         else
         {
            item.ChooseToEnableRenamingMode();
         }
      }

      /// <summary>
      /// Tries the get tree view from sender.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="tree">The tree view.</param>
      /// <returns></returns>
      private static bool TryGetTreeViewFromSender(object sender, out TreeView tree)
      {
         tree = sender as TreeView;
         return tree != null;       
      }
      
      /// <summary>
      /// Tries the get view model from tree view.
      /// </summary>
      /// <param name="tree">The tree.</param>
      /// <param name="item">The Item.</param>
      /// <returns></returns>
      private static bool TryGetViewModelFromTreeView(TreeView tree, out DisplayTreeItemViewModel item)
      {
         item = tree.SelectedItem as DisplayTreeItemViewModel;
         return item != null;
      }

      #endregion

      #region Private properties

      /// <summary>
      /// Gets or sets a value indicating whether is handling text.
      /// </summary>
      /// <value>
      ///   <c>true</c> if this instance is handling text; otherwise, <c>false</c>.
      /// </value>
      private bool IsHandlingText { get; set; }

      #endregion

      #region Private event method

      /// <summary>
      /// Occurs when Text is changed.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
      private void TextBoxBase_OnTextChanged(object sender, TextChangedEventArgs e)
      {
         // Fires for the rename text boxes inside the tree (the tree handles their bubbling
         // event); any other source is ignored.
         if (!(e.OriginalSource is TextBox))
         {
            return;
         }

         TextBox tbxSender = e.OriginalSource as TextBox;
         string text = tbxSender.Text;
         // An empty name is left alone, so the user can clear the box before typing.
         if (string.IsNullOrEmpty(text))
         {
            return;
         }

         // Setting Text below raises this event again; the flag stops that nested call from
         // shrinking the text a second time.
         if (this.IsHandlingText)
         {
            return;
         }

         try
         {
            this.IsHandlingText = true;
            if (e.Changes != null && e.Changes.Count > 0)
            {
               // The initial caret value is overwritten by the out parameter and only serves to
               // satisfy definite assignment.
               int caretIndex = tbxSender.CaretIndex;
               // The page name limit is passed to the keypad fitting helper; the returned caret
               // index is where the caret should sit in the shortened text.
               string newText = DisplayValidationHelper.ShrinkToFitKeyPadControl(
                  text,
                  DisplayApplicationController.MaxPageNameLength,
                  e,
                  out caretIndex);
               // Text and caret are written back only when the helper changed something, which
               // avoids a needless extra TextChanged and caret jump.
               if (string.CompareOrdinal(text, newText) != 0)
               {
                  tbxSender.Text = newText;
                  tbxSender.CaretIndex = caretIndex;
               }
            }
         }
         catch (ArgumentOutOfRangeException)
         {
         }
         finally
         {
            // Reset in finally so that an exception cannot leave the flag set and block every
            // later edit.
            this.IsHandlingText = false;
         }
      }

      #endregion
      
      #region Fields

      private DisplayPageListPresenter _presenter;

      #endregion
   }
}
