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
    }
}
