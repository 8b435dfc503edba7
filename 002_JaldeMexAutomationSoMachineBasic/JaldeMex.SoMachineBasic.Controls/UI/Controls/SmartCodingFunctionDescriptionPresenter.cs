namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using Business.ProgramValidation.IntelliSense.Models;

    /// <summary>
    /// Shows how a smart coding function is written, such as "ABS( )" or "INC operand".
    /// </summary>
    public class SmartCodingFunctionDescriptionPresenter : ContentControl
    {
        public static readonly DependencyProperty FunctionDescriptorProperty = DependencyProperty.Register(
            "FunctionDescriptor", typeof(FunctionIntelliSenseDescriptor), typeof(SmartCodingFunctionDescriptionPresenter),
            new UIPropertyMetadata(null, (d, e) => ((SmartCodingFunctionDescriptionPresenter)d).Content = Describe(e.NewValue as FunctionIntelliSenseDescriptor)));

        public FunctionIntelliSenseDescriptor FunctionDescriptor
        {
            get { return (FunctionIntelliSenseDescriptor)GetValue(FunctionDescriptorProperty); }
            set { SetValue(FunctionDescriptorProperty, value); }
        }

        public static string Describe(FunctionIntelliSenseDescriptor descriptor)
        {
            if (descriptor == null) return null;
            return descriptor.UseParenthesis ? descriptor.FunctionIdentifier + "( )" : descriptor.FunctionIdentifier + " operand";
        }
    }
}
