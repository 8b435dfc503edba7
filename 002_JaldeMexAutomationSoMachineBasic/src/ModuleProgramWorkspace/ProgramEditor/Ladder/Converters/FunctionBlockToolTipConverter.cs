/*
 * Maps a ladder program element to the tool tip text shown for it, chosen by the element's type.
 * Each listed function block type returns its own string from LocalizationResources; the culture
 * argument is not used. An unresolved block shows its own element name, any other type falls back
 * to the formatted type name, and a value that is not a ladder element yields an empty string.
 * Conversion works in one direction only.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

    /// <summary>Converter</summary>
    public class FunctionBlockToolTipConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>Converts model object to appropriate tool tip text</summary>
        /// <param name="value">The model object</param>
        /// <param name="targetType">The type to convert to</param>
        /// <param name="parameter">Converter parameter</param>
        /// <param name="culture">The culture to use in the converter</param>
        /// <returns>Tool tip text</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and non-element values fail this type test and reach the empty-string return,
            // so a binding to an unset source shows no tool tip text instead of throwing.
            if (value is ILadderProgramElement)
            {
                ILadderProgramElement elem = (ILadderProgramElement)value;
                // Only the element type picks the text; the element itself is read again only for
                // unresolved blocks.
                ProgramElementTypes type = elem.ElementType;

                switch (type)
                {
                    // The basic blocks, from timers and counters through registers, message, pulse
                    // and generator types to the drum, each map to one fixed resource string.
                    case ProgramElementTypes.Timer:
                        return LocalizationResources.TimerToolTip;

                    case ProgramElementTypes.Counter:
                        return LocalizationResources.CounterToolTip;

                    case ProgramElementTypes.StepCounter:
                        return LocalizationResources.StepCounterToolTip;

                    case ProgramElementTypes.FastCounter:
                        return LocalizationResources.FastCounterToolTip;

                    // FastCounterHighSpeed uses the HighSpeedCounter resource rather than a
                    // FastCounter-named one, so searching for the enum name will not find it.
                    case ProgramElementTypes.FastCounterHighSpeed:
                        return LocalizationResources.HighSpeedCounterToolTip;

                    case ProgramElementTypes.Register:
                        return LocalizationResources.RegisterToolTip;

                    case ProgramElementTypes.ShiftBitRegister:
                        return LocalizationResources.ShiftBitRegisterToolTip;

                    case ProgramElementTypes.Message:
                        return LocalizationResources.MessageToolTip;

                    case ProgramElementTypes.Pulse:
                        return LocalizationResources.PulseToolTip;

                    // PulseWidthModulation maps to the ModulationPulse resource, another case
                    // where the resource name differs from the enum member.
                    case ProgramElementTypes.PulseWidthModulation:
                        return LocalizationResources.ModulationPulseToolTip;

                    case ProgramElementTypes.FrequencyGenerator:
                        return LocalizationResources.FrequencyGeneratorToolTip;

                    case ProgramElementTypes.Drum:
                        return LocalizationResources.DrumToolTip;

                    // The Pto motion types, from McMotionTaskPto to McWriteParameterPto, each have
                    // their own resource. These resource names end in Tooltip, not ToolTip as for
                    // the basic blocks above.
                    case ProgramElementTypes.McMotionTaskPto:
                        return LocalizationResources.McMotionTaskPtoTooltip;

                    case ProgramElementTypes.McPowerPto:
                        return LocalizationResources.McPowerPtoTooltip;

                    case ProgramElementTypes.McMoveVelocityPto:
                        return LocalizationResources.McMoveVelocityPtoTooltip;

                    case ProgramElementTypes.McMoveRelativePto:
                        return LocalizationResources.McMoveRelativePtoTooltip;

                    case ProgramElementTypes.McMoveAbsolutePto:
                        return LocalizationResources.McMoveAbsolutePtoTooltip;

                    case ProgramElementTypes.McHomePto:
                        return LocalizationResources.McHomePtoTooltip;

                    case ProgramElementTypes.McSetPositionPto:
                        return LocalizationResources.McSetPositionPtoTooltip;

                    case ProgramElementTypes.McStopPto:
                        return LocalizationResources.McStopPtoTooltip;

                    case ProgramElementTypes.McHaltPto:
                        return LocalizationResources.McHaltPtoTooltip;

                    case ProgramElementTypes.McReadActualVelocityPto:
                        return LocalizationResources.McReadActualVelocityPtoTooltip;

                    case ProgramElementTypes.McReadActualPositionPto:
                        return LocalizationResources.McReadActualPositionPtoTooltip;

                    case ProgramElementTypes.McReadStsPto:
                        return LocalizationResources.McReadStsPtoTooltip;

                    case ProgramElementTypes.McReadMotionStatePto:
                        return LocalizationResources.McReadMotionStatePtoTooltip;

                    case ProgramElementTypes.McReadAxisErrorPto:
                        return LocalizationResources.McReadAxisErrorPtoTooltip;

                    case ProgramElementTypes.McResetPto:
                        return LocalizationResources.McResetPtoTooltip;

                    case ProgramElementTypes.McTouchProbePto:
                        return LocalizationResources.McTouchProbePtoTooltip;

                    case ProgramElementTypes.McAbortTriggerPto:
                        return LocalizationResources.McAbortTriggerPtoTooltip;

                    case ProgramElementTypes.McReadParameterPto:
                        return LocalizationResources.McReadParameterPtoTooltip;

                    case ProgramElementTypes.McWriteParameterPto:
                        return LocalizationResources.McWriteParameterPtoTooltip;

                    // The variable read/write, message exchange, SMS, rtc and data logging types
                    // use resource names that start in lower case, like their enum members.
                    case ProgramElementTypes.readVarFunctionBlock:
                        return LocalizationResources.readVarBasicToolTip;

                    case ProgramElementTypes.writeVarFunctionBlock:
                        return LocalizationResources.writeVarBasicToolTip;

                    case ProgramElementTypes.writeReadVarFunctionBlock:
                        return LocalizationResources.writeReadVarBasicToolTip;

                    case ProgramElementTypes.sendRecvMsgFunctionBlock:
                        return LocalizationResources.sendRecvMsgBasicToolTip;

                    case ProgramElementTypes.sendRecvSMSFunctionBlock:
                        return LocalizationResources.sendRecvSMSToolTip;

                    case ProgramElementTypes.rtcFunctionBlock:
                        return LocalizationResources.rtcFunctionBlockToolTip;

                    case ProgramElementTypes.dataLoggingBlock:
                        return LocalizationResources.dataLoggingBlockToolTip;

                    // Each of the seven Atv motion types maps to its own resource; the resource
                    // names start with a lower-case mc while the enum members start with Mc.
                    case ProgramElementTypes.McPowerAtv:
                        return LocalizationResources.mcPowerAtvToolTip;

                    case ProgramElementTypes.McResetAtv:
                        return LocalizationResources.mcResetAtvToolTip;

                    case ProgramElementTypes.McJogAtv:
                        return LocalizationResources.mcJogAtvToolTip;

                    case ProgramElementTypes.McMoveVelAtv:
                        return LocalizationResources.mcMoveVelAtvToolTip;

                    case ProgramElementTypes.McStopAtv:
                        return LocalizationResources.mcStopAtvToolTip;

                    case ProgramElementTypes.McReadStatusAtv:
                        return LocalizationResources.mcReadStatusAtvToolTip;

                    case ProgramElementTypes.McReadMotionStateAtv:
                        return LocalizationResources.mcReadMotionStateAtvToolTip;

                    case ProgramElementTypes.UnresolvedFunctionBlock:
                        // An unresolved block has no resource of its own, so the element's own
                        // name is shown instead.
                        return  elem.ElementName;

                    default:
                        // Any type not listed above, including types added to the enum later,
                        // falls back to ProgramElementTypeFormatter. A new function block
                        // therefore shows its formatted type name until a case is added here.
                        return ProgramElementTypeFormatter.ToString(type);
                }
            }

            return string.Empty;
        }

        /// <summary>Converts a value. </summary>
        /// <param name="value">The value produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // No reverse mapping exists from tool tip text to an element, so a two-way binding
            // would throw here.
            throw new NotImplementedException();
        }

        #endregion
    }
}
