using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties
{

    /// <summary>
    /// Attaches the section of the contextual help that an element stands for.
    /// </summary>
    public static class HelpProperty
    {
        public static readonly DependencyProperty SectionIdProperty = DependencyProperty.RegisterAttached(
            "SectionId", typeof(string), typeof(HelpProperty), new PropertyMetadata(null));

        public static void SetSectionId(DependencyObject element, string value)
        {
            element.SetValue(SectionIdProperty, value);
        }

        public static string GetSectionForControl(DependencyObject element)
        {
            return (string)element.GetValue(SectionIdProperty);
        }

        /// <summary>
        /// The help section of a control given as an object; empty for anything else.
        /// </summary>
        public static string GetSectionForControl(object control)
        {
            var element = control as DependencyObject;
            return element == null ? string.Empty : GetSectionForControl(element);
        }
    }
}
