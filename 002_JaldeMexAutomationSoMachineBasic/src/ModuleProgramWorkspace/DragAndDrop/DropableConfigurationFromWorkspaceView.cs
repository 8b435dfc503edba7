using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop
{
	/// <summary>
	/// This class allows an element, from the workspace, to be dragged and on its final position, we need to update the position on the controller.
	/// </summary>
	public abstract class DropableConfigurationFromWorkspaceView : Control
	{
		private DeviceBasedLadderElementViewModel _elementViewModel;
		private readonly IDragAndDropService _dragAndDropService;
		protected ProgramWorkspacePresenter _presenter;
		private bool _isOverControl;

		/// <summary>
		/// Default Constructor
		/// </summary>
		protected DropableConfigurationFromWorkspaceView()
		{
			// The service is resolved in the constructor, so the container must be configured
			// before any instance is created.
			_dragAndDropService = ServiceLocator.Current.GetInstance<IDragAndDropService>();
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			// Drags of function blocks are ignored by this target.
			if (!_dragAndDropService.IsDraggingFunctionBlock)
			{
				// A pointer within 10 px of any edge counts as outside. With a width of 100, X = 5
				// or X = 95 is outside and X = 50 is inside. The flag ensures each preview starts
				// and ends only once.
				Point pos = e.GetPosition(this);
				//out of element border all sides
				if (Math.Floor(Math.Abs(pos.X)) >= 0 && pos.X < 10 ||
					Math.Truncate(pos.X) <= ActualWidth && pos.X > ActualWidth - 10 ||
					Math.Floor(Math.Abs(pos.Y)) >= 0 && pos.Y < 10 ||
					Math.Truncate(pos.Y) <= ActualHeight && pos.Y > ActualHeight - 10)
				{
					if (_isOverControl)
					{
						ManageDragLeave(e);
					}
				}
				else //inside the border of the element
				{
					if (!_isOverControl)
					{
						ManageDragEnter(e);
					}
				}
			}
		}

		protected override void OnDragLeave(DragEventArgs e)
		{
			base.OnDragLeave(e);
			Point pos = e.GetPosition(this);
			if (_isOverControl && (pos.X < 0 || pos.Y < 0 || pos.X > ActualWidth || pos.Y > ActualHeight))
			{
				ManageDragLeave(e);
			}
		}

		protected override void OnDrop(DragEventArgs e)
		{
			base.OnDrop(e);
			// A drop is committed only if a preview was started over this control.
			if (!_dragAndDropService.IsDraggingFunctionBlock && _isOverControl)
			{
				ManageDrop(e);
			}
		}

		/// <summary>
		/// Handles the <see cref="E:System.Windows.FrameworkElement.Loaded"/> event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnLoaded(object sender, RoutedEventArgs e)
		{
			_elementViewModel = DataContext as DeviceBasedLadderElementViewModel;
			var view = TreeHelper.FindVisualAncestor<ModuleProgramWorkspaceView>(this);
			if (view != null)
			{
				_presenter = view.Presenter;
			}
			// If there is no ancestor view, or it has no presenter, the container's controller is
			// used. The cast gives null if that controller is not a ProgramWorkspacePresenter.
			if (_presenter == null)
				_presenter = ServiceLocator.Current.GetInstance(typeof(IProgramWorkspaceController)) as ProgramWorkspacePresenter;

		}

		///<summary>Handles the <see cref="E:System.Windows.FrameworkElement.Unloaded" /> event.</summary>
		/// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
		/// <param name="sender">The source of the event.</param>
		protected virtual void OnUnloaded(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Handle the DragEnter event
		/// </summary>
		/// <param name="e">The event data.</param>
		private void ManageDragEnter(DragEventArgs e)
		{
			_isOverControl = true;
			var pouController = _presenter?.SelectedPouController as IlLadderController;
			if (pouController != null)
				pouController.SelectedTool = new LadderProgramElement(ProgramElementTypes.None);
			_dragAndDropService.BeginPreviewDropConfiguration(_elementViewModel);
		}

		/// <summary>
		/// Handle the DragLeave event
		/// </summary>
		/// <param name="e">The event data.</param>
		private void ManageDragLeave(DragEventArgs e)
		{
			_isOverControl = false;
			_dragAndDropService.EndPreviewDropConfiguration(false);
		}

		/// <summary>
		/// Handle the Drop event
		/// </summary>
		/// <param name="e">The event data.</param>
		private void ManageDrop(DragEventArgs e)
		{
			// The preview is closed as accepted before the commit targets a rung.
			this._dragAndDropService.EndPreviewDropConfiguration(true);

			// Trigger the drop operation on the selected devices.
			var rungId = FindRungId(_presenter, _elementViewModel.Entity);
			this._dragAndDropService.CommitDropConfiguration(rungId);
			_isOverControl = false;
		}

		/// <summary>
		/// Finds the rung identifier.
		/// </summary>
		/// <param name="presenter">The presenter.</param>
		/// <param name="entity">The entity.</param>
		private static Guid FindRungId(ProgramWorkspacePresenter presenter, BaseEntity entity)
		{
			var ilLadderController = presenter?.SelectedPouController as IlLadderController;
			if (ilLadderController != null && ilLadderController.Rungs != null)
			{
				var ladderEntity = entity as LadderEntity;
				if (ladderEntity != null)
				{
					// The first rung containing an element with the entity's Id is used.
					foreach (var rung in ilLadderController.Rungs.Where(rung => rung.LadderElements.Any(e => e.Entity.Id.Equals(ladderEntity.Id))))
					{
						return rung.Entity.Id;
					}
				}

				var rungEntity = entity as RungEntity;
				if (rungEntity != null)
				{
					foreach (var rung in ilLadderController.Rungs.Where(rung => rung.Entity.Id.Equals(rungEntity.Id)))
					{
						return rung.Entity.Id;
					}
				}
			}

			// Reached when there is no IlLadderController, when no rung matches, or when the
			// entity is neither a LadderEntity nor a RungEntity.
			return Guid.Empty;
		}
	}
}
