/*
 * Flattens a tree of ITreeNodeViewModel into the ListBox's own items and keeps that list current.
 * It listens to the root collection, to each listed node's Children and to each node's IsExpanded,
 * and on any change rebuilds the whole flat list while trying to keep the selection. Mouse presses
 * are intercepted before the ListBox handles them, so a double click toggles expansion and
 * modifier clicks can be routed to the presenter as a multi-selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Events;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView
{
    /// <summary>
    /// A list box that shows a tree of nodes flattened: each root, then the children of every expanded
    /// node, each with its depth as Level. A click raises SingleSelectEvent; a click with Ctrl or Shift
    /// on a POU, rung or watch list raises MultiSelectEvent instead of changing the list selection.
    /// </summary>
    public class ProgramTreeView : ListBox
    {
        /// <summary>
        /// A new value moves the collection listener from the old roots to the new ones and
        /// rebuilds the list.
        /// </summary>
        public static readonly DependencyProperty TreeItemsSourceProperty = DependencyProperty.Register(
            "TreeItemsSource", typeof(IEnumerable), typeof(ProgramTreeView),
            new PropertyMetadata(null, (d, e) => ((ProgramTreeView)d).OnTreeItemsSourceChanged(e.OldValue as IEnumerable, e.NewValue as IEnumerable)));

        /// <summary>
        /// The flat list the ListBox shows; it is refilled in place, so ItemsSource is set once and
        /// never replaced.
        /// </summary>
        private readonly ObservableCollection<ITreeNodeViewModel> _visibleNodes = new ObservableCollection<ITreeNodeViewModel>();
        /// <summary>
        /// Every node hooked by the last Rebuild, kept so the next Rebuild can unhook them even if
        /// they have since left the tree.
        /// </summary>
        private readonly List<ITreeNodeViewModel> _watchedNodes = new List<ITreeNodeViewModel>();

        public event EventHandler<MultiselectEventArgs> MultiSelectEvent;
        public event EventHandler<SingleSelectEventArgs> SingleSelectEvent;

        public ProgramTreeView()
        {
            ItemsSource = _visibleNodes;
        }

        public IEnumerable TreeItemsSource
        {
            get { return (IEnumerable)GetValue(TreeItemsSourceProperty); }
            set { SetValue(TreeItemsSourceProperty, value); }
        }

        private void OnTreeItemsSourceChanged(IEnumerable oldRoots, IEnumerable newRoots)
        {
            var oldCollection = oldRoots as INotifyCollectionChanged;
            if (oldCollection != null)
            {
                // Unhook the old roots so changes to a collection no longer shown cannot rebuild
                // this list.
                oldCollection.CollectionChanged -= OnNodesChanged;
            }
            var newCollection = newRoots as INotifyCollectionChanged;
            if (newCollection != null)
            {
                newCollection.CollectionChanged += OnNodesChanged;
            }
            Rebuild();
        }

        private void OnNodesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }

        private void OnNodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only expansion changes the set of visible nodes; other property changes are ignored.
            if (e.PropertyName == "IsExpanded")
            {
                Rebuild();
            }
        }

        /// <summary>
        /// Lists the visible nodes again and keeps the selection when its node is still shown.
        /// </summary>
        private void Rebuild()
        {
            // Unhook everything before rehooking, otherwise each Rebuild would add another handler
            // per node and multiply rebuilds.
            foreach (var node in _watchedNodes)
            {
                node.PropertyChanged -= OnNodePropertyChanged;
                node.Children.CollectionChanged -= OnNodesChanged;
            }
            _watchedNodes.Clear();

            // The selection is read before Clear, because clearing the items resets SelectedItem.
            var selected = SelectedItem;
            _visibleNodes.Clear();
            if (TreeItemsSource != null)
            {
                foreach (ITreeNodeViewModel root in TreeItemsSource)
                {
                    Add(root, 0);
                }
            }
            // The selection is restored only if its node is still listed; collapsing the parent of
            // a selected rung leaves nothing selected.
            if (selected != null && _visibleNodes.Contains(selected as ITreeNodeViewModel))
            {
                SelectedItem = selected;
            }
        }

        /// <summary>
        /// Depth-first pre-order: root A expanded with children B and C, B collapsed with child D,
        /// gives A(0), B(1), C(1); D is neither listed nor hooked until B expands.
        /// </summary>
        private void Add(ITreeNodeViewModel node, int level)
        {
            node.Level = level;
            node.PropertyChanged += OnNodePropertyChanged;
            node.Children.CollectionChanged += OnNodesChanged;
            _watchedNodes.Add(node);
            _visibleNodes.Add(node);
            if (node.IsExpanded)
            {
                foreach (var child in node.Children)
                {
                    Add(child, level + 1);
                }
            }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // ContainerFromElement finds the ListBoxItem holding the clicked visual; a press
            // outside any item gives a null node and goes straight to the base handler.
            var container = ContainerFromElement(this, e.OriginalSource as DependencyObject) as ListBoxItem;
            var node = container != null ? ItemContainerGenerator.ItemFromContainer(container) as ITreeNodeViewModel : null;
            if (node != null)
            {
                // Toggling IsExpanded raises its change, which reaches OnNodePropertyChanged and
                // rebuilds the list.
                if (e.ClickCount == 2 && node.HasChildren)
                {
                    node.IsExpanded = !node.IsExpanded;
                }
                else if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0 && RaiseMultiSelect(node, (Keyboard.Modifiers & ModifierKeys.Shift) != 0))
                {
                    // The presenter keeps the sub-selection; the list keeps its single selection.
                    e.Handled = true;
                    return;
                }
                else
                {
                    // Plain clicks, and modifier clicks that RaiseMultiSelect refuses, raise a
                    // single selection and then let the ListBox select the item.
                    RaiseSingleSelect(node);
                }
            }
            base.OnPreviewMouseLeftButtonDown(e);
        }

        private bool RaiseMultiSelect(ITreeNodeViewModel node, bool isShiftSelect)
        {
            // Returns false when the node is not a POU, rung or watch list item or nobody listens,
            // so the caller falls back to a single selection.
            MultiselectEventArgs args = null;
            if (node is PouTreeItemViewModel)
            {
                args = new MultiselectEventArgs((PouTreeItemViewModel)node, isShiftSelect);
            }
            else if (node is RungTreeItemViewModel)
            {
                args = new MultiselectEventArgs((RungTreeItemViewModel)node, isShiftSelect);
            }
            else if (node is WatchListTreeItemViewModel)
            {
                args = new MultiselectEventArgs((WatchListTreeItemViewModel)node, isShiftSelect);
            }
            var handler = MultiSelectEvent;
            if (args == null || handler == null)
            {
                return false;
            }
            handler(this, args);
            return true;
        }

        private void RaiseSingleSelect(ITreeNodeViewModel node)
        {
            // A program item can be single-selected but not multi-selected; any other node type
            // raises nothing, although the ListBox still selects it.
            SingleSelectEventArgs args = null;
            if (node is PouTreeItemViewModel)
            {
                args = new SingleSelectEventArgs((PouTreeItemViewModel)node);
            }
            else if (node is RungTreeItemViewModel)
            {
                args = new SingleSelectEventArgs((RungTreeItemViewModel)node);
            }
            else if (node is WatchListTreeItemViewModel)
            {
                args = new SingleSelectEventArgs((WatchListTreeItemViewModel)node);
            }
            else if (node is ProgramTreeItemViewModel)
            {
                args = new SingleSelectEventArgs((ProgramTreeItemViewModel)node);
            }
            var handler = SingleSelectEvent;
            if (args != null && handler != null)
            {
                handler(this, args);
            }
        }
    }
}
