/*
 * Shows a ladder property either as read-only text or as an editable text box, and switches
 * between the two. The EditionMode dependency property controls the switch. A click on the text or
 * the hint text sets it to true when CanEdit allows it. Losing focus, Return or Escape set it to
 * false. The property callbacks apply each change to the parts named hintTbk, tbk and tbx, which
 * OnApplyTemplate finds in the template. IsMultiLine and BigFont work together to set line
 * wrapping and the font size of the displayed text.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class CustomLadderPropertyEditor : Control
    {
        #region Dependency properties
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string),
        typeof(CustomLadderPropertyEditor), new UIPropertyMetadata(string.Empty));
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register("HintText", typeof(string),
        typeof(CustomLadderPropertyEditor), new UIPropertyMetadata(string.Empty));
        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        public static readonly DependencyProperty CanEditProperty = DependencyProperty.Register("CanEdit", typeof(bool),
        typeof(CustomLadderPropertyEditor), new UIPropertyMetadata(false, OnCanEditChanged));
        public bool CanEdit
        {
            get { return (bool)GetValue(CanEditProperty); }
            set { SetValue(CanEditProperty, value); }
        }

        /// <summary>
        /// Turning CanEdit off also turns off an active edit, so the text box is never left open on
        /// a property that can no longer be edited.
        /// </summary>
        private static void OnCanEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = d as CustomLadderPropertyEditor;
            if (editor != null && !editor.CanEdit && editor.EditionMode)
                editor.EditionMode = false;
        }

        public static readonly DependencyProperty EditionModeProperty = DependencyProperty.Register("EditionMode", typeof(bool),
        typeof(CustomLadderPropertyEditor), new UIPropertyMetadata(false, OnEditionModeChanged));
        public bool EditionMode
        {
            get { return (bool)GetValue(EditionModeProperty); }
            set { SetValue(EditionModeProperty, value); }
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private static void OnEditionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = d as CustomLadderPropertyEditor;

            // The parts exist only after OnApplyTemplate, so an EditionMode change made before
            // that is not applied to the parts, and OnApplyTemplate does not apply it later.
            if (editor != null && editor._tbx != null)
            {
                if (!editor.EditionMode)
                {
                    editor.ExitEditionMode();
                }
                else
                {
                    // Setting EditionMode to true while CanEdit is false leaves the property true
                    // but keeps the read-only text shown.
                    if (editor.CanEdit)
                        editor.EnterEditionMode();
                }
            }
        }

        public static readonly DependencyProperty IsMultiLineProperty = DependencyProperty.Register("IsMultiLine", typeof(bool),
        typeof(CustomLadderPropertyEditor), new UIPropertyMetadata(false, OnIsMultiLineChanged));
        public bool IsMultiLine
        {
            get { return (bool)GetValue(IsMultiLineProperty); }
            set { SetValue(IsMultiLineProperty, value); }
        }

        private static void OnIsMultiLineChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var ladderControl = dependencyObject as CustomLadderPropertyEditor;
            if (ladderControl != null && ladderControl._tbx != null)
            {
                // In multiline mode the text box wraps over at most two lines, and the displayed
                // text uses 15 points when BigFont is set, otherwise 9; single-line mode always
                // uses 9 points.
                if ((bool)args.NewValue)
                {
                    ladderControl._tbx.MaxLines = 2;
                    ladderControl._tbx.TextWrapping = TextWrapping.Wrap;
                    ladderControl._tbk.FontSize = ladderControl.BigFont ? bigFont : smallFont;
                }
                else
                {
                    ladderControl._tbx.MaxLines = 1;
                    ladderControl._tbx.TextWrapping = TextWrapping.NoWrap;
                    ladderControl._tbk.FontSize = smallFont;
                }
            }
        }

        public static readonly DependencyProperty BigFontProperty = DependencyProperty.Register("BigFont", typeof(bool),
        typeof(CustomLadderPropertyEditor), new UIPropertyMetadata(false, OnBigFontChanged));
        public bool BigFont
        {
            get { return (bool)GetValue(BigFontProperty); }
            set { SetValue(BigFontProperty, value); }
        }

        private static void OnBigFontChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var ladderControl = dependencyObject as CustomLadderPropertyEditor;
            if (ladderControl != null && ladderControl._tbx != null)
            {
                // BigFont only has an effect together with IsMultiLine: for example, BigFont true
                // with IsMultiLine false still gives 9 points.
                if ((bool)args.NewValue && ladderControl.IsMultiLine)
                    ladderControl._tbk.FontSize = bigFont;
                else
                    ladderControl._tbk.FontSize = smallFont;
            }
        }
        #endregion

        #region Template
        /// <summary>
        ///  <see cref="FrameworkElement.OnApplyTemplate"/>
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _hintTbk = Template.FindName("hintTbk", this) as TextBlock;
            _tbk = Template.FindName("tbk", this) as TextBlock;
            _tbx = Template.FindName("tbx", this) as TextBox;

            // Only the multiline and large-font settings are applied here; in single-line mode the
            // text box and font keep the values set by the template.
            if (IsMultiLine && _tbx != null)
            {
                _tbx.MaxLines = 2;
                _tbx.TextWrapping = TextWrapping.Wrap;
                if (BigFont)
                    _tbk.FontSize = bigFont;
            }

            SubscribeToEvent();
        }


        /// <summary>
        /// Add events on our template components
        /// </summary>
        private void SubscribeToEvent()
        {
            // Marking the click as handled stops it from bubbling to parent elements once it has
            // started an edit; a click that cannot start an edit is left unhandled.
            _hintTbk.MouseDown += (s, e) =>
                                      {
                                          if (CanEdit)
                                          {
                                              EditionMode = true;
                                              e.Handled = true;
                                          }
                                      };

            _tbk.MouseDown += (s, e) =>
                                  {
                                      if (CanEdit)
                                      {
                                          EditionMode = true;
                                          e.Handled = true;
                                      }
                                  };

            // Leaving the text box by focus ends the edit in the same way as Return or Escape; all
            // three only set EditionMode back to false.
            _tbx.LostFocus += (s, e) => EditionMode = false;

            _tbx.PreviewKeyDown += (s, e) =>
                                       {
                                           if (e.Key == Key.Return || e.Key == Key.Escape)
                                               EditionMode = false;
                                       };
        }

        /// <summary>
        /// Exit edition mode.<br/>
        /// not including focus change
        /// </summary>
        private void ExitEditionMode()
        {
            // Only the visibility is switched here; focus is left wherever the action that ended
            // the edit put it.
            _tbk.Visibility = Visibility.Visible;
            _tbx.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Enter in edition mode.<br/>
        /// including focus on text box
        /// </summary>
        private void EnterEditionMode()
        {
            _tbk.Visibility = Visibility.Collapsed;
            _tbx.Visibility = Visibility.Visible;
            _tbx.Focus();

            // Moves the caret to the end of the existing text, for example to index 2 for the text
            // "X1", so typing appends; for null or empty text the default caret position is kept.
            if (!string.IsNullOrEmpty(Text))
                _tbx.CaretIndex = Text.Length;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Static constructor
        /// </summary>
        static CustomLadderPropertyEditor()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderPropertyEditor), new FrameworkPropertyMetadata(typeof(CustomLadderPropertyEditor)));
        }

        #endregion

        #region Fields

        /// <summary>
        /// These parts are looked up by name in OnApplyTemplate and are used without further null
        /// checks by the event subscription and the edit-mode methods.
        /// </summary>
        TextBlock _hintTbk, _tbk;
        TextBox _tbx;

        /// <summary>
        /// Font sizes in device-independent units: bigFont is used only when both IsMultiLine and
        /// BigFont are set, and smallFont in every other case handled by the callbacks.
        /// </summary>
        private const int bigFont = 15;
        private const int smallFont = 9;
        #endregion
    }
}
