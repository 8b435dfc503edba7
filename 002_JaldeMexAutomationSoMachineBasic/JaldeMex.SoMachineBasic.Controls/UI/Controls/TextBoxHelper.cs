using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// Attached behaviour of a text box that takes whole numbers only: digits, and a leading minus
    /// sign when negative numbers are allowed.
    /// </summary>
    public static class TextBoxHelper
    {
        public static readonly DependencyProperty IsNumericTextBoxProperty = DependencyProperty.RegisterAttached("IsNumericTextBox", typeof(bool), typeof(TextBoxHelper), new UIPropertyMetadata(false, OnIsNumericTextBoxChanged));

        public static readonly DependencyProperty AllowNegativeNumberProperty = DependencyProperty.RegisterAttached("AllowNegativeNumber", typeof(bool), typeof(TextBoxHelper), new UIPropertyMetadata(false));

        public static bool GetIsNumericTextBox(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsNumericTextBoxProperty);
        }

        public static void SetIsNumericTextBox(DependencyObject obj, bool value)
        {
            obj.SetValue(IsNumericTextBoxProperty, value);
        }

        public static bool GetAllowNegativeNumber(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowNegativeNumberProperty);
        }

        public static void SetAllowNegativeNumber(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowNegativeNumberProperty, value);
        }

        /// <summary>
        /// True when the text is a whole number, or a start of one while it is typed.
        /// </summary>
        public static bool IsNumericText(string text, bool allowNegative)
        {
            if (allowNegative && text.StartsWith("-"))
            {
                text = text.Substring(1);
            }
            return text.All(char.IsDigit);
        }

        private static void OnIsNumericTextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;
            if (textBox == null)
            {
                return;
            }
            textBox.PreviewTextInput -= OnPreviewTextInput;
            DataObject.RemovePastingHandler(textBox, OnPasting);
            if ((bool)e.NewValue)
            {
                textBox.PreviewTextInput += OnPreviewTextInput;
                DataObject.AddPastingHandler(textBox, OnPasting);
            }
        }

        private static string TextAfterInput(TextBox textBox, string input)
        {
            return textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, input);
        }

        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var textBox = (TextBox)sender;
            e.Handled = !IsNumericText(TextAfterInput(textBox, e.Text), GetAllowNegativeNumber(textBox));
        }

        private static void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            var textBox = (TextBox)sender;
            var text = e.DataObject.GetData(DataFormats.Text) as string;
            if (text == null || !IsNumericText(TextAfterInput(textBox, text), GetAllowNegativeNumber(textBox)))
            {
                e.CancelCommand();
            }
        }
    }
}
