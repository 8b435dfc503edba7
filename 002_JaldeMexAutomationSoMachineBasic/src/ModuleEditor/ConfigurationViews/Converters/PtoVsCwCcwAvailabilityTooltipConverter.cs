/*
 * Turns a PTO index, a PTO-versus-CW/CCW mode and, for the PTO mode, an availability value into
 * tooltip text explaining why that output mode cannot be configured. It finds the matching
 * transmitter PTO mapping in the current project's CPU configuration through the service locator.
 * It then formats a localized message with the PTO index or the index it shares outputs with.
 * Every unmatched case yields an empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.Converters
{
	public class PtoVsCwCcwAvailabilityTooltipConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// The bindings are expected in this order: values[0] is the PTO index and values[1] is
			// the mode. A third value is required only for the PTO mode.
			if (values == null || values.Count() < 2 || !(values[0] is int) || !(values[1] is PtoVsCwCcwEnum))
			{
				return string.Empty;
			}

			var ptoIndexModified = (int)values[0];
			var ptoVsCwCcwEnum = (PtoVsCwCcwEnum)values[1];

			var deviceObject = (DeviceObject)ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.HardwareConfiguration.Plc.Cpu;
			var allPtoOutputMappings = deviceObject.TechnicalConfiguration.PtoIoMappingCollection.PtoMappings.OfType<PtoMapping>();
			// Only mappings of type PtoForTransmitter are considered; if none has this index, no
			// message is produced.
			var ptoConfigurationMapping = allPtoOutputMappings.FirstOrDefault(m => m.Type == PtoTypeEnum.PtoForTransmitter && m.Index == ptoIndexModified);

			if (ptoConfigurationMapping != null)
			{
				var sharedIndex = ptoConfigurationMapping.SharedIndex;

				if (ptoVsCwCcwEnum == PtoVsCwCcwEnum.Pto)
				{
					if (values.Count() != 3 || !(values[2] is PtoAvailability))
					{
						return string.Empty;
					}

					var ptoAvailability = (PtoAvailability)values[2];
					// An availability not listed here falls out of the switch, fails the CW/CCW
					// test below because the mode is PTO, and ends at the empty string.
					switch (ptoAvailability)
					{
						case PtoAvailability.NotconfigurableBecauseOfCwCcw:
							return string.Format(LocalizationResources.PtoNotConfigurableBecauseOfCwCcw, ptoIndexModified, sharedIndex);
						case PtoAvailability.NotConfigurableBecauseHsc1IsFrequencyMeter:
							return string.Format(LocalizationResources.PtoNotConfigurableBecauseHsc1IsFrequencyMeter, ptoIndexModified);
						case PtoAvailability.NotConfigurableBecauseHsc3IsConfigured:
							return string.Format(LocalizationResources.PtoNotConfigurableBecauseHsc3IsConfigured, ptoIndexModified);
					}
				}

				if (ptoVsCwCcwEnum == PtoVsCwCcwEnum.CwCcw)
				{
					// A mapping with neither CW/CCW output mapping cannot run in that mode at all.
					// Otherwise the tooltip names the PTO at sharedIndex as the one blocking it.
					if (ptoConfigurationMapping.CwCcwFirstOutputMapping == null && ptoConfigurationMapping.CwCcwSecondOutputMapping == null)
					{
						return string.Format(LocalizationResources.CwCcwNotSupported, ptoIndexModified);
					}

					return string.Format(LocalizationResources.CwCcwNotConfigurableBecauseOfPto, sharedIndex);
				}
			}

			return string.Empty;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
