namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;

    /// <summary>Returns the appropriate image for input ladder connections shape.</summary>
    public class ConnectionToImageConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>Converts ladder connections value flag to image</summary>
        /// <param name="value">Ladder connections flag</param>
        /// <param name="targetType">Type of the binding target property.</param>
        /// <param name="parameter">Converter parameter</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Image of ladder connections</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a Connections gives null, so no image is shown.
            if (value is Connections)
            {
                // Only combinations of two or more directions have an icon; single directions and
                // any other values fall to the default and give null.
                switch ((Connections)value)
                {
                    case Connections.UpDown:
                        // Pack URIs point into the display-modules assembly, so a renamed assembly
                        // or icon file leaves the image empty without any error.
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpDown.png";
                    case Connections.UpLeft:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpLeft.png";
                    case Connections.DownLeft:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionDownLeft.png";
                    case Connections.UpDownLeft:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpDownLeft.png";
                    case Connections.UpRight:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpRight.png";
                    case Connections.DownRight:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionDownRight.png";
                    case Connections.UpDownRight:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpDownRight.png";
                    case Connections.LeftRight:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionLeftRight.png";
                    case Connections.UpLeftRight:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpLeftRight.png";
                    case Connections.DownLeftRight:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionDownLeftRight.png";
                    case Connections.UpDownLeftRight:
                        return "/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/Icons/LadderConnectionUpDownLeftRight.png";
                    default:
                        break;
                }
            }

            return null;
        }

        /// <summary>Converts a value. </summary>
        /// <param name="value">The value produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
