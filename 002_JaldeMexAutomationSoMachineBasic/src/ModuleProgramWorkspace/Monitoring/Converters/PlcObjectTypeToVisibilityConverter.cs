/*
 * Decides whether a monitoring display representation is shown for a kind of PLC object; the bound
 * value is the object type and the converter parameter is the representation to test. Variables
 * show only Boolean and Dword, and function blocks show Bin, Hex, Decimal, String and Enumeration.
 * Remote memory data and any other kind show nothing, and conversion works one way only.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    #region Using Directives

    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;

    #endregion

    public class PlcObjectTypeToVisibilityConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var conversionValue = value as PlcObjectType?;
            var conversionParameter = parameter as ValueRepresentationTypeEnum?;
            // Both the value and the parameter must be boxed values of these exact enum types.
            // Anything else, including null or a string parameter, yields Collapsed.
            if (conversionValue != null && conversionParameter != null)
            {
                switch (conversionValue)
                {
                    case PlcObjectType.Variable:
                        if (conversionParameter == ValueRepresentationTypeEnum.Boolean ||
                            conversionParameter == ValueRepresentationTypeEnum.Dword)
                        {
                            return Visibility.Visible;
                        }

                        break;

                    case PlcObjectType.FunctionBlock:
                        if (conversionParameter == ValueRepresentationTypeEnum.Bin ||
                            conversionParameter == ValueRepresentationTypeEnum.Hex ||
                            conversionParameter == ValueRepresentationTypeEnum.Decimal ||
                            conversionParameter == ValueRepresentationTypeEnum.String ||
                            conversionParameter == ValueRepresentationTypeEnum.Enumeration)
                        {
                            return Visibility.Visible;
                        }
                        break;

                    // Remote memory data is collapsed for every representation, the same result
                    // the fall-through gives.
                    case PlcObjectType.RemoteMemoryData:
                        return Visibility.Collapsed;
                }
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws on write-back, so bindings that use this converter must stay one way.
            throw new NotImplementedException();
        }

        #endregion
    }
}
