using System;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.HardwareIcons;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Convert the toggle state of a message displayed to the user in Icon
    /// </summary>
    public class MessageLevelToImageConverter : IValueConverter
    {

       #region Fields

        private readonly ImageSource _nokImageSource;
        private readonly ImageSource _warningImageSource;

        #endregion

        #region Public constructors/destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageLevelToImageConverter"/> class.
        /// </summary>
        public MessageLevelToImageConverter()
        {
            {
                // The bitmap is converted into a WPF image once per converter instance, not on
                // every Convert call.
                var bitmapNok = GlobalResources.SoMa_nok;
                using (var memory = new MemoryStream())
                {
                    // PNG round-trip through a memory stream turns the System.Drawing bitmap into
                    // a WPF BitmapImage.
                    bitmapNok.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                    // The stream must be rewound, or the decoder reads from its end.
                    memory.Position = 0;
                    var bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    // OnLoad decodes the image during EndInit, so the stream can be disposed when
                    // the using block ends.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.StreamSource = memory;
                    bitmapImage.EndInit();
                    // Freezing makes the image read-only and usable from threads other than the
                    // one that created it.
                    bitmapImage.Freeze();
                    _nokImageSource = bitmapImage;
                }
            }

            {
                // Same conversion as above, for the warning icon.
                var bitmapWarning = GlobalResources.SoMa_warning;
                using (var memory = new MemoryStream())
                {
                    bitmapWarning.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                    memory.Position = 0;
                    var bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.StreamSource = memory;
                    bitmapImage.EndInit();
                    bitmapImage.Freeze();
                    _warningImageSource = bitmapImage;
                }
            }           
        }

        #endregion

        #region IValueConverter Members

        /// <summary>
        /// Converts a value
        /// </summary>
        /// <param name="value">The message level to convert</param>
        /// <param name="targetType">Target type(not used)</param>
        /// <param name="parameter">parameter (not used)</param>
        /// <param name="culture">Culture (not used)</param>
        /// <returns>returns the corresponding image source</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is MessageLevel)
            {
                MessageLevel messageLevel;
                // The value is already a MessageLevel, so this parse reproduces it.
                Enum.TryParse(value.ToString(), out messageLevel);
                // Error levels map to the nok icon and warning levels to the warning icon, as for a
                // DeviceMessageLevel below; any other level or value returns null, which shows no icon.
                switch (messageLevel)
                {
                    case MessageLevel.Error:
                    case MessageLevel.ERRORS:
                    case MessageLevel.ERRORS_DIOCT:
                        return _nokImageSource;
                    case MessageLevel.Warning:
                    case MessageLevel.WARNINGS:
                    case MessageLevel.WARNINGS_DIOCT:
                        return _warningImageSource;
                }
            }
            if (value is DeviceMessageLevel)
            {
                switch ((DeviceMessageLevel)value)
                {
                    case DeviceMessageLevel.Error:
                        return _nokImageSource;
                    case DeviceMessageLevel.Warn:
                    case DeviceMessageLevel.Warning:
                        return _warningImageSource;
                }
            }
            return null;
        }

        /// <summary>
        /// convert back
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only.
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
