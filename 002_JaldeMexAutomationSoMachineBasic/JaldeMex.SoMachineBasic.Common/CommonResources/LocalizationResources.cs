using System.Globalization;
using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources
{

    /// <summary>
    /// The texts shared by the modules, read from LocalizationResources.resx beside this file.
    /// </summary>
    public class LocalizationResources
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                return _resourceManager ?? (_resourceManager = new ResourceManager(
                    "JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources", typeof(LocalizationResources).Assembly));
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string Display_R2_Button
        {
            get { return ResourceManager.GetString("Display_R2_Button", Culture); }
        }

        public static string Display_R3_Button
        {
            get { return ResourceManager.GetString("Display_R3_Button", Culture); }
        }

        public static string Display_R4_Button
        {
            get { return ResourceManager.GetString("Display_R4_Button", Culture); }
        }

        public static string GrafcetStepAlreadyDefined
        {
            get { return ResourceManager.GetString("GrafcetStepAlreadyDefined", Culture); }
        }

        public static string GrafcetStepOutOfRange
        {
            get { return ResourceManager.GetString("GrafcetStepOutOfRange", Culture); }
        }

        public static string GrafcetStepInvalid
        {
            get { return ResourceManager.GetString("GrafcetStepInvalid", Culture); }
        }

        public static string GrafcetEndTransitionOneTooltip
        {
            get { return ResourceManager.GetString("GrafcetEndTransitionOneTooltip", Culture); }
        }

        public static string GrafcetEndTransitionMultTooltip
        {
            get { return ResourceManager.GetString("GrafcetEndTransitionMultTooltip", Culture); }
        }

        public static string NormalRung
        {
            get { return ResourceManager.GetString("NormalRung", Culture); }
        }
        public static string PouIndexTemplate
        {
            get { return ResourceManager.GetString("PouIndexTemplate", Culture); }
        }

        public static string PouIndexWithoutNameTemplate
        {
            get { return ResourceManager.GetString("PouIndexWithoutNameTemplate", Culture); }
        }

        public static string SrNumberTemplate
        {
            get { return ResourceManager.GetString("SrNumberTemplate", Culture); }
        }

        public static string GrafcetStepIndexTemplate
        {
            get { return ResourceManager.GetString("GrafcetStepIndexTemplate", Culture); }
        }
    }
}
