namespace JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Extensions;

    /// <summary>
    /// Base of the views that take devices dragged from the catalogue. While such a drag is over
    /// the view, an image of the dragged catalogue control follows the pointer, placed and sized
    /// by the offsets given to InitializeDragAndDrop. Drags started inside the view draw their own
    /// image.
    /// </summary>
    public class DragableFromCatalogueUserControl : UserControl
    {
        /// <summary>
        /// Source of the drag in progress, taken from the feedback event every drag source raises.
        /// </summary>
        private static FrameworkElement _draggedUserControl;

        private double _leftOffset;
        private double _topOffset;
        private double _visualWidthOffset;
        private double _visualHeightOffset;
        private DragImageAdorner _dragImage;

        static DragableFromCatalogueUserControl()
        {
            EventManager.RegisterClassHandler(
                typeof(UIElement),
                DragDrop.PreviewGiveFeedbackEvent,
                new GiveFeedbackEventHandler((sender, e) => _draggedUserControl = e.OriginalSource as FrameworkElement),
                true);
        }

        /// <summary>
        /// Raised when a catalogue item is placed with the keyboard; the item is its reference.
        /// </summary>
        public static event EventHandler<EventArgs<string>> KeyBoardDragStartEvent;

        public static void RaiseKeyBoardDragStart(object sender, string reference)
        {
            var handler = KeyBoardDragStartEvent;
            if (handler != null)
            {
                handler(sender, new EventArgs<string>(reference));
            }
        }

        /// <summary>
        /// Turns on dropping and the drag image: its top left corner is the pointer moved left and
        /// up by the first two offsets, and the last two are added to the dragged control's size.
        /// </summary>
        protected void InitializeDragAndDrop(
            double draggedUserControlLeftOffset,
            double draggedUserControlTopOffset,
            double draggedUserControlVisualWidthOffset,
            double draggedUserControlVisualHeightOffset)
        {
            _leftOffset = draggedUserControlLeftOffset;
            _topOffset = draggedUserControlTopOffset;
            _visualWidthOffset = draggedUserControlVisualWidthOffset;
            _visualHeightOffset = draggedUserControlVisualHeightOffset;
            AllowDrop = true;

            PreviewDragOver -= OnPreviewDragOver;
            PreviewDragOver += OnPreviewDragOver;
            PreviewDragLeave -= OnPreviewDragLeave;
            PreviewDragLeave += OnPreviewDragLeave;
            PreviewDrop -= OnPreviewDrop;
            PreviewDrop += OnPreviewDrop;
        }

        private void OnPreviewDragOver(object sender, DragEventArgs e)
        {
            var source = _draggedUserControl;
            if (source == null || source == this || IsAncestorOf(source))
            {
                RemoveDragImage();
                return;
            }

            if (_dragImage == null || _dragImage.Source != source)
            {
                RemoveDragImage();
                var layer = AdornerLayer.GetAdornerLayer(this);
                if (layer == null)
                {
                    return;
                }

                _dragImage = new DragImageAdorner(
                    this,
                    source,
                    new Size(
                        Math.Max(0, source.ActualWidth + _visualWidthOffset),
                        Math.Max(0, source.ActualHeight + _visualHeightOffset)));
                layer.Add(_dragImage);
            }

            var position = e.GetPosition(this);
            _dragImage.MoveTo(new Point(position.X - _leftOffset, position.Y - _topOffset));
        }

        /// <summary>
        /// Leave is also raised when the pointer only moves from one child to another. The source
        /// is forgotten on leaving, so a later drag never shows the image of an ended one.
        /// </summary>
        private void OnPreviewDragLeave(object sender, DragEventArgs e)
        {
            if (!new Rect(RenderSize).Contains(e.GetPosition(this)))
            {
                RemoveDragImage();
                _draggedUserControl = null;
            }
        }

        private void OnPreviewDrop(object sender, DragEventArgs e)
        {
            RemoveDragImage();
            _draggedUserControl = null;
        }

        private void RemoveDragImage()
        {
            if (_dragImage != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(this);
                if (layer != null)
                {
                    layer.Remove(_dragImage);
                }

                _dragImage = null;
            }
        }

        /// <summary>
        /// Draws the dragged control, half transparent; it lets the drag reach the view below.
        /// </summary>
        private sealed class DragImageAdorner : Adorner
        {
            private readonly Size _size;
            private readonly VisualBrush _brush;
            private Point _position;

            public DragImageAdorner(UIElement adornedElement, FrameworkElement source, Size size)
                : base(adornedElement)
            {
                Source = source;
                _size = size;
                _brush = new VisualBrush(source);
                IsHitTestVisible = false;
            }

            public FrameworkElement Source { get; private set; }

            public void MoveTo(Point position)
            {
                _position = position;
                InvalidateVisual();
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                drawingContext.PushOpacity(0.7);
                drawingContext.DrawRectangle(_brush, null, new Rect(_position, _size));
                drawingContext.Pop();
            }
        }
    }
}
