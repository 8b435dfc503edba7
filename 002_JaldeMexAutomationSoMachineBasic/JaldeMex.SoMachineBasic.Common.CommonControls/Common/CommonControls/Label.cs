/*
 * Serves two XAML uses from one class. As a markup extension, ProvideValue looks Name up in the
 * application resources once, when the XAML is loaded, and falls back to Default. As attached
 * properties, TextToCut, LinesNumber and AutoScroll all route to OnCutChanged, which hooks a
 * TextBlock's Loaded and mouse events and calls Cut. Cut limits the height to a number of lines
 * and shows the text with an ellipsis. The mouse handlers start or stop the AutoScroll behavior
 * when IsCut finds that text is hidden.
 */
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// As a markup extension, the text of the application resource Name, or Default when there is
    /// none. As attached properties on a TextBlock, shows TextToCut on at most LinesNumber lines,
    /// ending in an ellipsis, and lets AutoScroll scroll the cut text while the mouse is over it.
    /// </summary>
    public class Label : MarkupExtension
    {
        public static readonly DependencyProperty TextToCutProperty = DependencyProperty.RegisterAttached(
            "TextToCut", typeof(string), typeof(Label), new PropertyMetadata(null, OnCutChanged));

        public static readonly DependencyProperty LinesNumberProperty = DependencyProperty.RegisterAttached(
            "LinesNumber", typeof(int), typeof(Label), new PropertyMetadata(0, OnCutChanged));

        public static readonly DependencyProperty AutoScrollProperty = DependencyProperty.RegisterAttached(
            "AutoScroll", typeof(AutoScrollBehavior), typeof(Label), new PropertyMetadata(null, OnCutChanged));

        public string Name { get; set; }

        public string Default { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The lookup is skipped without a running Application, as in a designer, or without a
            // Name. A resource that is not a string also falls back to Default, which may itself
            // be null.
            var text = Application.Current == null || string.IsNullOrEmpty(Name)
                ? null
                : Application.Current.TryFindResource(Name) as string;
            return text ?? Default;
        }

        public static string GetTextToCut(DependencyObject obj)
        {
            return (string)obj.GetValue(TextToCutProperty);
        }

        public static void SetTextToCut(DependencyObject obj, string value)
        {
            obj.SetValue(TextToCutProperty, value);
        }

        public static int GetLinesNumber(DependencyObject obj)
        {
            return (int)obj.GetValue(LinesNumberProperty);
        }

        public static void SetLinesNumber(DependencyObject obj, int value)
        {
            obj.SetValue(LinesNumberProperty, value);
        }

        public static AutoScrollBehavior GetAutoScroll(DependencyObject obj)
        {
            return (AutoScrollBehavior)obj.GetValue(AutoScrollProperty);
        }

        public static void SetAutoScroll(DependencyObject obj, AutoScrollBehavior value)
        {
            obj.SetValue(AutoScrollProperty, value);
        }

        private static void OnCutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBlock = d as TextBlock;
            // Only TextBlocks are handled; on any other element these properties are stored but
            // have no effect.
            if (textBlock != null)
            {
                // Removing before adding keeps one subscription per event, even though this runs
                // each time any of the three properties changes.
                textBlock.Loaded -= OnLoaded;
                textBlock.Loaded += OnLoaded;
                textBlock.MouseEnter -= OnMouseEnter;
                textBlock.MouseEnter += OnMouseEnter;
                textBlock.MouseLeave -= OnMouseLeave;
                textBlock.MouseLeave += OnMouseLeave;
                Cut(textBlock);
            }
        }

        /// <summary>
        /// Cuts again once loaded, when the font set after these properties is known.
        /// </summary>
        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            Cut((TextBlock)sender);
        }

        private static void Cut(TextBlock textBlock)
        {
            var lines = GetLinesNumber(textBlock);
            // Wrapping combined with character trimming makes the last line that fits end in an
            // ellipsis once MaxHeight is reached.
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            // FontFamily.LineSpacing is a multiple of the font size, so 2 lines of a 12-unit font
            // with LineSpacing 1.2 give a MaxHeight of 28.8. A count of 0 or less removes the
            // limit.
            textBlock.MaxHeight = lines > 0
                ? lines * textBlock.FontFamily.LineSpacing * textBlock.FontSize
                : double.PositiveInfinity;
            // Replaces Text with TextToCut, so any value given to Text directly is overwritten on
            // each cut.
            textBlock.Text = GetTextToCut(textBlock);
        }

        private static void OnMouseEnter(object sender, MouseEventArgs e)
        {
            var textBlock = (TextBlock)sender;
            var autoScroll = GetAutoScroll(textBlock);
            // Scrolling starts only when some text is actually hidden.
            if (autoScroll != null && IsCut(textBlock))
            {
                autoScroll.Start(textBlock, GetTextToCut(textBlock));
            }
        }

        private static void OnMouseLeave(object sender, MouseEventArgs e)
        {
            var textBlock = (TextBlock)sender;
            var autoScroll = GetAutoScroll(textBlock);
            // Stop is called whenever a behavior is set, even if Start never ran on entering.
            if (autoScroll != null)
            {
                autoScroll.Stop(textBlock, GetTextToCut(textBlock));
            }
        }

        /// <summary>
        /// True when the whole text, wrapped at the TextBlock's width, is taller than its lines.
        /// </summary>
        private static bool IsCut(TextBlock textBlock)
        {
            var text = GetTextToCut(textBlock);
            // With no text, or with no line limit (an infinite MaxHeight), nothing can be hidden.
            if (string.IsNullOrEmpty(text) || double.IsInfinity(textBlock.MaxHeight))
            {
                return false;
            }

            // Measures the full text in the TextBlock's own font at its inner width. Math.Max(1,
            // ...) keeps the width positive before layout, when ActualWidth is still 0. The brush
            // has no effect on the measured height.
            var formattedText = new FormattedText(
                text,
                CultureInfo.CurrentUICulture,
                textBlock.FlowDirection,
                new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
                textBlock.FontSize,
                Brushes.Black,
                VisualTreeHelper.GetDpi(textBlock).PixelsPerDip)
            {
                MaxTextWidth = Math.Max(1, textBlock.ActualWidth - textBlock.Padding.Left - textBlock.Padding.Right)
            };
            // For example, three wrapped lines of 14.4 give 43.2, which is more than the 28.8
            // allowed for two lines, so the text counts as cut.
            return formattedText.Height > textBlock.MaxHeight;
        }
    }
}
