/*
 * Builds the display label for a property of a program tree item by joining localized strings. The
 * pieces are chosen first by the item type, then by the property name. Analog input properties get
 * a path made of a tab label, a slash and the field labels. Bit items get a single label. Any type
 * or property not handled below yields an empty string rather than null, so callers can show the
 * result directly.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    using Resources;
    using Business.Controllers.ModuleProgramWorkspace.Mapping;

    public class PropertiesToLocalizableResources
    {
        /// <summary>
        /// This is a stateless static lookup. In the analog input and device branches, propertyName
        /// is matched by exact, case-sensitive string equality, so a name with different casing
        /// falls through to the empty result.
        /// </summary>
        public static string ConvertPropertyNameToLocalizableRessources(ProgramTreeItemType treeItemType, string propertyName)
        {
            // Table bits are labelled by appending the property name directly after the bit label,
            // with no separator. For a property named 5, the result is the bit label immediately
            // followed by 5, and a null name leaves just the bit label.
            if (treeItemType == ProgramTreeItemType.TABLE_BIT)
            {
                return string.Format("{0}{1}", LocalizationResources.lblBit, propertyName);
            }
            else if (treeItemType == ProgramTreeItemType.OUTPUT_BIT)
            {
                // Output bits ignore propertyName entirely, so every property of an output bit
                // shows the same header text.
                return LocalizationResources.headerOutputBit;
            }
            else if (treeItemType == ProgramTreeItemType.ANALOG_INPUT)
            {
                // Each case returns from the method, so no break is needed. A name absent from
                // this list leaves the switch and reaches the empty-string return at the end. The
                // first placeholder is always a tab label, so every result has the form tab /
                // field.
                switch (propertyName)
                {
                    case "PidStates": return string.Format("{0} / {1}", LocalizationResources.tabGeneral, LocalizationResources.lblPidStates);
                    case "WordAddress": return string.Format("{0} / {1}", LocalizationResources.tabGeneral, LocalizationResources.lblWordAddress);
                    case "Measurement": return string.Format("{0} / {1}", LocalizationResources.tabInput, LocalizationResources.lblMeasure);
                    case "ConversionMinValue": return string.Format("{0} / {1} {2}", LocalizationResources.tabInput, LocalizationResources.lblConversion, LocalizationResources.lblMin);
                    case "ConversionMaxValue": return string.Format("{0} / {1}  {2}", LocalizationResources.tabInput, LocalizationResources.lblConversion, LocalizationResources.lblMax);
                    case "FilterValue": return string.Format("{0} / {1}", LocalizationResources.tabInput, LocalizationResources.lblFilter);
                    case "AlarmLowValue": return string.Format("{0} / {1}  {2}", LocalizationResources.tabInput, LocalizationResources.lblAuthorize, LocalizationResources.lblLow);
                    case "AlarmHighValue": return string.Format("{0} / {1}  {2}", LocalizationResources.tabInput, LocalizationResources.lblAuthorize, LocalizationResources.lblHigh);
                    case "AlarmLowOutput": return string.Format("{0} / {1} {2}  {3}", LocalizationResources.tabInput, LocalizationResources.lblAuthorize, LocalizationResources.lblLow, LocalizationResources.lblOutput);
                    case "AlarmHighOutput": return string.Format("{0} / {1} {2}  {3}", LocalizationResources.tabInput, LocalizationResources.lblAuthorize, LocalizationResources.lblHigh, LocalizationResources.lblOutput);
                    case "Setpoint": return string.Format("{0} / {1}", LocalizationResources.tabPid, LocalizationResources.lblSetpoint);
                    case "ProportionalCoefficient": return string.Format("{0} / {1}", LocalizationResources.tabPid, LocalizationResources.lblProportionalCoefficient);
                    case "IntegralActionCoefficient": return string.Format("{0} / {1}", LocalizationResources.tabPid, LocalizationResources.lblIntegralCoefficient);
                    case "DerivativeActionCoefficient": return string.Format("{0} / {1}", LocalizationResources.tabPid, LocalizationResources.lblDerivativeCoefficient);
                    case "SamplingPeriod": return string.Format("{0} / {1}", LocalizationResources.tabPid, LocalizationResources.lblSamplingPeriod);
                    // Worked example: MeasureRangeMinValue combines tabAt, lblMeasureRange and
                    // lblMin. The result is the tab text, a space, a slash, a space, the range
                    // text, a space and the minimum text.
                    case "MeasureRangeMinValue": return string.Format("{0} / {1} {2}", LocalizationResources.tabAt, LocalizationResources.lblMeasureRange, LocalizationResources.lblMin);
                    case "MeasureRangeMaxValue": return string.Format("{0} / {1} {2}", LocalizationResources.tabAt, LocalizationResources.lblMeasureRange, LocalizationResources.lblMax);
                    case "CorrectorDynamicWord": return string.Format("{0} / {1}", LocalizationResources.tabAt, LocalizationResources.lblCorrectorDynamic);
                    case "Trigger": return string.Format("{0} / {1}", LocalizationResources.tabAt, LocalizationResources.lblAtTrigger);
                    case "ActionBit": return string.Format("{0} / {1}", LocalizationResources.tabOutput, LocalizationResources.lblAction);
                    case "MinLimit": return string.Format("{0} / {1} {2}", LocalizationResources.tabOutput, LocalizationResources.lblLimits, LocalizationResources.lblMin);
                    case "LimitsBit": return string.Format("{0} / {1} {2}", LocalizationResources.tabOutput, LocalizationResources.lblLimits, LocalizationResources.lblBit);
                    case "MaxLimit": return string.Format("{0} / {1} {2}", LocalizationResources.tabOutput, LocalizationResources.lblLimits, LocalizationResources.lblMax);
                    case "ManualModeBit": return string.Format("{0} / {1} {2}", LocalizationResources.tabOutput, LocalizationResources.lblManualMode, LocalizationResources.lblBit);
                    case "ManualModeOutput": return string.Format("{0} / {1} {2}", LocalizationResources.tabOutput, LocalizationResources.lblManualMode, LocalizationResources.lblOutput);
                    case "AnalogOutput": return string.Format("{0} / {1}", LocalizationResources.tabOutput, LocalizationResources.lblOutputAnalog);
                    case "PwmPeriod": return string.Format("{0} / {1} {2}", LocalizationResources.tabOutput, LocalizationResources.lblOutputPwm, LocalizationResources.lblPeriod01s);
                    case "PwmOutputBit": return string.Format("{0} / {1} {2}", LocalizationResources.tabOutput, LocalizationResources.lblOutputPwm, LocalizationResources.lblOutput);
                }
            }
            else if (treeItemType == ProgramTreeItemType.TABLE_FUNCTION_BLOCK_FAV_DEVICE)
            {
                // TABLE_FUNCTION_BLOCK_FAV_DEVICE items map only these two property names. The
                // reset variable goes under the device label, and the memory bit goes under the
                // channel label with the trigger text.
                if (propertyName == "ResetVariable")
                    return string.Format("{0} / {1}", LocalizationResources.Device, LocalizationResources.headerResetVariable);
                if (propertyName == "MemoryBit")
                    return string.Format("{0} / {1}", LocalizationResources.Channel, LocalizationResources.lblTrigger);
            }
            // This return is reached for unlisted item types and unlisted names. It is also
            // reached when propertyName is null in the switch branch, because a null string
            // matches no case.
            return string.Empty;
        }
    }
}
