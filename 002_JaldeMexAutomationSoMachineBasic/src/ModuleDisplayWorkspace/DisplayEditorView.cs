/*
 * Draws the selected page's elements as DisplayBaseView controls on a canvas, with every size and
 * position multiplied by Scale, and turns mouse input back into display units for the presenter.
 * The DataContext supplies the presenter, and both a new presenter and its ViewModelListChanged
 * trigger a full Redraw. A press selects an element or forwards a click, a move sends whole-unit
 * steps to MoveObject, and the release saves once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// The drawing surface of the selected page: one DisplayBaseView per element, at the
    /// presenter's scale. A click selects the element under the pointer or places the chosen
    /// tool; dragging moves the selected element.
    /// </summary>
    public class DisplayEditorView : UserControl
    {
        /// <summary>
        /// The white background makes empty areas hit-testable, so a press on bare canvas still
        /// raises MouseLeftButtonDown; clipping keeps element views dragged past the edge from
        /// drawing outside the page.
        /// </summary>
        private readonly Canvas _canvas = new Canvas { Background = Brushes.White, ClipToBounds = true };
        private DisplayEditorPresenter _presenter;
        /// <summary>
        /// Canvas pixel point the current drag is measured from; null when no drag is in progress.
        /// </summary>
        private Point? _dragStart;

        public DisplayEditorView()
        {
            Content = _canvas;
            DataContextChanged += OnDataContextChanged;
            _canvas.MouseLeftButtonDown += OnMouseDown;
            _canvas.MouseMove += OnMouseMove;
            _canvas.MouseLeftButtonUp += OnMouseUp;
            // Focusable lets the Focus call in OnMouseDown take keyboard focus, so Delete reaches
            // OnKeyDown.
            Focusable = true;
            KeyDown += OnKeyDown;
        }

        private int Scale
        {
            // Falls back to 1 when there is no presenter or its scale is not positive, so the
            // mouse handlers never divide by zero.
            get { return _presenter != null && _presenter.Scale > 0 ? _presenter.Scale : 1; }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_presenter != null)
            {
                _presenter.ViewModelListChanged -= OnViewModelListChanged;
            }
            _presenter = DataContext as DisplayEditorPresenter;
            if (_presenter != null)
            {
                _presenter.ViewModelListChanged += OnViewModelListChanged;
            }
            Redraw();
        }

        private void OnViewModelListChanged(object sender, EventArgs e)
        {
            Redraw();
        }

        private void Redraw()
        {
            _canvas.Children.Clear();
            if (_presenter == null)
            {
                return;
            }
            // Canvas size is display units times Scale: a display 240 wide at scale 2 becomes 480
            // pixels.
            _canvas.Width = _presenter.DisplayWidth * Scale;
            _canvas.Height = _presenter.DisplayHeight * Scale;
            if (_presenter.SelectedPage == null)
            {
                return;
            }
            foreach (var element in _presenter.SelectedPage.Elements)
            {
                var view = new DisplayBaseView(element) { Width = element.Width * Scale, Height = element.Height * Scale, Content = element.Name };
                Canvas.SetLeft(view, element.Left * Scale);
                Canvas.SetTop(view, element.Top * Scale);
                _canvas.Children.Add(view);
            }
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_presenter == null)
            {
                return;
            }
            Focus();
            Point p = e.GetPosition(_canvas);
            var view = (e.OriginalSource as DependencyObject) == null ? null : FindView(e.OriginalSource as DependencyObject);
            // Only with the Pointer tool does a press on an element select it and start a drag;
            // otherwise, or on empty canvas, the press goes to Click in display units, e.g. pixel
            // (101, 37) at scale 2 gives (50, 18).
            if (view != null && _presenter.SelectedToolType == Business.Controllers.GraphicBase.Entity.Items.ToolsType.Pointer)
            {
                _presenter.SelectObject(view);
                _dragStart = p;
                return;
            }
            _presenter.Click((int)(p.X / Scale), (int)(p.Y / Scale));
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_presenter == null || _dragStart == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            Point p = e.GetPosition(_canvas);
            // Steps are whole display units, truncated toward zero; the start moves only by the
            // applied steps, so the remainder carries over: at scale 3 a 7-pixel move gives dX 2
            // and advances the start 6 pixels.
            int dX = (int)((p.X - _dragStart.Value.X) / Scale);
            int dY = (int)((p.Y - _dragStart.Value.Y) / Scale);
            if (dX == 0 && dY == 0)
            {
                return;
            }
            _presenter.MoveObject(dX, dY);
            _dragStart = new Point(_dragStart.Value.X + dX * Scale, _dragStart.Value.Y + dY * Scale);
            Redraw();
        }

        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_dragStart != null && _presenter != null)
            {
                // Changes are saved once per drag, on release, even when the pointer never moved.
                _presenter.SaveElementChanges();
            }
            _dragStart = null;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete && _presenter != null)
            {
                _presenter.RemoveSelectedElement();
                e.Handled = true;
            }
        }

        private static DisplayBaseView FindView(DependencyObject source)
        {
            // Climbs the visual tree from the hit element; returns null when no ancestor is a
            // DisplayBaseView.
            while (source != null && !(source is DisplayBaseView))
            {
                source = VisualTreeHelper.GetParent(source);
            }
            return source as DisplayBaseView;
        }
    }
}
