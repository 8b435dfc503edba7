/*
 * Templated control that binds the Visibility of its template's "colorRectangle" through one
 * shared MonitoringValueToColorConverter to three DataContext paths: the property named by
 * ValueBindingName, Descriptor and ElementType. The binding is built when the template is applied
 * and rebuilt whenever ValueBindingName changes after that.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters;
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
	/// <summary>
	/// Define how to match the Bit ColorAnimation monitoring value to the ForcedMonitoringValue and BitColorAnimation parameters
	/// </summary>
	public class CustomDiscreteValueColorAnimationControl : Control
    {
        #region Public Properties

        /// <summary>
        /// Dependency Property for the object Value Biniding path.
        /// </summary>
        public static readonly DependencyProperty ValueBindingNameProperty =
         DependencyProperty.Register("ValueBindingName", typeof(string), typeof(CustomDiscreteValueColorAnimationControl),
         new UIPropertyMetadata(string.Empty, OnValueBindingNameChanged));
        /// <summary>
        /// Object value binding path (ForcedValue or InitialValue)
        /// </summary>
        public string ValueBindingName
        {
            get { return (string)GetValue(ValueBindingNameProperty); }
            set { SetValue(ValueBindingNameProperty, value); }
        }

        static void OnValueBindingNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Called only by Xaml binding, not at monitoring point creation
            var objectMonitoring = d as CustomDiscreteValueColorAnimationControl;
            // Before the template is applied the rectangle is null; OnApplyTemplate builds the
            // binding at that point, so an early change needs no action here.
            if (objectMonitoring != null && objectMonitoring._colorRectangle != null)
            {
                objectMonitoring.CreateBinding();
            }
        }
        #endregion Public Properties

        #region Private Members

        private static readonly MonitoringValueToColorConverter BooleanMultiConverter = new MonitoringValueToColorConverter();
        private Rectangle _colorRectangle;

        #endregion Private Members

        static CustomDiscreteValueColorAnimationControl()
        {
            // Makes the theme style keyed on this type supply the template, which must hold the
            // rectangle.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomDiscreteValueColorAnimationControl), new FrameworkPropertyMetadata(typeof(CustomDiscreteValueColorAnimationControl)));
        }

        /// <summary>
        /// Manage 'colorRectangle' member.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // CreateBinding sets a binding on this element, so the template has to contain a
            // Rectangle with exactly this name.
            _colorRectangle = Template.FindName("colorRectangle", this) as Rectangle;
            CreateBinding();
        }

        private void CreateBinding()
        {
            var multibinding = new MultiBinding();
            multibinding.Converter = BooleanMultiConverter;
            var valueBindingName = new Binding(ValueBindingName);
            // Only a named value property is bound two-way; with an empty name the value binding
            // and the multibinding keep their default modes.
            if(!string.IsNullOrEmpty(ValueBindingName))
            {
                valueBindingName.Mode = BindingMode.TwoWay;
                // A two-way multibinding sends edits back through the converter's ConvertBack to
                // the value property.
                multibinding.Mode = BindingMode.TwoWay;
            }
            multibinding.Bindings.Add(valueBindingName);
            multibinding.Bindings.Add(new Binding("Descriptor"));
            multibinding.Bindings.Add(new Binding("ElementType"));
            // The converter's result decides whether the rectangle is shown, not its colour.
            _colorRectangle.SetBinding(VisibilityProperty, multibinding);
        }
    }
}
