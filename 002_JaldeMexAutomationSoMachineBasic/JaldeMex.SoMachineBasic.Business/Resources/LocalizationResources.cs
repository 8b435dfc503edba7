/*
 * Gives typed access to the business layer's localized texts. Each static property looks up its
 * own key in one shared ResourceManager, using the culture in Culture. The manager is built on
 * first use from the embedded resources named after this class's full name, in this class's
 * assembly, and is kept for every later read. Nothing is cached per text, so each read asks the
 * manager again and follows a change of Culture at once.
 */
using System.Globalization;
using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.Business.Resources
{
    /// <summary>
    /// The texts of the business layer, read from LocalizationResources.resx beside this file.
    /// </summary>
    public class LocalizationResources
    {
        /// <summary>
        /// Stays null until ResourceManager is first read. The base name given there must match the
        /// embedded resources' name, or lookups throw MissingManifestResourceException.
        /// </summary>
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                // The ?? builds the manager only while the field is still null, so every read
                // after the first returns the same instance.
                return _resourceManager ?? (_resourceManager = new ResourceManager(
                    "JaldeMex.Automation.SoMachineBasic.Business.Resources.LocalizationResources", typeof(LocalizationResources).Assembly));
            }
        }

        /// <summary>
        /// Null by default, in which case GetString uses the current UI culture of the calling
        /// thread. Setting it forces one language for all these texts.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string InputAlreadyUsedBy
        {
            // Like every property below, this returns null when the key is missing from the
            // culture and from all its fallbacks, so callers that format or display the text must
            // allow for null.
            get { return ResourceManager.GetString("InputAlreadyUsedBy", Culture); }
        }

        public static string OutputAlreadyUsedBy
        {
            get { return ResourceManager.GetString("OutputAlreadyUsedBy", Culture); }
        }

        public static string CommissioningTitleConnection
        {
            get { return ResourceManager.GetString("CommissioningTitleConnection", Culture); }
        }

        public static string DisconnectionPopupMessage
        {
            get { return ResourceManager.GetString("DisconnectionPopupMessage", Culture); }
        }

        public static string lblWrongPassword
        {
            get { return ResourceManager.GetString("lblWrongPassword", Culture); }
        }

        public static string buttonMemoryManagementContent
        {
            get { return ResourceManager.GetString("buttonMemoryManagementContent", Culture); }
        }

        public static string FirmwareLabel
        {
            get { return ResourceManager.GetString("FirmwareLabel", Culture); }
        }

        public static string lblDigitalInputs
        {
            get { return ResourceManager.GetString("lblDigitalInputs", Culture); }
        }

        public static string lblDigitalOutputs
        {
            get { return ResourceManager.GetString("lblDigitalOutputs", Culture); }
        }

        public static string lblAnalogInputs
        {
            get { return ResourceManager.GetString("lblAnalogInputs", Culture); }
        }

        public static string lblAnalogOutputs
        {
            get { return ResourceManager.GetString("lblAnalogOutputs", Culture); }
        }

        public static string lblHighSpeedCounters
        {
            get { return ResourceManager.GetString("lblHighSpeedCounters", Culture); }
        }

        public static string lblPulseGenerators
        {
            get { return ResourceManager.GetString("lblPulseGenerators", Culture); }
        }

        public static string lblConsumptionHeader
        {
            get { return ResourceManager.GetString("lblConsumptionHeader", Culture); }
        }

        public static string lblProvidePasswordDownload
        {
            get { return ResourceManager.GetString("lblProvidePasswordDownload", Culture); }
        }

        public static string lblProjectName
        {
            get { return ResourceManager.GetString("lblProjectName", Culture); }
        }

        public static string lblFunctionalLevel
        {
            get { return ResourceManager.GetString("lblFunctionalLevel", Culture); }
        }

        public static string labelCompanyName
        {
            get { return ResourceManager.GetString("labelCompanyName", Culture); }
        }

        public static string labelDescription
        {
            get { return ResourceManager.GetString("labelDescription", Culture); }
        }
    }
}
