using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    /// <summary>
    /// Adorner class to show the toolbar for Bit Coil and Bit Contact for editing addresses in Edit Rung.
    /// </summary>
    public class LadderContactOrCoilAdorner : LadderAdornerBase
    {
        //Fields
        private readonly VisualCollection _visualChildren;
        /// <summary>
        /// The panel is exactly two toolbars wide (2 × 40), so each toolbar fills half of it when
        /// both are shown.
        /// </summary>
        private readonly StackPanel _stackPanel;
        private readonly WriteBitToolbar _writeBitToolbar;
        private readonly ForceBitToolbar _forceBitToolbar;

        public LadderContactOrCoilAdorner(UIElement adornedElement) : base(adornedElement)
        {
            // Owning the collection with this adorner as parent makes the panel a visual child;
            // VisualChildrenCount and GetVisualChild expose it to layout and rendering.
            _visualChildren = new VisualCollection(this);

            _writeBitToolbar = new WriteBitToolbar { Width = 40.0, Height = 20.0 };
            _forceBitToolbar = new ForceBitToolbar { Width = 40.0, Height = 20.0 };

            _stackPanel = new StackPanel { Width = 80.0, Height = 20.0, Orientation = Orientation.Horizontal };

            _stackPanel.Children.Add(_writeBitToolbar);
            _stackPanel.Children.Add(_forceBitToolbar);
            _visualChildren.Add(_stackPanel);
        }

        /// <summary>
        /// Manages the margin for toolbars depending in their visibility
        /// </summary>
        /// <param name="sender">A <see cref="System.Windows.DependencyObject"/>.</param>
        /// <param name="e">A <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> that contains the event data.</param>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When one toolbar is hidden, the visible one is shifted 20 units, half its own width,
            // so it sits at the middle of the 80-wide panel instead of the left edge.
            _writeBitToolbar.Margin = _forceBitToolbar.IsVisible ? new Thickness(0.0, 0.0, 0.0, 0.0) : new Thickness(20.0, 0.0, 0.0, 0.0);
            _forceBitToolbar.Margin = _writeBitToolbar.IsVisible ? new Thickness(0.0, 0.0, 0.0, 0.0) : new Thickness(20.0, 0.0, 0.0, 0.0);
        }

        #region Overriden Methods

        /// <summary>
        /// For each visual child returns it's amount.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return _visualChildren.Count; }
        }

        /// <summary>
        /// For each visual child returns it.
        /// </summary>
        /// <param name="index">from visual collection.</param>
        /// <returns>visual child.</returns>
        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        /// <summary>
        /// Specifies size for given visuals.
        /// </summary>
        /// <param name="finalSize">Final area within the parent.</param>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double width = AdornedElement.DesiredSize.Width;
            double height = AdornedElement.DesiredSize.Height;


            // The panel is placed half its own height below the vertical middle of the adorned
            // element; with a 40-high element it starts at y = 30.
            _stackPanel.Arrange(new Rect(0, height / 2 + (_stackPanel.Height / 2), width, height));

            return finalSize;
        }

        public override void InitUserControl()
        {
            // Both toolbars are analyzed together so they start from the same state before a data
            // context is attached.
            _writeBitToolbar.Analyze();
            _forceBitToolbar.Analyze();
        }

        public override void SetDataContext()
        {
            if (_writeBitToolbar != null)
            {
                // The handler is attached here and detached in ResetDataContext, so the two calls
                // must stay paired or the handler is added more than once.
                _writeBitToolbar.IsVisibleChanged += OnIsVisibleChanged;
                // Assumes the adorned element is a FrameworkElement; any other UIElement makes
                // this cast throw.
                _writeBitToolbar.DataContext = ((FrameworkElement)AdornedElement).DataContext;
            }

            if (_forceBitToolbar != null)
            {
                _forceBitToolbar.IsVisibleChanged += OnIsVisibleChanged;
                _forceBitToolbar.DataContext = ((FrameworkElement)AdornedElement).DataContext;
            }
        }

        public override void ResetDataContext()
        {
            if (_writeBitToolbar != null)
            {
                _writeBitToolbar.IsVisibleChanged -= OnIsVisibleChanged;
                // Clearing the data context releases the adorned element's data when the adorner
                // is no longer bound.
                _writeBitToolbar.DataContext = null;
            }

            if (_forceBitToolbar != null)
            {
                _forceBitToolbar.IsVisibleChanged -= OnIsVisibleChanged;
                _forceBitToolbar.DataContext = null;
            }
        }
        #endregion
    }
}
