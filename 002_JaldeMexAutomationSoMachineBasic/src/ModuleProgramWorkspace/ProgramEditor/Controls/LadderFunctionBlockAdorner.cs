/*
 * Hosts one FunctionBlockConfigurationControl as the adorner's only visual child and positions it
 * beside the adorned ladder element. It goes to the right or the left depending on the control's
 * IsOnTheRightSide flag, or collapses to an empty rectangle while the control is not visible.
 * SetDataContext and ResetDataContext copy the adorned element's DataContext to the control and
 * clear it again, and InitUserControl forwards to the control's Analyze.
 */
using System.Windows;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
	public class LadderFunctionBlockAdorner : LadderAdornerBase
	{
		/// <summary>
		/// Parented to this adorner so the hosted control joins the visual tree;
		/// VisualChildrenCount and GetVisualChild expose it to WPF layout and rendering.
		/// </summary>
		private readonly VisualCollection _visualChildren;

		public FunctionBlockConfigurationControl FunctionBlockConfigurationControl
		{
			get { return _functionBlockConfigurationControl; }
		}

		private readonly FunctionBlockConfigurationControl _functionBlockConfigurationControl;

		public LadderFunctionBlockAdorner(UIElement adornedElement)
			: base(adornedElement)
		{
			_visualChildren = new VisualCollection(this);
			_functionBlockConfigurationControl = new FunctionBlockConfigurationControl();
			_visualChildren.Add(_functionBlockConfigurationControl);
		}

		protected override int VisualChildrenCount
		{
			get { return _visualChildren.Count; }
		}

		protected override Visual GetVisualChild(int index)
		{
			return _visualChildren[index];
		}

		/// <summary>
		/// Width comes from the StackPanel content's Width and height from its ActualHeight. For
		/// example, with an adorned width of 120 and a panel width of 80, the right-side rect spans
		/// x 120 to 200 and the left-side rect spans x -80 to 0.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize)
		{
			double adornedWidth = AdornedElement.DesiredSize.Width;
			double adornedHeight = AdornedElement.DesiredSize.Height;

			var content = _functionBlockConfigurationControl.Content as System.Windows.Controls.StackPanel;

			if (_functionBlockConfigurationControl.Visibility == System.Windows.Visibility.Visible)
			{
				if (_functionBlockConfigurationControl.IsOnTheRightSide)
				{
					_functionBlockConfigurationControl.Arrange(new Rect(adornedWidth,
								   					 0,
													 content.Width,
													 content.ActualHeight));
				}
				else
				{
					_functionBlockConfigurationControl.Arrange(new Rect(-content.Width,
																        0,
															            content.Width,
															            content.ActualHeight));
				}
			}
			else
			{
				// A hidden control still gets an Arrange pass, with a zero-sized rect at the
				// origin.
				_functionBlockConfigurationControl.Arrange(new Rect(0,
															0, 0, 0));
			}
			// The adorner keeps the size it was offered, so the control is drawn outside the
			// adorner's own bounds.
			return finalSize;
		}

		public override void InitUserControl()
		{
			_functionBlockConfigurationControl.Analyze();
		}

		public override void SetDataContext()
		{
			if (_functionBlockConfigurationControl != null)
				_functionBlockConfigurationControl.DataContext = ((FrameworkElement)AdornedElement).DataContext;
		}

		public override void ResetDataContext()
		{
			if (_functionBlockConfigurationControl != null)
				_functionBlockConfigurationControl.DataContext = null;
		}
	}
}
