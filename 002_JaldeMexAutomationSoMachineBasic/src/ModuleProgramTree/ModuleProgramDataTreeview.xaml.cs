/*
 * Code-behind for a two-tab program tree view. Tab index 0 is the application tree and index 1 is
 * the toolbox tree, and it keeps a ProgramTreePresenter in step with the visible tab and with the
 * selection in each tree. Mouse, selection and keyboard events are turned into presenter property
 * changes and command calls. Keys the view does not consume itself go to the presenter's program
 * editor key event. It also owns the popup windows that show extracted watch lists, kept in one
 * dictionary. ExtractWatchListView adds to that dictionary, each window's Closing handler removes
 * from it, and the close-all, trace and rename handlers walk it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Events;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using CoreEvents = JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    /// <summary>
    /// Interaction logic for ModuleProgramDataTreeView.xaml
    /// </summary>
    public partial class ModuleProgramDataTreeView : IProgramTreeView
    {
        /// <summary>
        /// Each extracted watch list popup window, mapped to the controller that feeds its grid. An
        /// entry is added just before the window is shown and removed by that window's Closing
        /// handler, so the dictionary holds only windows that are still open.
        /// </summary>
        private Dictionary<PopupWindows, WatchListController> _extractedWatchList;

        /// <summary>
        /// Created once by the constructor and used as the DataContext. It is also the target of
        /// every selection change and keyboard command raised by this view.
        /// </summary>
        public ProgramTreePresenter Presenter { get; private set; }

        /// <summary>
        /// Wires the view to its presenter and to every UI event it handles. Handlers are attached
        /// only after InitializeComponent, because the named controls they use (tabControl,
        /// applicationTreeView, toolboxTreeView) exist only once the XAML is loaded.
        /// </summary>
        public ModuleProgramDataTreeView()
        {
            
            InitializeComponent();
            _extractedWatchList = new Dictionary<PopupWindows, WatchListController>();
            // AttachedView gives the presenter a reference back to this view, so it can call the
            // IProgramTreeView members below, such as dialogs, focus and watch list windows.
            Presenter = new ProgramTreePresenter {AttachedView = this};
            // XAML bindings resolve against the presenter.
            DataContext = Presenter;

            // Presenter to tab direction of the tab mapping; OnTabControlSelectionChanged does the
            // reverse. Only a TabItemType change moves the tab, and a type other than toolbox or
            // application throws.
            Presenter.PropertyChanged += (s, e) => 
            {
                if (e.PropertyName.Equals("TabItemType"))
                {
                    if (Presenter.TabItemType == CoreEvents.TabItemTypeEnum.ToolboxTabItem)
                    {
                        tabControl.SelectedIndex = 1;
                    }
                    else if (Presenter.TabItemType == CoreEvents.TabItemTypeEnum.ApplicationTabItem)
                    {
                        tabControl.SelectedIndex = 0;
                    }
                    else
                    {
                        throw new NotImplementedException("Another tab item is not already implemented");
                    }
                }
            };

            // Lets the control itself take keyboard focus.
            Focusable = true;

            
            // Unselects all items from ladder and IL when clicking on tree view
            applicationTreeView.PreviewMouseDown += (sender, args) => 
            {
                // The workspace controller is resolved from the service locator on every click
                // rather than stored. Selections are cleared only when the POU open in the
                // workspace is handled by an IlLadderController; other editors are left untouched.
                var workspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
                var ladderController = workspaceController.SelectedPouController as IlLadderController;

                if (ladderController != null)
                {
                    ladderController.UnselectAllLadderItems();
                    ladderController.UnselectAllIlItems();
                }
            };

            // Each tree keeps the presenter's selected item for its own tab: application items go
            // to SelectedApplicationItem and toolbox items go to SelectedToolboxItem.
            applicationTreeView.SelectionChanged += ApplicationTreeViewSelectionChanged;
            toolboxTreeView.SelectionChanged += ToolboxTreeViewSelectionChanged;

            // Both trees share the same single- and multi-select handlers. The handlers tell the
            // sources apart by which view model the event args carry, not by the sender.
            applicationTreeView.MultiSelectEvent += TreeViewOnMultiSelectEvent;
            applicationTreeView.SingleSelectEvent += TreeViewOnSingleSelectEvent;
            toolboxTreeView.SingleSelectEvent += TreeViewOnSingleSelectEvent;
            toolboxTreeView.MultiSelectEvent += TreeViewOnMultiSelectEvent;

            // Tab changes flow back into Presenter.TabItemType.
            tabControl.SelectionChanged += OnTabControlSelectionChanged;

            // PreviewKeyDown tunnels, so this runs before the focused child sees the key. Keys
            // typed into a TextBox, such as a rename box, are neither interpreted here nor
            // forwarded to the presenter.
            PreviewKeyDown += (s, e) =>
                                  {
                                      if (e.OriginalSource is TextBox)
                                      {
                                          return;
                                      }
                                      // Decides only whether the key is forwarded to the
                                      // presenter. e.Handled is never set, so the key still
                                      // travels on to the focused element.
                                      var alreadyHandled = false;

                                      //delete watchList from the program tree
                                      if (Presenter.TabItemType == CoreEvents.TabItemTypeEnum.ToolboxTabItem && Presenter.SelectedToolboxItem != null)
                                      {
                                          // F2 consumes the key even for items that are not
                                          // editable.
                                          if (e.Key == Key.F2)
                                          {
                                              alreadyHandled = true;
                                              // Renaming mode is switched on only when the item is
                                              // editable; for other items F2 leaves it off.
                                              Presenter.SelectedToolboxItem.RenamingMode = Presenter.SelectedToolboxItem.IsEditable;
                                          }
                                          else if (e.Key == Key.Delete && !Presenter.SelectedToolboxItem.RenamingMode)
                                          {
                                              // While renaming, Delete belongs to the text being
                                              // edited, so only an item that is not being renamed
                                              // can be deleted. On the toolbox tab, only watch
                                              // list items react to Delete.
                                              if (Presenter.SelectedToolboxItem.Type == CoreEvents.ProgramTreeItemType.WatchListTreeItem)
                                              {
                                                  if (Presenter.DeleteSelectedWatchListCommandCanExecute())
                                                  {
                                                      // The parent is captured before the command runs,
                                                      // because the selected item is the one being
                                                      // deleted.
                                                      var parent = Presenter.SelectedToolboxItem.Parent;
                                                      alreadyHandled = true;
                                                      Presenter.DeleteSelectedWatchListCommandExecute();

                                                      // select parent if collection is empty
                                                      if (!parent.Children.Any())
                                                      {
                                                          // When the last watch list under a node is deleted,
                                                          // the parent takes the selection both visually and
                                                          // in the presenter, so the toolbox selection never
                                                          // points at a removed item.
                                                          parent.IsSelected = true;
                                                          Presenter.SelectedToolboxItem = parent;
                                                      }
                                                  }
                                              }
                                          }
                                      }
                                          //delete application item from the program tree
                                      else if (Presenter.TabItemType == CoreEvents.TabItemTypeEnum.ApplicationTabItem && Presenter.SelectedApplicationItem != null)
                                      {
                                          if (e.Key == Key.F2)
                                          {
                                              alreadyHandled = true;
                                              // Same rename rule as the toolbox branch:
                                              // RenamingMode follows IsEditable.
                                              Presenter.SelectedApplicationItem.RenamingMode = Presenter.SelectedApplicationItem.IsEditable;
                                          }
                                          else if (e.Key == Key.Delete && !Presenter.SelectedApplicationItem.RenamingMode)
                                          {
                                              // Rung deletion covers both IL/ladder and Grafcet
                                              // rungs and needs the presenter's can-execute check.
                                              // When the check fails, the key is not consumed and
                                              // goes on to the presenter.
                                              if ((Presenter.SelectedApplicationItem.Type == CoreEvents.ProgramTreeItemType.IlLadderRungTreeItem || Presenter.SelectedApplicationItem.Type == CoreEvents.ProgramTreeItemType.GrafcetRungTreeItem) && Presenter.DeleteSelectedRungsCommandCanExecute())
                                              {
                                                  // avoid to do other job for another key presses inside the program tree
                                                  alreadyHandled = true;
                                                  Presenter.DeleteSelectedRungsCommandExecute();
                                              }
                                              else if ((Presenter.SelectedApplicationItem.Type == CoreEvents.ProgramTreeItemType.IlLadderPouTreeItem || Presenter.SelectedApplicationItem.Type == CoreEvents.ProgramTreeItemType.EventPouTreeItem || Presenter.SelectedApplicationItem.Type == CoreEvents.ProgramTreeItemType.FreePouTreeItem
                                                                  || Presenter.SelectedApplicationItem.Type == CoreEvents.ProgramTreeItemType.GrafcetPouTreeItem || Presenter.SelectedApplicationItem.Type == CoreEvents.ProgramTreeItemType.PeriodicPouTreeItem))
                                              {
                                                  // POU deletion accepts IL/ladder, event, free,
                                                  // Grafcet and periodic POU items. For any other item
                                                  // type, Delete is forwarded to the presenter.
                                                  if (Presenter.DeleteSelectedPousCommandCanExecute())
                                                  {
                                                      alreadyHandled = true;
                                                      Presenter.DeleteSelectedPousCommandExecute();
                                                  }
                                              }
                                          }
                                      }

                                      // some rungs or tasks can be focus using arrow keys
                                      if(e.Key == Key.Up || e.Key == Key.Down)
                                      {
                                          // Up and Down are always consumed, even when the
                                          // selection cannot move, so arrow keys are never
                                          // forwarded to the presenter.
                                          alreadyHandled = true;

                                          // Navigation runs only when the key came from a
                                          // FrameworkElement. It always reads
                                          // applicationTreeView's selection, whichever tab is
                                          // active.
                                          var fe = e.OriginalSource as FrameworkElement;

                                          if (fe != null)
                                          {

                                              // The first cast that succeeds picks which branch
                                              // handles the move. The three branches are checked
                                              // in this order.
                                              var pouSelectedTreeNodeViewModel = applicationTreeView.SelectedItem as PouTreeItemViewModel;
                                              var rungSelectedTreeNodeViewModel = applicationTreeView.SelectedItem as RungTreeItemViewModel;
                                              var watchListTreeItemViewModel = applicationTreeView.SelectedItem as WatchListTreeItemViewModel;
                                          
                                              if (pouSelectedTreeNodeViewModel != null)
                                              {
                                                  // The tree is a flat list, so the neighbour is one
                                                  // index up or down. For example, a selected POU at
                                                  // index 0 with Up gives -1, which is out of range,
                                                  // so nothing changes.
                                                  var selectedIndex = applicationTreeView.Items.IndexOf(pouSelectedTreeNodeViewModel);
                                                  if (e.Key == Key.Up)
                                                  {
                                                      selectedIndex--;
                                                  }
                                                  else
                                                  {
                                                      selectedIndex++;
                                                  }

                                                  // something to select in the list
                                                  if (selectedIndex >= 0 && selectedIndex < applicationTreeView.Items.Count)
                                                  {
                                                      // Movement stays within rows of the same kind. If a
                                                      // POU is selected and the neighbouring row is a
                                                      // rung, the cast gives null and the selection does
                                                      // not move.
                                                      var item = applicationTreeView.Items[selectedIndex] as PouTreeItemViewModel;
                                                      if (item != null)
                                                      {
                                                          // shift was pressed, then multiselect rungs
                                                          if (Keyboard.Modifiers == ModifierKeys.Shift)
                                                          {
                                                              // With Shift, a neighbour that is already
                                                              // subselected means the user is moving back over the
                                                              // selection, so the row being left is sent instead.
                                                              // For example, with POUs at 2 and 3 subselected and
                                                              // 3 selected, Shift+Up sends row 3; if only 3 were
                                                              // selected, it sends row 2.
                                                              TreeViewOnMultiSelectEvent(null, item.IsSubselected ? new Events.MultiselectEventArgs(pouSelectedTreeNodeViewModel, false) : new Events.MultiselectEventArgs(item, false));
                                                          }
                                                          else
                                                          {
                                                              // Without Shift, the neighbour goes through the same
                                                              // path as a click on a single item.
                                                              TreeViewOnSingleSelectEvent(null, new Events.SingleSelectEventArgs(item));
                                                          }
                                                      }
                                                  }
                                              }
                                              else if (rungSelectedTreeNodeViewModel != null)
                                              {
                                                  // Same index stepping as the POU branch, applied to
                                                  // rung rows.
                                                  var selectedIndex = applicationTreeView.Items.IndexOf(rungSelectedTreeNodeViewModel);

                                                  if (e.Key == Key.Up)
                                                  {
                                                      selectedIndex--;
                                                  }
                                                  else
                                                  {
                                                      selectedIndex++;
                                                  }

                                                  // something to select in the list
                                                  if (selectedIndex >= 0 && selectedIndex < applicationTreeView.Items.Count)
                                                  {
                                                      var item = applicationTreeView.Items[selectedIndex] as RungTreeItemViewModel;
                                                      if (item != null)
                                                      {
                                                          // shift was pressed, then multiselect rungs
                                                          if (Keyboard.Modifiers == ModifierKeys.Shift)
                                                          {
                                                              // Same Shift rule as for POUs: if the rung reached
                                                              // is already subselected, the rung being left is
                                                              // sent instead.
                                                              TreeViewOnMultiSelectEvent(null, item.IsSubselected ? new Events.MultiselectEventArgs(rungSelectedTreeNodeViewModel, false) : new Events.MultiselectEventArgs(item, false));
                                                          }
                                                          else
                                                          {
                                                              TreeViewOnSingleSelectEvent(null, new Events.SingleSelectEventArgs(item));
                                                          }
                                                      }
                                                  }
                                              }
                                              else if (watchListTreeItemViewModel != null)
                                              {
                                                  // Same stepping again, for watch list rows found in
                                                  // the application tree.
                                                  var selectedIndex = applicationTreeView.Items.IndexOf(watchListTreeItemViewModel);

                                                  if (e.Key == Key.Up)
                                                  {
                                                      selectedIndex--;
                                                  }
                                                  else
                                                  {
                                                      selectedIndex++;
                                                  }

                                                  // something to select in the list
                                                  if (selectedIndex >= 0 && selectedIndex < applicationTreeView.Items.Count)
                                                  {
                                                      var item = applicationTreeView.Items[selectedIndex] as WatchListTreeItemViewModel;
                                                      if (item != null)
                                                      {
                                                          // shift was pressed, then multiselect rungs
                                                          if (Keyboard.Modifiers == ModifierKeys.Shift)
                                                          {
                                                              // Same Shift rule, applied to watch list rows.
                                                              TreeViewOnMultiSelectEvent(null, item.IsSubselected ? new Events.MultiselectEventArgs(watchListTreeItemViewModel, false) : new Events.MultiselectEventArgs(item, false));
                                                          }
                                                          else
                                                          {
                                                              TreeViewOnSingleSelectEvent(null, new Events.SingleSelectEventArgs(item));
                                                          }
                                                      }
                                                  }
                                              }
                                          }
                                      }

                                      // propagate key only if above key are not handled
                                      if (!alreadyHandled)
                                      {
                                          // The second argument is true when the mouse is to the
                                          // right of this control's width.
                                          Presenter.PublishProgramEditorKeyEvent(new ProgramKeyEventArgs(e, Mouse.GetPosition(this).X > ActualWidth));
                                      }
                                  };

            // Key releases are forwarded for every key except those from a TextBox. This includes
            // F2, Delete and the arrows, whose key-down was consumed above.
            PreviewKeyUp += (s, e) =>
                                {
                                    if (!(e.OriginalSource is TextBox))
                                    {
                                        Presenter.PublishProgramEditorKeyEvent(new ProgramKeyEventArgs(e, Mouse.GetPosition(this).X > ActualWidth));
                                    }
                                };
        }

        /// <summary>
        /// Before the context menu opens, the presenter refreshes its clipboard types, so menu
        /// entries that depend on the clipboard reflect its current content. The presenter is read
        /// from DataContext, and nothing happens if that is not a ProgramTreePresenter.
        /// </summary>
        private void OnProgramTreeContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var presenter = DataContext as ProgramTreePresenter;

            if (presenter != null)
            {
                presenter.RefreshClipboardTypes();
            }
        }

        /// <summary>
        /// Shows a modal error. The linked element text is formatted into the localized message
        /// using the current culture.
        /// </summary>
        public void ShowSubroutineDeletionError(string linkedElement)
        {
            DialogBoxHelper.Display(
                String.Format(CultureInfo.CurrentCulture, LocalizationResources.dlgRemoveSubroutineErrorMsg, linkedElement),
                LocalizationResources.dlgRemarkTitle,
                InformationLevel.Error);
        }

        /// <summary>
        /// Scrolls the matching application tree row into view, then moves keyboard focus onto the
        /// tree's selected row. Only POU and rung view models are scrolled; any other object goes
        /// straight to the focus step.
        /// </summary>
        public void BringTreeItemIntoView(object selectedTreeNodeViewModel)
        {
            var treeView = applicationTreeView;
            if (treeView != null)
            {
                var pouTreeItemViewModel = selectedTreeNodeViewModel as PouTreeItemViewModel;
                if (pouTreeItemViewModel != null)
                    foreach (var item in treeView.Items)
                        if (item.Equals(pouTreeItemViewModel))
                            treeView.ScrollIntoView(item);

                var rungTreeItemViewModel = selectedTreeNodeViewModel as RungTreeItemViewModel;
                if (rungTreeItemViewModel != null)
                    foreach (var item in treeView.Items)
                        if (item.Equals(rungTreeItemViewModel))
                            treeView.ScrollIntoView(item);

                if (treeView.SelectedItem != null)
                {
                    // The tree is a ListBox, so its containers are ListBoxItems. ContainerFromItem
                    // returns null for a row that has no generated container yet, and then focus
                    // is left where it is.
                    var treeViewItem = (ListBoxItem)treeView.ItemContainerGenerator.ContainerFromItem(treeView.SelectedItem);

                    if (treeViewItem != null && !treeViewItem.IsFocused)
                    {
                        // Focus is posted at Input priority rather than set at once, so it runs
                        // after the scroll and the current input work on the dispatcher.
                        Dispatcher.BeginInvoke(DispatcherPriority.Input,
                            new Action(
                                () =>
                                    {
                                        treeViewItem.Focus();
                                        Keyboard.Focus(treeViewItem);
                                    }));
                    }
                }
            }
        }

        /// <summary>
        /// Both public focus methods share one routine and differ only in which tree they target.
        /// </summary>
        public void SetFocusInApplicationTreeView()
        {
            SetFocusOnSelectedTreeItem(applicationTreeView);
        }

        public void SetFocusInToolTreeView()
        {
            SetFocusOnSelectedTreeItem(toolboxTreeView);
        }

        /// <summary>
        /// Same deferred-focus pattern as BringTreeItemIntoView, without the scrolling. Nothing
        /// happens when the tree has no selection, when the row has no container, or when the row
        /// already has focus.
        /// </summary>
        private void SetFocusOnSelectedTreeItem(ProgramTreeView.ProgramTreeView treeView)
        {
            var listBox = treeView;
            if (listBox != null && listBox.SelectedItem != null)
            {
                var listBoxItem = (ListBoxItem)listBox.ItemContainerGenerator.ContainerFromItem(listBox.SelectedItem);

                if (listBoxItem != null && !listBoxItem.IsFocused)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Input,
                        new Action(
                            () =>
                            {
                                listBoxItem.Focus();
                                Keyboard.Focus(listBoxItem);
                            }));
                }
            }
        }

        /// <summary>
        /// Ask to user which POU (free, or events) to choose from list UI
        /// </summary>
        /// <param name="subroutines">Subroutines choices</param>
        /// <param name="defaultItem">Might be null</param>
        /// <returns></returns>
        public Subroutine AskFreePouSelection(IEnumerable<Subroutine> subroutines, Subroutine defaultItem)
        {
            // Shows a modal list of free and event POUs and returns the user's choice. The default
            // is returned when the user does not answer Yes or leaves nothing selected; for
            // example, answering No returns defaultItem, which may be null.
            var freePouSelectorViewModel = new FreePouSelectorViewModel();

            var subroutinesViewModel = new List<SubroutineViewModel>();
            // Subroutines that are neither FreePou nor EventPou get no view model and do not
            // appear in the list.
            foreach (var subroutine in subroutines)
            {
                var freePou = subroutine as FreePou;
                if (freePou != null)
                {
                    subroutinesViewModel.Add(new FreePouViewModel(freePou));
                }
                else
                {
                    var eventPou = subroutine as EventPou;
                    if (eventPou != null)
                    {
                        subroutinesViewModel.Add(new EventPouViewModel(eventPou));
                    }
                }
            }

            SubroutineViewModel subroutineViewModelItem = null;
            // The preselection is a new view model wrapping the default, not one of the list
            // entries. Any default that is not an EventPou is treated as a FreePou.
            if (defaultItem != null)
            {
                var eventPouItem = defaultItem as EventPou;
                if (eventPouItem != null)
                {
                    subroutineViewModelItem = new EventPouViewModel(eventPouItem);
                }
                else
                {
                    subroutineViewModelItem = new FreePouViewModel((FreePou)defaultItem);
                }
            }

            freePouSelectorViewModel.Items.AddRange(subroutinesViewModel);
            freePouSelectorViewModel.SelectedItem = subroutineViewModelItem;

            var view = new FreePouSelectorUserControl { DataContext = freePouSelectorViewModel };
            // This is the owner window for the dialog.
            var possibleResponses = DialogBoxHelper.Ask(view, LocalizationResources.dlgSelectFreePouTitle,QuestionResponses.YesNo, this);

            Subroutine selectedItem = defaultItem;
            if (freePouSelectorViewModel.SelectedItem != null)
            {
                if (possibleResponses == QuestionResponses.Yes)
                {
                    selectedItem = freePouSelectorViewModel.SelectedItem.Subroutine;
                }
            }

            // The selector's event subscription is released after the dialog closes, whatever the
            // answer was.
            freePouSelectorViewModel.UnsubscribeEvent();
            return selectedItem;
        }

        /// <summary>
        /// Determins if program tree view contains focus on selectedtreeitem or not
        /// </summary>
        /// <param name="copyType">copy type pasted</param>
        /// <returns>if the focused element is of the provided copy type</returns>
        public bool HasFocus(CopyType copyType)
        {
            var element = FocusManager.GetFocusedElement(Application.Current.MainWindow);

            ListBoxItem listBoxItem = element as ListBoxItem;
            if (listBoxItem != null)
            {
                if (listBoxItem.DataContext != null)
                {
                    switch (copyType)
                    {
                        case CopyType.Rung:
                            return listBoxItem.DataContext is IlLadderRungTreeItemViewModel;
                        case CopyType.Pou:
                            return listBoxItem.DataContext is IlLadderPouTreeItemViewModel ||
                                listBoxItem.DataContext is GrafcetPouTreeItemViewModel;
                        case CopyType.WatchList:
                            return listBoxItem.DataContext is WatchListTreeItemViewModel;
                        default:
                            break;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Opens a watch list in its own resizable popup. If that watch list is already open, its
        /// window is restored and raised instead, so one entity never has two popups.
        /// </summary>
        public void ExtractWatchListView(Guid watchListEntityId)
        {
            // An existing popup is found by the Id of the watch list entity it shows.
            var watchListAlreadyExisting = _extractedWatchList.Values.FirstOrDefault(w => w.SelectedWatchList != null && w.SelectedWatchList.Entity.Id == watchListEntityId);
            if (watchListAlreadyExisting != null)
            {
                var dataGridWindow =
                    _extractedWatchList.First(a => a.Value == watchListAlreadyExisting)
                        .Key;
                if (dataGridWindow != null)
                {
                    if (dataGridWindow.WindowState == WindowState.Minimized)
                    {
                        dataGridWindow.WindowState = WindowState.Normal;
                        
                    }
                    // Switching Topmost on and then off brings the window to the front without
                    // leaving it pinned above other windows.
                    dataGridWindow.Topmost = true;
                    dataGridWindow.Topmost = false;
                    return;
                }
            }
            // Each popup has its own controller. The controller is disposed when the popup closes.
            WatchListController watchListController = new WatchListController(true);
            watchListController.SelectedWatchList = watchListController.GetWatchListViewModel(watchListEntityId);
            // Keeps the window title in step with the entity's name. The Closing handler removes
            // this subscription.
            watchListController.SelectedWatchList.Entity.PropertyChanged += OnWatchListEntityPropertyChanged;

            var report = new PopupWindows
                             {
                                 Owner = Application.Current.MainWindow,
                                 WindowStyle = WindowStyle.None,
                                 MinHeight = 100,
                                 MinWidth = 100,
                                 ResizeMode = ResizeMode.CanResize,
                                 WindowStartupLocation = WindowStartupLocation.Manual,
                                 SizeToContent = SizeToContent.Manual,
                                 Title = watchListController.SelectedWatchList.Entity.Name
                             };
            
            
            var workingArea = WpfScreen.GetWpfScreen(report).WorkingArea;
            // The popup starts at two thirds of the working area of the screen it is on. For
            // example, a 1920 by 1040 working area gives 1280 by about 693.
            report.Height = workingArea.Height * 2 / 3;
            report.Width = workingArea.Width * 2 / 3;

            report.PopupContent = new WatchListDataGrid
                                      {
                                          DataContext = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>(), 
                                          WatchListController = watchListController
                                      };
            HelpSubscriptionHelper.SubscribeF1ToHelp(report);


            // Closing undoes what this method set up: it unhooks the name handler, disposes the
            // controller and drops the dictionary entry, then returns focus to the main window.
            report.Closing += (s, e) =>
                                  {
                                      watchListController.SelectedWatchList.Entity.PropertyChanged -= OnWatchListEntityPropertyChanged;
                                      watchListController.Dispose();
                                      _extractedWatchList.Remove(report);

                                      // Give the focus back to the main window
                                      Application.Current.MainWindow.Focus();
                                  };

            // The entry is added before Show, so the window is already tracked by the time it
            // appears.
            _extractedWatchList.Add(report, watchListController);
            report.Show();
        }

        /// <summary>
        /// Closes every extracted watch list popup, closing each grid before its window.
        /// </summary>
        public void CloseAllWatchListViews()
        {
            if (CanCloseAllWatchListViews())
            {
                // The keys are copied to a list first, because each window's Closing handler
                // removes its entry. Removing entries from the dictionary while enumerating it
                // directly would throw.
                foreach (var popupWindow in _extractedWatchList.Keys.ToList())
                {
                    var watchListDataGrid = popupWindow.PopupContent as WatchListDataGrid;
                    if (watchListDataGrid != null)
                    {
                        watchListDataGrid.Close();
                    }

                    popupWindow.Close();
                }
            }
        }

        public bool CanCloseAllWatchListViews()
        {
            // True when at least one watch list popup is open.
            return _extractedWatchList.Keys.Any();
        }

        /// <summary>
        /// Asks each extracted watch list that has a view attached to open its trace view.
        /// Controllers without an attached view are skipped.
        /// </summary>
        public void OpenTraceView()
        {
            foreach (var watchListController in _extractedWatchList.Values)
            {
                if (watchListController.AttachedView != null)
                {
                    watchListController.AttachedView.OpenTraceView();
                }
            }
        }

        /// <summary>
        /// One handler is shared by every extracted entity. It finds the popup by the entity's Id
        /// and copies the new name into the window title.
        /// </summary>
        private void OnWatchListEntityPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var watchListEntity = sender as WatchListEntity;
            if (watchListEntity != null)
            {
                if (e.PropertyName == "Name")
                {
                    var watchListContainer = _extractedWatchList.FirstOrDefault(p => p.Value.SelectedWatchList.Entity.Id == watchListEntity.Id);
                    watchListContainer.Key.Title = watchListContainer.Value.SelectedWatchList.Entity.Name;
                }
            }
        }
        /// <summary>
        /// Tab to presenter direction of the mapping. SelectionChanged is a bubbling routed event,
        /// so selections inside the trees also reach this handler. Reading tabControl.SelectedIndex
        /// rather than the event args keeps the mapping tied to the tab. Any index other than 0 or
        /// 1, including -1, throws.
        /// </summary>
        private void OnTabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Presenter != null)
            {
                if (tabControl.SelectedIndex == 1)
                {
                    Presenter.TabItemType = CoreEvents.TabItemTypeEnum.ToolboxTabItem;
                }
                else if (tabControl.SelectedIndex == 0)
                {
                    Presenter.TabItemType = CoreEvents.TabItemTypeEnum.ApplicationTabItem;
                }
                else
                {
                    throw new NotImplementedException("Another tab item is not already implemented");
                }
            }
        }

        /// <summary>
        /// Mirrors the application tree's selection into the presenter. Only the first added item
        /// is used. The presenter's previous item is deselected first, unless it is the same item,
        /// so at most one application item stays marked as selected.
        /// </summary>
        private void ApplicationTreeViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                var item = e.AddedItems[0] as ProgramTreeItemViewModel;
                if (item != null)
                {
                    if (Presenter.SelectedApplicationItem != null && Presenter.SelectedApplicationItem.IsSelected &&
                        Presenter.SelectedApplicationItem != item)
                    {
                        Presenter.SelectedApplicationItem.IsSelected = false;
                    }
                    Presenter.SelectedApplicationItem = item;
                }
            }
        }

        /// <summary>
        /// Forwards each view model present in the args to the presenter's multiselect, together
        /// with the args' IsShiftSelect flag. Several kinds can be set at once, and each one is
        /// handled.
        /// </summary>
        private void TreeViewOnMultiSelectEvent(object sender, MultiselectEventArgs multiselectEventArgs)
        {
            if (multiselectEventArgs != null)
            {
                var pouTreeItemViewModel = multiselectEventArgs.PouTreeItemViewModel;
                if (pouTreeItemViewModel != null)
                {
                    Presenter.MultiselectItem(pouTreeItemViewModel, multiselectEventArgs.IsShiftSelect);
                }

                var rungTreeItemViewModel = multiselectEventArgs.RungTreeItemViewModel;
                if (rungTreeItemViewModel != null)
                {
                    // After a rung multiselect, the virtualizing grid is asked to bring its item
                    // at index 0 into view.
                    Presenter.MultiselectItem(rungTreeItemViewModel, multiselectEventArgs.IsShiftSelect);
                    // Bring the first grid item into view
                    PresenterHelper.Publish<VirtualizingGridBringIntoViewEvent, VirtualizingGridBringIntoViewArgs>(new VirtualizingGridBringIntoViewArgs(0));
                }

                var watchListTreeItemViewModel = multiselectEventArgs.WatchListTreeItemViewModel;
                if (watchListTreeItemViewModel != null)
                {
                    Presenter.MultiselectItem(watchListTreeItemViewModel, multiselectEventArgs.IsShiftSelect);
                }
            }
        }

        /// <summary>
        /// Routes a single selection to the presenter slot for its kind. POU and rung items go to
        /// SelectedApplicationItem; watch list and plain program tree items go to
        /// SelectedToolboxItem. If the args carry more than one item for the same slot, the later
        /// one wins.
        /// </summary>
        private void TreeViewOnSingleSelectEvent(object sender, SingleSelectEventArgs singleSelectEventArgs)
        {
            if (singleSelectEventArgs != null)
            {
                var pouTreeItemViewModel = singleSelectEventArgs.PouTreeItemViewModel;
                if (pouTreeItemViewModel != null)
                {
                    // The same deselect-then-assign step as the SelectionChanged handlers, so the
                    // previous item loses its IsSelected mark.
                    if (Presenter.SelectedApplicationItem != null && Presenter.SelectedApplicationItem.IsSelected &&
                        Presenter.SelectedApplicationItem != pouTreeItemViewModel)
                    {
                        Presenter.SelectedApplicationItem.IsSelected = false;
                    }
                    Presenter.SelectedApplicationItem = pouTreeItemViewModel;
                }

                var rungTreeItemViewModel = singleSelectEventArgs.RungTreeItemViewModel;
                if (rungTreeItemViewModel != null)
                {
                    if (Presenter.SelectedApplicationItem != null && Presenter.SelectedApplicationItem.IsSelected &&
                        Presenter.SelectedApplicationItem != rungTreeItemViewModel)
                    {
                        Presenter.SelectedApplicationItem.IsSelected = false;
                    }
                    Presenter.SelectedApplicationItem = rungTreeItemViewModel;

                    // Bring the first grid item into view
                    PresenterHelper.Publish<VirtualizingGridBringIntoViewEvent, VirtualizingGridBringIntoViewArgs>(new VirtualizingGridBringIntoViewArgs(0));
                }

                var watchListTreeItemViewModel = singleSelectEventArgs.WatchListTreeItemViewModel;
                if (watchListTreeItemViewModel != null)
                {
                    if (Presenter.SelectedToolboxItem != null && Presenter.SelectedToolboxItem.IsSelected &&
                        Presenter.SelectedToolboxItem != watchListTreeItemViewModel)
                    {
                        Presenter.SelectedToolboxItem.IsSelected = false;
                    }
                    Presenter.SelectedToolboxItem = watchListTreeItemViewModel;
                }

                var programTreeItemViewModel = singleSelectEventArgs.ProgramTreeItemViewModel;
                if (programTreeItemViewModel != null)
                {
                    if (Presenter.SelectedToolboxItem != null && Presenter.SelectedToolboxItem.IsSelected &&
                        Presenter.SelectedToolboxItem != programTreeItemViewModel)
                    {
                        Presenter.SelectedToolboxItem.IsSelected = false;
                    }
                    Presenter.SelectedToolboxItem = programTreeItemViewModel;
                }
            }
        }

        /// <summary>
        /// Mirrors the toolbox tree's selection into the presenter, following the same rules as the
        /// application tree handler but using SelectedToolboxItem.
        /// </summary>
        private void ToolboxTreeViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                var item = e.AddedItems[0] as ProgramTreeItemViewModel;
                if (item != null)
                {
                    if (Presenter.SelectedToolboxItem != null && Presenter.SelectedToolboxItem.IsSelected &&
                        Presenter.SelectedToolboxItem != item)
                    {
                        Presenter.SelectedToolboxItem.IsSelected = false;
                    }
                    Presenter.SelectedToolboxItem = item;
                }
            }
        }

    }
}
