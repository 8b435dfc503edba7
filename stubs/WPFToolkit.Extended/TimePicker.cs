// Stands in for Xceed.Wpf.Toolkit.TimePicker: a text box that edits a time of day as its Value.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// This stub is a bare text box whose text always follows FormatString. Xceed's TimePicker is a
    /// templated control with a drop-down list of times, and it formats by its Format property,
    /// reading FormatString only when Format is Custom.
    /// </summary>
    public class TimePicker : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(DateTime?), typeof(TimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly DependencyProperty FormatStringProperty =
            DependencyProperty.Register("FormatString", typeof(string), typeof(TimePicker), new PropertyMetadata("HH:mm:ss"));

        private bool _updating;

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string FormatString
        {
            get { return (string)GetValue(FormatStringProperty); }
            set { SetValue(FormatStringProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            DateTime time;
            if (!_updating && DateTime.TryParseExact(Text, FormatString, CultureInfo.CurrentCulture, DateTimeStyles.None, out time))
            {
                DateTime day = Value.HasValue ? Value.Value.Date : DateTime.Today;
                _updating = true;
                Value = day + time.TimeOfDay;
                _updating = false;
            }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimePicker picker = (TimePicker)d;
            if (!picker._updating)
            {
                picker._updating = true;
                DateTime? value = (DateTime?)e.NewValue;
                picker.Text = value.HasValue ? value.Value.ToString(picker.FormatString, CultureInfo.CurrentCulture) : string.Empty;
                picker._updating = false;
            }
        }
    }
}
