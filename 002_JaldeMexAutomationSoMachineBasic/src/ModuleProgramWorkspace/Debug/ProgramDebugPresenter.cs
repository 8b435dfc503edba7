/*
 * Shows the controller's Messages collection through its default WPF collection view, grouped by
 * the two group-name properties and sorted with DebugMessageSorter. DebugMessageService events
 * change the filter by message type, suspend or restore grouping, or ask for a refresh; project
 * loads and collection changes also refresh. A list of locker objects acts as a lock. While any
 * locker is held, refreshes are skipped. Grouping is cleared when the first locker is added and
 * rebuilt when the last one is removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Debug
{ 
    public class ProgramDebugPresenter : ProgramDebugController
	{
		#region Members

		private const string FirstGroupName = "FirstGroupName";
		private const string SecondGroupName = "SecondGroupName";

		readonly ICollectionView _messagesView;
		/// <summary>
		/// Each locker must be a distinct object; adding a held locker or removing one that is not
		/// held throws.
		/// </summary>
		readonly List<object> _lockers;

		#endregion
		#region Properties

		public ICollectionView MessagesView
		{
			get { return this._messagesView; }
		}

		#endregion
		#region Properties

		public bool IsRefreshLocked
		{
			get { return this._lockers.Any(); }
		}

		#endregion

		#region Constructors

		public ProgramDebugPresenter()
		{
			this.DebugMessageService.OnDebugMessageActivated += this.OnOnDebugMessageActivated;
			this.DebugMessageService.OnDebugMessageActivationOrdered += this.OnDebugMessageActivationOrdered;
			this.DebugMessageService.OnDebugMessageReordered += this.OnDebugMessageReordered;

			// Loading a new project refreshes the view and restores the selection.
			this.CurrentProject.NewProjectLoaded += (sender, args) => OnMessagesCollectionChanged();

			// GetDefaultView returns the view WPF shares for this collection, so the filter,
			// grouping and sort set here also apply to controls bound directly to Messages.
			this._messagesView = CollectionViewSource.GetDefaultView(this.Messages);
			this._lockers = new List<object>();

			this.BuildGroupAndSortDescriptions();
		}

		private void OnDebugMessageReordered(object sender, DebugMessageReorderingEventArgs e)
		{
			this.ReorderedMessages();
		}

		private void OnDebugMessageActivationOrdered(object sender, DebugMessageOrderingEventArgs e)
		{
			// IsActivated true releases the event's locker, and false takes it.
			if(e.IsActivated)
				ActivateDebugMessageOrdering(e.Locker);
			else
				DeactivateDebugMessagesOrdering(e.Locker);
		}

		private void OnOnDebugMessageActivated(object sender, DebugMessageActivationEventArgs e)
		{
			switch(e.DebugMessageType)
			{
				case DebugMessageType.None:
					// None keeps only messages whose level is NoMessage.
					this.DesactivateEverything();
					break;
				case DebugMessageType.Warning:
					this.ActivateWarningMessage();
					break;
				case DebugMessageType.Error:
					this.ActivateErrorMessage();
					break;
				case DebugMessageType.All:
					this.ActivateEverything();
					break;
			}
		}

		#endregion
		#region Overriden methods

		protected override void OnCurrentProjectLoaded(object sender, ProjectLoadedEventArgs args)
		{
			base.OnCurrentProjectLoaded(sender, args);
			OnMessagesCollectionChanged();
		}

		protected override void OnMessagesCollectionChanged()
		{
			// While _isProjectLoading is set nothing refreshes; OnCurrentProjectLoaded calls this
			// again after its base handler.
			if (_isProjectLoading)
				return;

			base.OnMessagesCollectionChanged();
			this.ReorderedMessages();
		}

		#endregion
		#region Methods
		
		private void DeactivateDebugMessagesOrdering(object locker)
		{
			this.StackLocker(locker);

			// A count of 1 means this is the only locker, so grouping is removed once and not
			// again for further lockers.
			if(this._lockers.Count == 1)
				this.ClearGroupAndSortDescriptions();
		}

		private void ActivateDebugMessageOrdering(object locker)
		{
			this.UnStackLocker(locker);

			// Grouping comes back only when the last locker is released.
			if(this._lockers.Count == 0)
				this.BuildGroupAndSortDescriptions();
		}

		private void ActivateErrorMessage()
		{
			this._messagesView.Filter = IsAnError;
			this.ReorderedMessages();
		}

		private void ActivateWarningMessage()
		{
			this._messagesView.Filter = IsAWarning;
			this.ReorderedMessages();
		}

		private void ActivateEverything()
		{
			this._messagesView.Filter = null;
			this.ReorderedMessages();
		}

		private void DesactivateEverything()
		{
			this._messagesView.Filter = IsNotAnErrorNorAWarning;
			this.ReorderedMessages();
		}

		private static bool IsNotAnErrorNorAWarning(object o)
		{
			var messageViewModel = o as DebugMessageViewModel;
			return messageViewModel != null && messageViewModel.MessageBase.Level == MessageLevel.NoMessage;
		}

		private static bool IsAnError(object o)
		{
			var messageViewModel = o as DebugMessageViewModel;
			return messageViewModel != null && (messageViewModel.MessageBase.Level == MessageLevel.RuntimeError || messageViewModel.MessageBase.Level == MessageLevel.SourceCodeError);
		}

		private static bool IsAWarning(object o)
		{
			var messageViewModel = o as DebugMessageViewModel;
			// The warning filter keeps every level except the two error levels, so NoMessage
			// entries pass too.
			return messageViewModel != null && (messageViewModel.MessageBase.Level != MessageLevel.RuntimeError && messageViewModel.MessageBase.Level != MessageLevel.SourceCodeError);
		}

		private void ReorderedMessages()
		{
			if(this.IsRefreshLocked)
				return;

			// Holding a locker during the refresh makes any nested call triggered by Refresh or
			// MoveCurrentTo return at the IsRefreshLocked check.
			var locker = new object();
			this.StackLocker(locker);
			this._messagesView.MoveCurrentTo(null);
			this._messagesView.Refresh();
			// Reselects the view model that wraps SelectedMessage; if none matches, FirstOrDefault
			// gives null and nothing stays current.
			this._messagesView.MoveCurrentTo(this.Messages.FirstOrDefault(m => m.MessageBase == this.DebugMessageService.SelectedMessage));
			this.UnStackLocker(locker);
		}

		private void ClearGroupAndSortDescriptions()
		{
			this._messagesView.GroupDescriptions.Clear();
			this._messagesView.SortDescriptions.Clear();
		}

		private void BuildGroupAndSortDescriptions()
		{
			this._messagesView.MoveCurrentTo(null);	//Need to manually unselect the currently selected item, otherwise CollectionView keep a cached version of the old group descriptions
			// DeferRefresh delays rebuilding the view until the using block ends, so adding both
			// groups and the sorter costs one refresh.
			using(_messagesView.DeferRefresh())
			{
				_messagesView.GroupDescriptions.Add(new PropertyGroupDescription(FirstGroupName));
				_messagesView.GroupDescriptions.Add(new PropertyGroupDescription(SecondGroupName));
				((ListCollectionView)_messagesView).CustomSort = new DebugMessageSorter();
			}
		}

		private void StackLocker(object locker)
		{
			if(this._lockers.Contains(locker))
				throw new InvalidOperationException();

			this._lockers.Add(locker);
		}

		private void UnStackLocker(object locker)
		{
			if(!this._lockers.Contains(locker))
				throw new InvalidOperationException();

			this._lockers.Remove(locker);
		}

		#endregion
	}
}
