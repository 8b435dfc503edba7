/*
 * Builds a warning text naming the pulse train outputs on the current project's CPU that go beyond
 * what the catalog allows for a given management level. The bound value is first turned back into
 * a ManagementLevel enum, and that level picks the catalog version whose limits are read. Every
 * pulse output whose GlobalIndex is at or above the pulse channel limit is listed, and so is every
 * frequency output at or above the frequency generator limit. The names are joined into one string
 * and put into a localized message. If there is nothing to report, or the input cannot be used,
 * the result is an empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    public class PtoConfiguredConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            EnumToValueConverter enumToValueConverter = new EnumToValueConverter();
            // If the value does not map back to a ManagementLevel, every check is skipped and an
            // empty string is returned.
            var mntLvl = enumToValueConverter.ConvertBack(value, typeof(ManagementLevel), typeof(ManagementLevel), culture);
            if (mntLvl is ManagementLevel)
            {
                var catalogService = ServiceLocator.Current.GetInstance<ICatalogueService>();
                var cataLogCustomService = ServiceLocator.Current.GetInstance<ICatalogCustomService>();
                var mntLvlService = ServiceLocator.Current.GetInstance<IManagementLevelService>();

                // The CPU's Reference is the key for both the catalog item and the custom catalog
                // limits read below.
                string deviceReference = ((DeviceObject)SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu).Reference;
                Device plcDescription = catalogService.GetCatalogueItem(deviceReference);
                // With no catalog entry or no catalog version, no limits are checked and the
                // result is empty.
                if (plcDescription != null && plcDescription.CatalogVersion != null)
                {
                    var result = string.Empty;
                    // The limits are read for the catalog version that belongs to the chosen
                    // management level, not the device's own version.
                    Version version = mntLvlService.GetCatalogVersionFromMntLevel((ManagementLevel)mntLvl);

                    int pceMaxAllowed;
                    try
                    {
                        pceMaxAllowed = int.Parse(cataLogCustomService.LoadValue(version, deviceReference, DetailFields.PulseChannelsEmbedded), System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // A limit that is missing or cannot be parsed counts as 0, so every pulse
                        // output is then reported.
                        pceMaxAllowed = 0;
                    }

                    var pceType = ((DeviceObject)SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu).PulseTrainOutputs.Where(p => p.Type == PtoTypeEnum.Pulse).Select(p => p.GlobalIndex).ToList();
                    // Indices at or above the limit are out of range; with a limit of 2, indices 0
                    // and 1 pass and 2 and 3 are listed.
                    var pcesOut = pceType.Where(i => i >= pceMaxAllowed).ToList();
                    if (pcesOut.Any())
                        result = pcesOut.Aggregate(result, (current, index) => current + String.Format(" {0}", String.Format("%PTO{0}", index)));

                    int fgMaxAllowed;
                    try
                    {
                        fgMaxAllowed = int.Parse(cataLogCustomService.LoadValue(version, deviceReference, DetailFields.FrequencyGeneratorEmbedded), System.Globalization.NumberStyles.Integer, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // As with pulse channels, a limit that cannot be read makes every
                        // frequency output count as out of range.
                        fgMaxAllowed = 0;
                    }

                    var fgType = ((DeviceObject)SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu).PulseTrainOutputs.Where(p => p.Type == PtoTypeEnum.Frequency).Select(p => p.GlobalIndex).ToList();
                    var fgsOut = fgType.Where(i => i >= fgMaxAllowed).ToList();
                    if (fgsOut.Any())
                        result = fgsOut.Aggregate(result, (current, index) => current + String.Format(" {0}", String.Format("%FREQGEN{0}", index)));

                    if (!string.IsNullOrEmpty(result))
                    {
                        return string.Format(LocalizationResources.PulseTrainOutputMustBeUnconfigured, result);
                    }
                }
            }
            
            return String.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way, so two-way bindings cannot write back through it.
            throw new NotImplementedException();
        }

        #endregion
    }
}
