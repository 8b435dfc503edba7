/*
 * Hosts a BinaryInstructionToolbar as the only visual child of an adorner on a ladder element and
 * places it just below that element. SetDataContext passes the adorned element's DataContext to
 * the toolbar, InitUserControl makes the toolbar refresh its visibility, value and placement, and
 * ResetDataContext clears that context. ArrangeOverride sizes the toolbar from its list box and
 * shifts it left when SpaceOnTheRightSide is too small.
 */
using System.Windows;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using System.Linq;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    public class LadderOperatorOrComparatorAdorner : LadderAdornerBase
    {
        #region Fields
        /// <summary>
        /// Holds only the toolbar. The visual child overrides read from this collection so WPF
        /// renders and hit-tests it.
        /// </summary>
        private readonly VisualCollection _visualChildren;
        private readonly BinaryInstructionToolbar _binaryInstructionToolbar;
        private Panel _itemsHost;
        #endregion

        #region Ctor
        public LadderOperatorOrComparatorAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            _visualChildren = new VisualCollection(this);
            _binaryInstructionToolbar = new BinaryInstructionToolbar();

            _visualChildren.Add(_binaryInstructionToolbar);
        }

        #endregion

        #region Overrides
        protected override int VisualChildrenCount
        {
            get { return _visualChildren.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        /// <summary>
        /// The toolbar's top is placed at the adorned element's desired height. Its width is the
        /// larger of the list box's actual and minimum widths, plus 15, capped at the enclosing
        /// VirtualizingGrid width minus 160, or at 600 when there is no grid. The x offset moves
        /// left only when the width exceeds SpaceOnTheRightSide: with 240 of space and a 300-wide
        /// panel x is -60, and with 400 of space x stays 0.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double height = AdornedElement.DesiredSize.Height;
            StackPanel myPanel = _binaryInstructionToolbar.Content as StackPanel;
            // If the toolbar's content is not a StackPanel, the toolbar is not arranged at all.
            if (myPanel != null)
            {
                if (_binaryInstructionToolbar.IsUserControlVisible)
                {
                    if (ItemsHost != null)
                    {
                        // The list box width is matched to the width of its WrapPanel host.
                        _binaryInstructionToolbar.MainListBox.Width = ItemsHost.ActualWidth;
                        double myWidth = System.Math.Max(_binaryInstructionToolbar.MainListBox.ActualWidth, _binaryInstructionToolbar.MainListBox.MinWidth) + 15;
                        var virtualizingGrid = TreeHelper.FindVisualAncestor<VirtualizingGrid>(AdornedElement);
                        double maxWidth = 600;
                        if (virtualizingGrid != null)
                        {
                            maxWidth = virtualizingGrid.ActualWidth - 160;
                        }
                        myPanel.Width = System.Math.Min(myWidth, maxWidth);
                        double spaceOnTheRight = System.Math.Min(0, _binaryInstructionToolbar.SpaceOnTheRightSide - myPanel.Width);
                        _binaryInstructionToolbar.Arrange(new Rect(spaceOnTheRight, height, myPanel.Width, myPanel.ActualHeight));
                    }
                    else
                    {
                        // Until the items host is found, the toolbar is arranged into an empty
                        // rectangle and takes no space.
                        _binaryInstructionToolbar.Arrange(new Rect(0, 0, 0, 0));
                    }
                }
                else
                {
                    _binaryInstructionToolbar.Arrange(new Rect(0, 0, 0, 0));
                }
            }
            return finalSize;
        }

        #endregion

        #region Public Methods

        public override void InitUserControl()
        {
            _binaryInstructionToolbar.Analyze();
        }

        public override void SetDataContext()
        {
            if (_binaryInstructionToolbar != null)
            {
                // The cast requires the adorned element to be a FrameworkElement.
                _binaryInstructionToolbar.DataContext = ((FrameworkElement)AdornedElement).DataContext;
            }
        }

        public override void ResetDataContext()
        {
            if (_binaryInstructionToolbar != null)
            {
                _binaryInstructionToolbar.DataContext = null;
            }
        }
        #endregion

        #region Private Method

        private Panel ItemsHost
        {
            get
            {
                // Caches the first WrapPanel found inside the list box. While none is found, the
                // search runs again on every access.
                if (_itemsHost == null && _binaryInstructionToolbar.MainListBox != null)
                {
                    var itemsHost = FrameworkElementHelper.FindChildren<WrapPanel>(_binaryInstructionToolbar.MainListBox);
                    if (itemsHost.Any())
                    {
                        _itemsHost = itemsHost.First();
                    }
                }

                return _itemsHost;
            }

        }
        #endregion
    }
}
