/*
 * Opens, closes and drives by keyboard the ladder editor toolbar's three drop-down menus (function
 * blocks, Xor, others), as extension methods over IProgramEditorToolbarBase. OpenMenu and
 * CloseMenu toggle a header's submenu and keep the workspace presenter's LadderToolbarMenuOpened
 * flag in step, fetching the presenter from the service locator on each call. HandleKeyUp routes
 * keys: arrows move the selection inside the innermost open submenu, found through GetSelectedItem
 * and GetSelectedParentItem, while Return checks the selected item, closes the menus and inserts
 * the controller's selected tool into the selected rung.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Microsoft.Practices.ServiceLocation;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

    /// <summary>
    /// Tool Bar Helper class.
    /// </summary>
    public static class ProgramEditorToolbarHelper
    {
        /// <summary>
        /// Gets the program workspace presenter.
        /// </summary>
        /// <returns>ProgramWorkspacePresenter object.</returns>
        public static ProgramWorkspacePresenter GetProgramWorkspacePresenter()
        {
            // The registered controller is cast straight to the concrete presenter, so this throws
            // InvalidCastException if another IProgramWorkspaceController implementation is
            // registered.
            IProgramWorkspaceController controller = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            return (ProgramWorkspacePresenter)controller;
        }

        /// <summary>
        /// Gets the selected item of a menu item.
        /// </summary>
        /// <param name="menuItem">The menu item.</param>
        /// <returns>MenuItem object.</returns>
        public static MenuItem GetSelectedItem(MenuItem menuItem)
        {
            if (menuItem != null)
            {
                // Cast<MenuItem> throws InvalidCastException on the first item that is not a
                // MenuItem, so these menus must hold only MenuItem children.
                foreach (MenuItem item in menuItem.Items.Cast<MenuItem>())
                {
                    if (item != null && Selector.GetIsSelected(item))
                    {
                        // Recursion continues only while the selected item has an open, non-empty
                        // submenu, so the deepest selected item is returned; e.g. header, then
                        // open selected "Timers", then selected "TON" yields "TON".
                        return item.IsSubmenuOpen && item.Items.Count > 0 ? GetSelectedItem(item) : item;
                    }
                }
            }

            // Reached when menuItem is null or none of its children is selected.
            return null;
        }

        /// <summary>
        /// Gets the selected parent item of a menu item.
        /// </summary>
        /// <param name="menuItem">The menu item.</param>
        /// <returns>MenuItem object.</returns>
        public static MenuItem GetSelectedParentItem(MenuItem menuItem)
        {
            if (menuItem != null)
            {
                foreach (MenuItem item in menuItem.Items.Cast<MenuItem>())
                {
                    // A selected child that is an open, non-empty submenu means navigation is
                    // happening one level deeper, so the search descends into it.
                    if (item != null && Selector.GetIsSelected(item) && item.IsSubmenuOpen && item.Items.Count > 0)
                    {
                        return GetSelectedParentItem(item);
                    }
                }
            }

            // Returns the innermost menu whose children are being navigated; when no selected
            // child has an open submenu this is the argument itself, null included.
            return menuItem;
        }

        /// <summary>
        /// Gets the opened menu first item.
        /// </summary>
        /// <param name="toolbar">The current toolbar.</param>
        /// <returns>MenuItem object.</returns>
        public static MenuItem GetOpenedMenuFirstItem(this IProgramEditorToolbarBase toolbar)
        {
            // Headers are checked in a fixed order, so if several are open the function blocks
            // menu wins, then Xor, then others.
            if (toolbar.FunctionBlocksMenuHeader.IsSubmenuOpen)
            {
                return toolbar.FirstFunctionBlockMenuItem;
            }

            if (toolbar.XorMenuHeader.IsSubmenuOpen)
            {
                return toolbar.FirstXorMenuItem;
            }

            if (toolbar.OtherMenuHeader.IsSubmenuOpen)
            {
                return toolbar.FirstOtherMenuItem;
            }

            return null;
        }

        /// <summary>
        /// Opens a menu.
        /// </summary>
        /// <param name="toolbar">The current toolbar.</param>
        /// <param name="ladderAction">The action to be done.</param>
        public static void OpenMenu(this IProgramEditorToolbarBase toolbar, LadderAction ladderAction)
        {
            // The presenter is fetched before the switch, so the service locator is queried even
            // when the action matches no case.
            var presenter = GetProgramWorkspacePresenter();

            switch (ladderAction)
            {
                case LadderAction.OpenFunctionBlockMenu:
                    // Each case opens the submenu, sets the presenter flag, then focuses the first
                    // item so that further key presses go to the menu.
                    toolbar.FunctionBlocksMenuHeader.IsSubmenuOpen = true;
                    presenter.LadderToolbarMenuOpened = true;
                    Keyboard.Focus(toolbar.FirstFunctionBlockMenuItem);
                    break;
                case LadderAction.OpenXorMenu:
                    toolbar.XorMenuHeader.IsSubmenuOpen = true;
                    presenter.LadderToolbarMenuOpened = true;
                    Keyboard.Focus(toolbar.FirstXorMenuItem);
                    break;
                case LadderAction.OpenOthersMenu:
                    toolbar.OtherMenuHeader.IsSubmenuOpen = true;
                    presenter.LadderToolbarMenuOpened = true;
                    Keyboard.Focus(toolbar.FirstOtherMenuItem);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes a menu.
        /// </summary>
        /// <param name="toolbar">The current toolbar.</param>
        public static void CloseMenu(this IProgramEditorToolbarBase toolbar)
        {
            // Every open header is closed, not just the one opened last, so the flag reset below
            // is accurate whichever menu was open.
            if (toolbar.FunctionBlocksMenuHeader.IsSubmenuOpen)
            {
                toolbar.FunctionBlocksMenuHeader.IsSubmenuOpen = false;
            }

            if (toolbar.XorMenuHeader.IsSubmenuOpen)
            {
                toolbar.XorMenuHeader.IsSubmenuOpen = false;
            }

            if (toolbar.OtherMenuHeader.IsSubmenuOpen)
            {
                toolbar.OtherMenuHeader.IsSubmenuOpen = false;
            }

            GetProgramWorkspacePresenter().LadderToolbarMenuOpened = false;
            // Focus returns to the enclosing PouView; if the toolbar is not inside one, the
            // ancestor is null and Focus throws NullReferenceException.
            PouView pouView = TreeHelper.FindVisualAncestor<PouView>(toolbar as UserControl);
            pouView.Focus();
        }

        /// <summary>
        /// Handles the keyboard buttons.
        /// </summary>
        /// <param name="toolbar">The current toolbar.</param>
        /// <param name="key">Th pressed key.</param>
        /// <param name="menu">The current menu.</param>
        /// <returns>True to prevent normal context menu behavior, and false to allow normal behavior.</returns>
        public static bool HandleKeyUp(this IProgramEditorToolbarBase toolbar, Key key, MenuItem menu)
        {
            bool handled = false;
            if (key == Key.Return)
            {
                MenuItem parent = menu.Parent as MenuItem;
                // A parent that is not a MenuItem gives null here, which GetSelectedItem turns
                // into a null item, so nothing is checked.
                MenuItem item = GetSelectedItem(parent);
                if (item != null)
                {
                    item.IsChecked = true;
                }

                // The rung insertion below still runs when no item was selected, using whatever
                // SelectedTool the controller already holds.
                toolbar.CloseMenu();

                if (toolbar.IlLadderController != null)
                {
                    // Extended and multi selection are cleared first so that UpdateLadderSelection
                    // leaves the new element as the only selection.
                    toolbar.IlLadderController.DesactivateLadderExtendedSelection();
                    toolbar.IlLadderController.DesactivateLadderMultiSelection();

                    // Connections is combined as flags: with branching enabled the element gets
                    // HorizontalConnection | VerticalUpConnection, otherwise only
                    // HorizontalConnection.
                    Connections connections = Connections.HorizontalConnection;
                    bool isBranchingEnabled = toolbar.IlLadderController.IsBranchingEnabled();
                    if (isBranchingEnabled)
                    {
                        connections |= Connections.VerticalUpConnection;
                    }

                    var newElement = toolbar.IlLadderController.SelectedRung.AddNewElement(
                        toolbar.IlLadderController.SelectedTool, connections, isBranchingEnabled);
                    toolbar.IlLadderController.UpdateLadderSelection(
                        newElement, true);
                }

                handled = true;
            }
            else if (key == Key.Escape)
            {
                // Escape closes the menus but leaves handled false, so normal key processing
                // continues.
                toolbar.CloseMenu();
            }
            else if (key == Key.Up || key == Key.Down)
            {
                MenuItem parent = menu.Parent as MenuItem;
                if (parent != null)
                {
                    // Arrow keys act on the innermost open submenu rather than on the menu that
                    // raised the event.
                    parent = GetSelectedParentItem(parent);
                    var items = parent.Items.Cast<MenuItem>().ToList();
                    // This guard keeps the skip-disabled loops below from spinning forever when
                    // every item is disabled.
                    if (items.Any(i => i.IsEnabled))
                    {
                        int item = 0;
                        foreach (MenuItem child in items)
                        {
                            if (Selector.GetIsSelected(child))
                            {
                                int newSelection;
                                if (key == Key.Up)
                                {
                                    if (item == 0)
                                    {
                                        // Up wraps from the top: with 4 items and index 0
                                        // selected, the new index is 3; if item 3 is disabled, the
                                        // loop moves to 2, and so on.
                                        newSelection = items.Count - 1;
                                    }
                                    else
                                    {
                                        newSelection = item - 1;
                                    }

                                    while (!items[newSelection].IsEnabled)
                                    {
                                        if (newSelection == 0)
                                        {
                                            newSelection = items.Count - 1;
                                        }
                                        else
                                        {
                                            newSelection--;
                                        }
                                    }
                                }
                                else
                                {
                                    // Down wraps by modulo: with 4 items and index 3 selected, (3
                                    // + 1) % 4 = 0.
                                    newSelection = (item + 1) % items.Count;
                                    while (!items[newSelection].IsEnabled)
                                    {
                                        newSelection = (newSelection + 1) % items.Count;
                                    }
                                }

                                // If no child is selected the loop ends without changing the
                                // selection, but the key still counts as handled.
                                Selector.SetIsSelected(items[newSelection], true);

                                break;
                            }

                            item++;
                        }
                    }
                }

                handled = true;
            }
            else if (key == Key.Right || key == Key.Left)
            {
                MenuItem parent = menu.Parent as MenuItem;
                if (parent != null)
                {
                    if (key == Key.Right)
                    {
                        // Right opens the selected item's submenu and selects its first child,
                        // moving navigation one level down.
                        MenuItem child = GetSelectedItem(parent);
                        if (child != null && child.HasItems)
                        {
                            child.IsSubmenuOpen = true;
                            Selector.SetIsSelected((DependencyObject)child.Items[0], true);
                        }
                    }
                    else
                    {
                        // Left closes the innermost open submenu and reselects its header, moving
                        // navigation one level up.
                        MenuItem child = GetSelectedParentItem(parent);
                        if (child != null)
                        {
                            child.IsSubmenuOpen = false;
                            Selector.SetIsSelected(child, true);
                        }
                    }
                }

                handled = true;
            }
            else
            {
                // All other keys are marked handled, which suppresses the default menu behavior
                // for them.
                handled = true;
            }

            return handled;
        }
    }
}
