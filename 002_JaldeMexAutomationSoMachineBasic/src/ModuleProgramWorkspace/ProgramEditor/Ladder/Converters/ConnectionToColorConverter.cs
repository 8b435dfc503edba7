namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;

    /// <summary>Returns the appropriate color for input ladder connections shape. </summary>
    public class ConnectionToColorConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>Converts ladder connections value flag to color</summary>
        /// <param name="value">Ladder connections flag</param>
        /// <param name="targetType">Type of the binding target property.</param>
        /// <param name="parameter">Connection flag</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Colot</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int selectedConnection;

            // The parameter is one connection flag given as text, for example "4"; the shape is
            // highlighted when the value has that bit set.
            if (parameter != null && value != null && int.TryParse(parameter.ToString(), out selectedConnection))
            {
                if (((int)value & selectedConnection) != 0)
                {
                    // Cannot connect to vertical line with drawing tool
                    if (ProgramEditorContext.SelectedTool.ElementType == ProgramElementTypes.ArtificialCellDrawing ||
                        ProgramEditorContext.SelectedTool.ElementType == ProgramElementTypes.ArtificialRisingPoint ||
                        ProgramEditorContext.SelectedTool.ElementType == ProgramElementTypes.ArtificialFallingPoint)
                    {
                        return new SolidColorBrush(Color.FromArgb(255, 255, 64, 64));
                    }

                    return new SolidColorBrush(Color.FromArgb(255, 0, 155, 62));
                }
            }
            
            // Black covers a missing value or parameter, a parameter that is not an integer, and a
            // flag that is not set.
            return new SolidColorBrush(Colors.Black);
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
