namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Entities.Program.Pou.IlLadder.LadderProgram;
    using Business.ProgramValidation;
    using Microsoft.Practices.ServiceLocation;
    using Entities.Program;

    /// <summary>
    /// Program Tool To Boolean Converter
    /// </summary>
    public class ProgramToolToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Converter
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="targetType">
        /// The target type.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The convert.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a ladder element paired with a program element type parameter can be compared;
            // a tool button bound to anything else gets no value.
            if (parameter is ProgramElementTypes && value is ILadderProgramElement)
            {
                return (ProgramElementTypes)parameter == ((ILadderProgramElement)value).ElementType;
            }

            // UnsetValue lets the binding fall back to its default instead of reporting false.
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// This method is the invert of 'Convert'
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="targetType">
        /// The target type.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The converted value.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is ProgramElementTypes)
            {
                // Checking a tool creates a new element of that type through the validator
                // manager, named by the upper-cased enum name of the type.
                return ServiceLocator.Current.GetInstance<IInstructionValidatorManager>().LadderProgramElementFactory((ProgramElementTypes)parameter, ((ProgramElementTypes)parameter).ToString().ToUpperInvariant());
            }

            // Without an element type parameter the source is left unchanged.
            return DependencyProperty.UnsetValue;
        }
    }
}
