namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    /// <summary>
    /// Scrolls a cut text: each tick turns the text one character to the left, so its hidden end
    /// comes into view. One instance serves many TextBlocks, so the timer is kept on the TextBlock.
    /// </summary>
    public class AutoScrollBehavior
    {
        private static readonly DependencyProperty TimerProperty =
            DependencyProperty.RegisterAttached("Timer", typeof(DispatcherTimer), typeof(AutoScrollBehavior));

        public AutoScrollBehavior()
        {
            IncludeEndLineFeedAndCarriageReturn = true;
        }

        /// <summary>
        /// True puts a line break between the end of the text and its next turn, false three spaces.
        /// </summary>
        public bool IncludeEndLineFeedAndCarriageReturn { get; set; }

        public void Start(TextBlock textBlock, string text)
        {
            Stop(textBlock, text);
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var loop = text + (IncludeEndLineFeedAndCarriageReturn ? Environment.NewLine : "   ");
            var offset = 0;
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(150) };
            timer.Tick += (sender, e) =>
            {
                offset = (offset + 1) % loop.Length;
                textBlock.Text = loop.Substring(offset) + loop.Substring(0, offset);
            };
            textBlock.SetValue(TimerProperty, timer);
            timer.Start();
        }

        /// <summary>
        /// Stops the scrolling of the TextBlock and shows the text from its start again.
        /// </summary>
        public void Stop(TextBlock textBlock, string text)
        {
            var timer = textBlock.GetValue(TimerProperty) as DispatcherTimer;
            if (timer != null)
            {
                timer.Stop();
                textBlock.ClearValue(TimerProperty);
            }

            textBlock.Text = text;
        }
    }
}
