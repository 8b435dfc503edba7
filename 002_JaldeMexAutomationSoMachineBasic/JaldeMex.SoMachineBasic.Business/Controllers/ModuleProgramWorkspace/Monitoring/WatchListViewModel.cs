/*
 * Mirrors a watch list entity's items as an observable collection of line view models, one for
 * each watched item and in the same order. Whenever the entity's items change, the whole list is
 * reconciled rather than the event's details being applied. Lines whose item has gone are
 * unsubscribed and dropped. Surviving lines are reused, missing ones are created, and each is
 * inserted or moved to its entity's position. Dispose must be called to detach from the entity and
 * from each line's events.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// A watch list with one line view model per watched expression, kept in step with the
    /// entity's items.
    /// </summary>
    public class WatchListViewModel : IDisposable
    {
        private readonly PlcObjects _plcObjects;

        public WatchListViewModel(WatchListEntity entity, PlcObjects plcObjects)
        {
            Entity = entity;
            _plcObjects = plcObjects;
            // The initial lines follow the entity's order; each line is given the shared
            // PlcObjects.
            WatchListItemsViewModel = new ObservableCollection<WatchListItemViewModel>(entity.Items.Select(i => new WatchListItemViewModel(i, plcObjects)));
            Entity.Items.CollectionChanged += OnItemsChanged;
        }

        public WatchListEntity Entity { get; private set; }

        public ObservableCollection<WatchListItemViewModel> WatchListItemsViewModel { get; private set; }

        public WatchListItemViewModel GetItem(WatchListItemEntity item)
        {
            // Matches by reference; returns null when the item has no line.
            return WatchListItemsViewModel.FirstOrDefault(vm => vm.WatchListItemEntity == item);
        }

        public void Dispose()
        {
            Entity.Items.CollectionChanged -= OnItemsChanged;
            foreach (var item in WatchListItemsViewModel)
            {
                item.UnsubscribeEvent();
            }
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The event arguments are ignored; the whole list is compared against the entity, so
            // any kind of change, including a reset, is handled the same way.
            var kept = WatchListItemsViewModel.Where(vm => Entity.Items.Contains(vm.WatchListItemEntity)).ToList();
            foreach (var removed in WatchListItemsViewModel.Except(kept).ToList())
            {
                // Dropped lines are unsubscribed first, so that they stop listening before they
                // leave the list.
                removed.UnsubscribeEvent();
                WatchListItemsViewModel.Remove(removed);
            }
            for (var index = 0; index < Entity.Items.Count; index++)
            {
                var item = Entity.Items[index];
                // Lines are reused when their item survived, so existing lines keep their state;
                // only new items get fresh view models.
                var viewModel = kept.FirstOrDefault(vm => vm.WatchListItemEntity == item) ?? new WatchListItemViewModel(item, _plcObjects);
                // Example: with items [A, B] and lines [B, A], index 0 finds A at 1 and moves it
                // to 0, giving [A, B]; a new item C at index 2 is not in the list (-1) and is
                // inserted there.
                var current = WatchListItemsViewModel.IndexOf(viewModel);
                if (current < 0)
                {
                    WatchListItemsViewModel.Insert(index, viewModel);
                }
                else if (current != index)
                {
                    WatchListItemsViewModel.Move(current, index);
                }
            }
        }
    }
}
