/*
 * Lays a second, editable property text box over a ladder element's own property control and lets
 * it stretch leftwards into free grid columns of the rung, so long text can be shown without
 * moving other elements. The constructor builds the overlay, binds it to the adorned control and
 * finds the canvas, rung and ladder panel above it. Loaded and Unloaded attach and detach change
 * handlers on the rung's elements. GetSpaceLeft and GetLocation feed MeasureOverride, which caches
 * their results, and ArrangeOverride places the overlay from that cache. Mouse and Tab input drive
 * selection and edit mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    /// <summary>
    /// Adorner whose only visual child is a CustomLadderPropertyValidator overlay; the adorned
    /// element itself must also be a CustomLadderPropertyValidator.
    /// </summary>
    public class LadderPropertyValidatorAdorner : Adorner
    {
        #region Constructor
        
        /// <summary>
        /// The ancestor lookups run once here, so the adorned element must already be in the visual
        /// tree under its Canvas, RungControl and LadderPanel; later moves in the tree are not
        /// picked up.
        /// </summary>
        public LadderPropertyValidatorAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            Unloaded += OnLadderPropertyValidatorAdornerUnloaded;
            Loaded += OnLadderPropertyValidatorAdornerLoaded;

            _visualChildren = new VisualCollection(this);

            // A direct cast, so any other UIElement type throws InvalidCastException here.
            _adornedElement = (CustomLadderPropertyValidator) adornedElement;
            _parentCanvas = TreeHelper.FindVisualAncestor<Canvas>(adornedElement);
            _adornedDataContext = _adornedElement.DataContext as LadderElementViewModel;
            _rungControl = TreeHelper.FindVisualAncestor<RungControl>(adornedElement);
            _ladderPanel = TreeHelper.FindVisualAncestor<LadderPanel>(adornedElement);

            // The rung controller comes from the ladder panel's DataContext; without it
            // _ladderElements stays null, GetSpaceLeft returns 0 and no neighbour handlers are
            // attached on Loaded.
            if(_ladderPanel!=null)
            {
                _rungController = _ladderPanel.DataContext as RungController;

                if(_rungController!=null)
                {
                    _ladderElements = _rungController.LadderElements;
                }
            }
            Focusable = true;
            // The overlay starts at least as wide as the adorned control and exactly as tall;
            // MeasureOverride later decides how far it grows to the left.
            _ladderPropertyValidatorControl = new CustomLadderPropertyValidator(true)
            {
                DataContext = _adornedElement.DataContext,
                MinWidth = _adornedElement.Width,
                Height = _adornedElement.Height,
                TextAlignment = TextAlignment.Right
            };

            // Only Text is bound TwoWay, so typing in the overlay writes back to the adorned
            // control; the other bindings below copy state from the adorned control in each
            // property's default mode.
            var binding = new Binding("Text")
            {
                Mode = BindingMode.TwoWay,
                Source = _adornedElement
            };
            BindingOperations.SetBinding(_ladderPropertyValidatorControl, CustomLadderPropertyValidator.TextProperty, binding);

            binding = new Binding("IsValid")
            {
                Source = _adornedElement
            };
            BindingOperations.SetBinding(_ladderPropertyValidatorControl, CustomLadderPropertyValidator.IsValidProperty, binding);

            binding = new Binding("ToolTip")
            {
                Source = _adornedElement
            };
            BindingOperations.SetBinding(_ladderPropertyValidatorControl, ToolTipProperty, binding);

            binding = new Binding("EditionMode")
            {
                Source = _adornedElement
            };
            BindingOperations.SetBinding(_ladderPropertyValidatorControl, CustomLadderPropertyValidator.EditionModeProperty, binding);

            binding = new Binding("FontWeight")
            {
                Source = _adornedElement
            };

            BindingOperations.SetBinding(_ladderPropertyValidatorControl, TextElement.FontWeightProperty, binding);

            binding = new Binding("HintText")
            {
                Source = _adornedElement
            };
            BindingOperations.SetBinding(_ladderPropertyValidatorControl, CustomLadderPropertyValidator.HintTextProperty, binding);
            binding = new Binding("CanEdit");
            binding.Source = _adornedElement;
            BindingOperations.SetBinding(_ladderPropertyValidatorControl, CustomLadderPropertyValidator.CanEditProperty, binding);

            binding = new Binding("UseFunctionsSmartCoding")
            {
                Source = _adornedElement
            };
            BindingOperations.SetBinding(_ladderPropertyValidatorControl, CustomLadderPropertyValidator.UseFunctionsSmartCodingProperty, binding);

            binding = new Binding("AutomaticSmartCodingAutoCompletion")
            {
                Source = _adornedElement
            };
            BindingOperations.SetBinding(_ladderPropertyValidatorControl, CustomLadderPropertyValidator.AutomaticSmartCodingAutoCompletionProperty, binding);

            binding = new Binding("SmartCodingTooltipHelper");
            binding.Source = _adornedElement;
            BindingOperations.SetBinding(_ladderPropertyValidatorControl, CustomLadderPropertyValidator.SmartCodingTooltipHelperProperty, binding);

            binding = new Binding("Visibility")
            {
                Source = _adornedElement
            };

            BindingOperations.SetBinding(_ladderPropertyValidatorControl, VisibilityProperty, binding);

            // When a Border encloses the adorned control, the overlay fades together with it
            // through this Opacity binding.
            var border = TreeHelper.FindVisualAncestor<Border>(_adornedElement);
            if(border != null)
            {
                binding = new Binding("Opacity")
                {
                    Source = border
                };
                BindingOperations.SetBinding(_ladderPropertyValidatorControl, OpacityProperty, binding);
            }
            _ladderPropertyValidatorControl.IsHitTestVisible = true;
            // Adding to _visualChildren is what lets VisualChildrenCount and GetVisualChild expose
            // the overlay for rendering and hit testing.
            _visualChildren.Add(_ladderPropertyValidatorControl);
            
            _ladderPropertyValidatorControl.MouseDown += _ladderPropertyValidatorControl_MouseDown;

            // These handlers pass the same event args on to the ladder panel, so clicks on the
            // overlay reach the panel's own handling; nothing is forwarded while the adorner is
            // not loaded.
            _ladderPropertyValidatorControl.MouseLeftButtonDown += (s, e) =>
            {
                if (!IsLoaded) return;
                _ladderPanel.RaiseEvent(e);
            };

            _ladderPropertyValidatorControl.MouseLeftButtonUp += (s, e) =>
            {
                if (!IsLoaded) return;
                _ladderPanel.RaiseEvent(e);
            };

            _ladderPropertyValidatorControl.PreviewMouseRightButtonDown += (s, e) =>
              {
                  if (!IsLoaded) return;
                  _ladderPanel.RaiseEvent(e);
              };
        }

        #endregion

        /// <summary>
        /// Always 1 after construction, since only the overlay is added.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return _visualChildren.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        // determine the portion of space to the left of this expression that it may overlap
        private double GetSpaceLeft()
        {
            // Result is a count of grid columns, not pixels; MeasureOverride turns it into pixels.
            double spaceLeft = 0;

            //find the element linked with this adorner
            var linkedElement = _ladderElements != null
                                    ? _ladderElements.FirstOrDefault(elem => elem == _adornedDataContext)
                                    : null;

            // No shared collection, no view model, a floating element or an element missing from
            // the rung all mean the overlay may not extend left.
            if (_ladderElements == null
                  || _adornedDataContext == null
                  || _adornedDataContext.IsFloating
                  || linkedElement == null)
            {
                return spaceLeft;
            }

            // find space that is free from first contact on left
            int freeColumn = linkedElement.Column;
            // The nearest element on the same row to the left that the text may not cross; empty
            // cells and coils without a left connection are skipped by CanTextBoxCrossElement.
            LadderElementViewModel firstContact = _ladderElements
                                                            .Where(elem => elem.Row == _adornedDataContext.Row
                                                                        && elem.Column < _adornedDataContext.Column
                                                                        && !CanTextBoxCrossElement(elem))
                                                            .OrderByDescending(elem => elem.Column)
                                                            .FirstOrDefault();


            if (firstContact == null)
            {
                spaceLeft = freeColumn; // whole space is free from contact to grid start
            }
            else
            {
                // Example: adorned element at column 5 and nearest blocking element at column 1
                // with width 2 gives 5 - 1 - 2 = 2 free columns.
                spaceLeft = freeColumn
                                - firstContact.Column
                                - firstContact.Width;
            }
            // Clamped so a blocking element that reaches past this column never yields a negative
            // width.
            spaceLeft = Math.Max(spaceLeft, 0);

            if (spaceLeft > 0)
            {
                // find space left that is free from vertical overlaps
                var intersectElements = _ladderElements.Where(elem
                                                            => elem.Row < _adornedDataContext.Row
                                                            && elem.Row + elem.Height > _adornedDataContext.Row
                                                            && elem.Column < _adornedDataContext.Column).ToList();

                //check if vertical overlaps exist
                if (intersectElements.Any())
                {
                    // Elements from rows above that extend down into this row also limit the
                    // space. Example: free column 5, spaceLeft 2, an element on the previous row
                    // with height 2 at column 3 and width 1 ends at 4, so spaceLeft becomes min(2,
                    // max(5 - 4, 0)) = 1.
                    var rightMostRightOverlap = intersectElements.Max(elem => elem.Column + elem.Width);
                    spaceLeft = Math.Min(spaceLeft, Math.Max(freeColumn - rightMostRightOverlap, 0));
                }
            }
            return spaceLeft;
        }


        private bool CanTextBoxCrossElement(LadderElementViewModel ladderElement)
        {
            // Empty cells, and coils whose chosen connection lacks the Left flag, can be
            // overlapped by the text.
            return ladderElement.ElementType == ProgramElementTypes.Empty
                   || ((ladderElement.ElementType == ProgramElementTypes.Coil
                     || ladderElement.ElementType == ProgramElementTypes.CoilOpenAndClose) &&
                        (!ladderElement.Entity.ChosenConnection.HasFlag(Connections.Left)));
        }

        /// <summary>
        ///  Returns the location of the top left corner of this expression
        /// </summary>
        private Point GetLocation()
        {
            // Without a parent canvas no clamping is possible, so the overlay sits at the
            // adorner's origin.
            if (_parentCanvas == null)
            {
                return new Point(0, 0);
            }
            Point position;
            var x = 0.0;
            // Positive when the overlay is taller than the adorned control; the overlay is then
            // shifted up by this amount so both bottoms line up.
            var y = _ladderPropertyValidatorControl.Height - _adornedElement.ActualHeight; // textBox.Height is greater than adornedElement.ActualHeight

            if (y < 0) // should not happen
            {
                y = 0;
            }
            else
            {
                // check if y position is completely out of the parent bounds, or if we have just moved it by our own calculation
                position = TranslatePoint(new Point(0, -y), _parentCanvas);
                // If the shifted top would land above the canvas, the overlay stays at y = 0 and
                // grows downwards instead.
                if (position.Y < 0)
                {
                    y = 0.0; // y position is completely out of parent bounds, we have no choice
                }
                else
                {
                    y = -y; // return to base location
                }
            }

            // Checks whether the overlay's right edge, in canvas coordinates, passes the canvas
            // width; if so it is pulled left by the excess, but not past the canvas's left edge (x
            // is clamped to 0).
            position = TranslatePoint(new Point(_ladderPropertyValidatorControl.Width, 0), _parentCanvas);

            if (position.X > _parentCanvas.ActualWidth)
            {
                var distance = position.X - _parentCanvas.ActualWidth;
                position = TranslatePoint(new Point(-distance, 0), _parentCanvas);
                x = position.X < 0 ? 0 : position.X;
            }
            return new Point(x, y);
        }

        // Called to measure a UIElement. 
        protected override Size MeasureOverride(Size constraint)
        {
            // Floating elements and controls without a view model skip the leftward growth and
            // report the overlay's current desired size.
            if (_adornedDataContext == null || _adornedDataContext.IsFloating)
            {
                return _ladderPropertyValidatorControl.DesiredSize;
            }

            double width = GetSpaceLeft(),
                    destinationWidth;

            var location = GetLocation();


            var size = AdornedElement.DesiredSize;
            var desiredWidth = size.Width;
            var desiredHeight = AdornedElement.DesiredSize.Height;
            // Converts free columns to pixels at half the element width per column. Example: 2
            // free columns and a desired width of 60 give 2 * 60 / 2 = 60 pixels available to the
            // left.
            var backwardOverlappingSpace = width * desiredWidth / 2.0;
            // In edit mode the overlay always takes all the space available to the left, whatever
            // the text length.
            if (_ladderPropertyValidatorControl.EditionMode)
            {
                var desiredSize = new Size(desiredWidth + backwardOverlappingSpace, _ladderPropertyValidatorControl.Height);
                _ladderPropertyValidatorControl.Measure(desiredSize);
                return _ladderPropertyValidatorControl.DesiredSize;
            }

            // Recomputing only when an input differs keeps repeated layout passes cheap; the
            // cached values are also what ArrangeOverride reads.
            if (_oldDesiredWidth != desiredWidth
                 || _oldDesiredHeight != desiredHeight
                 || _oldLocation != location
                 || _oldSpaceLeft != width
                 || _textBlock.Text != _ladderPropertyValidatorControl.Text
                 || _textBlock.FontWeight != _ladderPropertyValidatorControl.FontWeight) // to call internally only if needed, not at each call of MeasureOverride
            {

                _oldDesiredWidth = desiredWidth;
                _oldDesiredHeight = desiredHeight;
                _oldLocation = location;
                _oldSpaceLeft = width;

                _textBlock.Text = _ladderPropertyValidatorControl.Text;
                _textBlock.FontWeight = _ladderPropertyValidatorControl.FontWeight;

                // _textBlock is never shown; it is measured and arranged only so its ActualWidth
                // gives the width the current text needs.
                _textBlock.Measure(new Size(backwardOverlappingSpace + desiredWidth, TEXTHEIGHT));
                _textBlock.Arrange(new Rect());
                // Example: text needing 100 pixels in a 60-pixel control gives 100 - 60 + 14 + 4 =
                // 58 extra pixels; with 60 pixels of left space the overlay grows by min(58, 60) =
                // 58 to 118.
                var extraSpace = _textBlock.ActualWidth - desiredWidth + 14 + 4;// 14 because is the width of the Check/Error marker
                // Stays 0 when the text already fits or no column is free, so the overlay keeps
                // the adorned control's width.
                destinationWidth = 0;
                if (extraSpace > 0 && backwardOverlappingSpace > 0)
                {
                    destinationWidth = Math.Min(extraSpace, backwardOverlappingSpace);
                }
                var desiredSize = new Size(desiredWidth + destinationWidth, _ladderPropertyValidatorControl.Height);
                _ladderPropertyValidatorControl.Measure(desiredSize);
            }
            else
            {
                // Marks that nothing changed, so the next ArrangeOverride returns at once and
                // consumes this entry instead of placing the overlay again.
                doArrange.Enqueue(false);
            }

            return _ladderPropertyValidatorControl.DesiredSize;
        }

        // "Places child objects based on the result of the measure operation."   
        protected override Size ArrangeOverride(Size finalSize)
        {

            // Each early return removes at most one queued entry, so every unchanged measure skips
            // exactly one arrange.
            if (_adornedDataContext == null ||
                    _adornedDataContext.IsFloating ||
                    doArrange.Count > 0)
            {
                if (doArrange.Count > 0)
                {
                    doArrange.Dequeue();
                }
                return finalSize;
            }
            double destinationWidth;

            // Reads the values cached by the last MeasureOverride that saw a change rather than
            // recomputing them, so MeasureOverride must have run first for these to be meaningful.
            double desiredWidth = _oldDesiredWidth,
                    desiredHeight = _oldDesiredHeight;

            var location = _oldLocation;
            var width = _oldSpaceLeft;

            var backwardOverlappingSpace = width * desiredWidth / 2.0;

            if (_ladderPropertyValidatorControl.EditionMode)
            {
                // In edit mode the overlay's left edge moves left by the full available space,
                // matching the width measured for edit mode.
                _ladderPropertyValidatorControl.Arrange(
                    new Rect(location.X - backwardOverlappingSpace, location.Y, desiredWidth + backwardOverlappingSpace, desiredHeight));
            }
            else
            {
                // Same text-width calculation as in MeasureOverride, so the arranged rectangle
                // grows left by the same amount the overlay was measured with.
                _textBlock.Measure(new Size(backwardOverlappingSpace + desiredWidth, TEXTHEIGHT));
                _textBlock.Arrange(new Rect());
                var extraSpace = _textBlock.ActualWidth - desiredWidth + 14 + 4;// 14 because is the width of the Check/Error marker
                destinationWidth = 0;
                if (extraSpace > 0 && backwardOverlappingSpace > 0)
                {
                    destinationWidth = Math.Min(extraSpace, backwardOverlappingSpace);
                }

                _ladderPropertyValidatorControl.Arrange(
                    new Rect(location.X - destinationWidth, location.Y, desiredWidth + destinationWidth, desiredHeight));
            }

            return finalSize;
        }



        private void OnRungControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var controller = sender as RungController;

            if (controller != null && e.PropertyName == "CanEditRung")
            {
                // Dims the overlay to half opacity while the rung cannot be edited and restores it
                // when editing is allowed again.
                _ladderPropertyValidatorControl.Opacity = controller.CanEditRung ? 1 : 0.5;
            }

        }

        /// <summary>
        /// Detaches every handler that Loaded attached, so the view models and the rung controller
        /// keep no reference to this adorner once it leaves the tree.
        /// </summary>
        private void OnLadderPropertyValidatorAdornerUnloaded(object sender, RoutedEventArgs e)
        {
            if(_rungController != null)
            {
                _rungController.PropertyChanged -= OnRungControllerPropertyChanged;
            }
            if (_adornedDataContext != null)
            {
                _adornedDataContext.PropertyChanged -= DataContext_PropertyChanged;
            }


            if (_ladderElements != null)
            {
                _ladderElements.CollectionChanged -= LadderElements_CollectionChanged;
                _ladderElements.CollectionCleared -= LadderElements_CollectionCleared;

                foreach (var ladderElem in _ladderElements)
                {
                    ladderElem.PropertyChanged -= DataContext_PropertyChanged;
                }
            }
        }

        private void OnLadderPropertyValidatorAdornerLoaded(object sender, RoutedEventArgs e)
        {
            if (_adornedDataContext != null)
            {
                // The adorned view model gets its own subscription here, which is why the loop
                // below skips it and the handler is not attached twice.
                _adornedDataContext.PropertyChanged += DataContext_PropertyChanged;
            }

            if (_ladderElements != null)
            {
                _ladderElements.CollectionChanged += LadderElements_CollectionChanged;
                _ladderElements.CollectionCleared += LadderElements_CollectionCleared;

                foreach (var ladderElem in _ladderElements)
                {
                    if (ladderElem != _adornedDataContext)
                    {
                        ladderElem.PropertyChanged += DataContext_PropertyChanged;
                    }
                }
            }
            if(_rungController != null)
            {
                _rungController.PropertyChanged += OnRungControllerPropertyChanged;
            }
        }

        private void DataContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Relayout happens only for a non-floating element when it stops or starts floating,
            // when an element to its left on the same row changes its connections, or when any
            // watched element changes row or column. The Connections branch casts sender, so it
            // relies on every sender being a LadderElementViewModel.
            if (!_adornedDataContext.IsFloating &&
                ((e.PropertyName == "IsFloating" && sender == _adornedDataContext)
                 || (e.PropertyName == "Connections"
                     && ((LadderElementViewModel)sender).Row == _adornedDataContext.Row
                     && ((LadderElementViewModel)sender).Column < _adornedDataContext.Column) ||
                e.PropertyName == "Column" || e.PropertyName == "Row")
                )
            {
                // The override methods are called directly rather than through InvalidateMeasure;
                // arrange runs first with the old cache, then measure refreshes it. A pending
                // doArrange entry is consumed by this arrange call.
                ArrangeOverride(new Size());
                MeasureOverride(new Size());
            }

            if (sender == _adornedDataContext)
            {
                switch (e.PropertyName)
                {
                    case "IsSelected":
                        if (_adornedDataContext.IsSelected)
                        {
                            // The Tab handler is attached only when the counter is -1, which it is
                            // after construction and after each deselection, so reselecting does
                            // not add a second handler.
                            if (_rungControl != null && threeStepsTabulation == -1)
                            {
                                _rungControl.PreviewKeyUp += rungControl_PreviewKeyUp;
                            }
                        }
                        else
                        {
                            threeStepsTabulation = -1;
                            if (_rungControl != null)
                            {
                                _rungControl.PreviewKeyUp -= rungControl_PreviewKeyUp;
                            }
                        }
                        break;
                    case "IsStacked":
                        // A stacked element's overlay is nearly transparent and ignores the mouse
                        // so what sits under it can be seen and reached.
                        Opacity = _adornedDataContext.IsStacked ? 0.1 : 1;
                        IsHitTestVisible = !_adornedDataContext.IsStacked;//when the rung is stackable, make controls hit invisible to make the adversiter show correctly
                        break;
                }
            }
        }

        private void rungControl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // threeStepsTabulation counts Tab presses while the element is selected and editable.
            // From -1 the first Tab is marked handled and the counter wraps to 0, entering edit
            // mode; the next two Tabs go to 1 and 2 and pass through unhandled; the fourth returns
            // to 0 and enters edit mode again.
            if (e.Key == Key.Tab && _ladderPropertyValidatorControl.CanEdit)
            {
                e.Handled = threeStepsTabulation < 0;
                threeStepsTabulation = (threeStepsTabulation + 1) % 3;
                if(threeStepsTabulation == 0)
                {
                    _ladderPropertyValidatorControl.EditionMode = true;
                }
            }
        }

        /// <summary>
        /// Update adorned elements while one of their neighboors is being modified 
        /// </summary>
        private void LadderElements_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // do not care for modifications of other rungs
            var concernedElements = new List<LadderElementViewModel>();

            // Removed elements lose this adorner's change handler and added ones gain it; the
            // adorned element itself is left out because it is subscribed separately on Loaded.
            if(e.OldItems != null)
            {
                foreach(var itObj in e.OldItems)
                {
                    var item = itObj as LadderElementViewModel;
                    if(item!=null && item != _adornedDataContext)
                    {
                        concernedElements.Add(item);
                        item.PropertyChanged -= DataContext_PropertyChanged;
                    }
                }
            }

            if(e.NewItems != null)
            {
                foreach(var itObj in e.NewItems)
                {
                    var item = itObj as LadderElementViewModel;
                    if(item!=null && item != _adornedDataContext)
                    {
                        concernedElements.Add(item);
                        item.PropertyChanged += DataContext_PropertyChanged;
                    }
                }
            }
            
            // Relayout is considered only when the adorned element is not floating and a non-Empty
            // element was added or removed, with the row test below deciding which ones matter.
            var intersecting = _adornedDataContext != null && !_adornedDataContext.IsFloating &&
                                    concernedElements.Any(i => i.ElementType != ProgramElementTypes.Empty &&
                                            (_adornedDataContext.Row >= i.Row || _adornedDataContext.Row < (i.Row + i.Height)));
            if(intersecting)
            {
                ArrangeOverride(new Size());
                MeasureOverride(new Size());
            }
        }
        /// <summary>
        /// Update adorned element, as they are not linked by some kind of linked list
        /// </summary>
        private void LadderElements_CollectionCleared(object sender, Automation.SoMachineBasic.Common.CommonCore.Collections.NotifyCollectionClearedEventArgs<LadderElementViewModel> e)
        {
            // A clear carries its removed items in ClearedItems, so their change handlers are
            // detached here.
            foreach(var item in e.ClearedItems)
            {
                item.PropertyChanged -= DataContext_PropertyChanged;
            }
        }

        private void _ladderPropertyValidatorControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            // Ctrl+click toggles only this element's selection and leaves other selected elements
            // alone.
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                _adornedDataContext.IsSelected = !_adornedDataContext.IsSelected;
                return;
            }

            // A plain click clears every other selection in the rung and selects this element.
            // This path uses _ladderElements and _adornedDataContext without a null check.
            foreach (var ladderElement in _ladderElements.Where(elem => elem.IsSelected))
            {
                ladderElement.IsSelected = false;
            }
            _adornedDataContext.IsSelected = true;
        }

        #region Attributes

        /// <summary>
        /// Used both as the font size of the measuring text block and as the height it is measured
        /// with.
        /// </summary>
        private const int TEXTHEIGHT = 9;
        private readonly VisualCollection _visualChildren;
        private readonly CustomLadderPropertyValidator _ladderPropertyValidatorControl;
        private readonly LadderElementViewModel _adornedDataContext;
        private readonly LadderPanel _ladderPanel;
        private readonly CustomLadderPropertyValidator _adornedElement;
        private readonly Canvas _parentCanvas;
        private readonly LadderElementsCollection _ladderElements;

        private readonly RungControl _rungControl;
        private readonly RungController _rungController;
        private double _oldDesiredWidth,
                       _oldDesiredHeight;
        private Point _oldLocation;
        private double _oldSpaceLeft;
        /// <summary>
        /// -1 means no Tab has been counted since selection; otherwise it cycles through 0, 1 and 2
        /// in rungControl_PreviewKeyUp.
        /// </summary>
        private int threeStepsTabulation = -1;

        /// <summary>
        /// Holds one entry per MeasureOverride that found nothing changed; ArrangeOverride dequeues
        /// one and skips placing the overlay.
        /// </summary>
        Queue<bool> doArrange = new Queue<bool>();
        /// <summary>
        /// Off-tree text block used only to measure how wide the overlay's text is; it wraps and is
        /// right-aligned.
        /// </summary>
        private TextBlock _textBlock = new TextBlock
                                       {
                                           TextWrapping = TextWrapping.Wrap,
                                           Margin = new Thickness(1, 0, 0, 0),
                                           Padding = new Thickness(0, 0, 2, 0),
                                           TextAlignment = TextAlignment.Right,
                                           FontSize = TEXTHEIGHT
                                       };

        #endregion

    }
}
