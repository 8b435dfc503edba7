/*
 * Picks the WPF data template for each row of the mapping grid from a ProgramTreeItemType value.
 * The template properties are plain settable slots that whoever builds the selector fills in.
 * SelectTemplate only reads them and keeps no state of its own. WPF calls SelectTemplate with the
 * bound item, and a boxed ProgramTreeItemType goes through one switch that maps each handled value
 * to a template, sometimes several values to the same one. Any enum value without a case gets
 * NoTemplate, and anything that is not that enum yields null.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping
{
    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

    /// <summary>
    /// A DataTemplateSelector with one DataTemplate property for each kind of grid view. A property
    /// left unset stays null, and SelectTemplate then returns that null for every item type mapped
    /// to it.
    /// </summary>
    public class MappingGridTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Templates for memory objects. MemoryObject maps to MemoryObjectsViewTemplate and
        /// ConstantObject maps to ConstantObjectsViewTemplate, so the property names do not mirror
        /// the enum names here.
        /// </summary>
        public DataTemplate MemoryBitTemplate { get; set; }
        public DataTemplate MemoryObjectsViewTemplate { get; set; }
        public DataTemplate ConstantObjectsViewTemplate { get; set; }

        /// <summary>
        /// Templates for the function block item types, each matched by a single case.
        /// ShiftRegister is served by ShiftBitRegisterTemplate, whose name differs from the enum
        /// value.
        /// </summary>
        public DataTemplate TimerTemplate { get; set; }
        public DataTemplate CounterTemplate { get; set; }
        public DataTemplate StepCounterTemplate { get; set; }
        public DataTemplate ShiftBitRegisterTemplate { get; set; }
        public DataTemplate MsgTemplate { get; set; }
        public DataTemplate DrumTemplate { get; set; }
        public DataTemplate RegisterTemplate { get; set; }
        public DataTemplate FastCounterTemplate { get; set; }
        public DataTemplate PtoTemplate { get; set; }
        public DataTemplate ScheduleBlockTemplate { get; set; }
        public DataTemplate PidTemplate { get; set; }

        /// <summary>
        /// Returned by the default branch for any ProgramTreeItemType value the switch does not
        /// list. A newly added enum value therefore shows this template until a case is written for
        /// it.
        /// </summary>
        public DataTemplate NoTemplate { get; set; }
        /// <summary>
        /// IosTemplate is shared by IosDM, IosME, IosDH and IosEIP; HscTemplate serves only Hsc.
        /// </summary>
        public DataTemplate IosTemplate { get; set; }
        public DataTemplate HscTemplate { get; set; }

        /// <summary>
        /// Besides SystemWordObject, SystemWordTemplate also serves PtStatus, PrStatus and
        /// StackStatus.
        /// </summary>
        public DataTemplate SystemBitTemplate { get; set; }
        public DataTemplate SystemWordTemplate { get; set; }
        public DataTemplate GrafcetStepTemplate { get; set; }

        /// <summary>
        /// These templates map one to one onto InputAssemblyObject, OutputAssemblyObject and
        /// InputRegister.
        /// </summary>
        public DataTemplate InputAssemblyTemplate { get; set; }
        public DataTemplate OutputAssemblyTemplate { get; set; }
        public DataTemplate InputRegisterTemplate { get; set; }

        public DataTemplate HoldingRegisterTemplate { get; set; }
        public DataTemplate IoScannerAddressTemplate { get; set; }

        /// <summary>
        /// Kept apart from IoScannerAddressTemplate. The two Fallback slot value types get this
        /// template, and the plain slot input and output types get the other.
        /// </summary>
        public DataTemplate IoScannerAddressFallbackTemplate { get; set; }
        public DataTemplate RtcTemplate { get; set; }

        public DataTemplate DataLoggingBlockTemplate { get; set; }
        public DataTemplate UserDefineFunctionBlockTemplate { get; set; }

        /// <summary>
        /// One template per MC_*_Pto item type, each matched by its own case, plus
        /// MotionTaskTablesTemplate for MC_MotionTask_Tables.
        /// </summary>
        public DataTemplate McMotionTaskPtoTemplate { get; set; }
        public DataTemplate McPowerPtoTemplate { get; set; }
        public DataTemplate McMoveRelativePtoTemplate { get; set; }
        public DataTemplate McMoveVelocityPtoTemplate { get; set; }
        public DataTemplate McMoveAbsolutePtoTemplate { get; set; }
        public DataTemplate McHomePtoTemplate { get; set; }
        public DataTemplate McSetPositionPtoTemplate { get; set; }
        public DataTemplate McStopPtoTemplate { get; set; }
        public DataTemplate McHaltPtoTemplate { get; set; }
        public DataTemplate McReadActualVelocityPtoTemplate { get; set; }
        public DataTemplate McReadActualPositionPtoTemplate { get; set; }
        public DataTemplate McReadStsPtoTemplate { get; set; }
        public DataTemplate McReadMotionStatePtoTemplate { get; set; }
        public DataTemplate McReadAxisErrorPtoTemplate { get; set; }
        public DataTemplate McResetPtoTemplate { get; set; }
        public DataTemplate McTouchProbePtoTemplate { get; set; }
        public DataTemplate McAbortTriggerPtoTemplate { get; set; }
        public DataTemplate McReadParameterPtoTemplate { get; set; }
        public DataTemplate McWriteParameterPtoTemplate { get; set; }
        public DataTemplate MotionTaskTablesTemplate { get; set; }

        /// <summary>
        /// Serve ReadVarBasic, WriteVarBasic and WriteReadVarBasic respectively.
        /// </summary>
        public DataTemplate ReadVarBasicTemplate { get; set; }
        public DataTemplate WriteVarBasicTemplate { get; set; }
        public DataTemplate WriteReadVarBasicTemplate { get; set; }

        /// <summary>
        /// Serve SendRecvMsgBasic and SendRecvSMS respectively.
        /// </summary>
        public DataTemplate SendRecvMsgBasicTemplate { get; set; }
        public DataTemplate SendRecvSMSTemplate { get; set; }

        /// <summary>
        /// DriveTemplate serves IoScannerDrive. Each Mc*AtvTemplate serves the MC_*_Atv value with
        /// the same action; for example, MC_MoveVel_Atv gets McMoveVelAtvTemplate.
        /// </summary>
        public DataTemplate DriveTemplate { get; set; }
        public DataTemplate McPowerAtvTemplate { get; set; }
        public DataTemplate McResetAtvTemplate { get; set; }
        public DataTemplate McJogAtvTemplate { get; set; }
        public DataTemplate McMoveVelAtvTemplate { get; set; }
        public DataTemplate McStopAtvTemplate { get; set; }
        public DataTemplate McReadStatusAtvTemplate { get; set; }
        public DataTemplate McReadMotionStateAtvTemplate { get; set; }

        /// <summary>
        /// The container argument is never read, so the choice rests only on the item's enum value.
        /// Returning a property that was never set yields null for that type.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The type test turns away both a null item and an item of any other type. Those items
            // skip the switch and reach the final return null.
            if (item is ProgramTreeItemType)
            {
                // This unboxing cast cannot fail because the type test above has already passed.
                var itemType = (ProgramTreeItemType)item;

                switch (itemType)
                {
                    case ProgramTreeItemType.MemoryBitObject:
                        {
                            return MemoryBitTemplate;
                        }

                    case ProgramTreeItemType.SystemBitObject:
                    {
                        return SystemBitTemplate;
                    }

                    // Four item types share the system word view; for example, an item PtStatus
                    // returns SystemWordTemplate.
                    case ProgramTreeItemType.SystemWordObject:
                    case ProgramTreeItemType.PtStatus:
                    case ProgramTreeItemType.PrStatus:
                    case ProgramTreeItemType.StackStatus:
                    {
                        return SystemWordTemplate;
                    }

                    case ProgramTreeItemType.GrafcetStep:
                    {
                        return GrafcetStepTemplate;
                    }

                    case ProgramTreeItemType.MemoryObject:
                        {
                            return MemoryObjectsViewTemplate;
                        }

                    case ProgramTreeItemType.ConstantObject:
                        {
                            return ConstantObjectsViewTemplate;
                        }

                    case ProgramTreeItemType.Timer:
                        {
                            return TimerTemplate;
                        }

                    case ProgramTreeItemType.Counter:
                        {
                            return CounterTemplate;
                        }

                    case ProgramTreeItemType.FastCounter:
                        {
                            return FastCounterTemplate;
                        }

                    case ProgramTreeItemType.Register:
                        {
                            return RegisterTemplate;
                        }

                    case ProgramTreeItemType.Drum:
                        {
                            return DrumTemplate;
                        }

                    case ProgramTreeItemType.ShiftRegister:
                        {
                            return ShiftBitRegisterTemplate;
                        }

                    case ProgramTreeItemType.Msg:
                        {
                            return MsgTemplate;
                        }

                    case ProgramTreeItemType.StepCounter:
                        {
                            return StepCounterTemplate;
                        }

                    case ProgramTreeItemType.InputAssemblyObject:
                        {
                            return InputAssemblyTemplate;
                        }
                    case ProgramTreeItemType.OutputAssemblyObject:
                        {
                            return OutputAssemblyTemplate;
                        }
                    case ProgramTreeItemType.InputRegister:
                        {
                            return InputRegisterTemplate;
                        }
                    case ProgramTreeItemType.HoldingRegister:
                        {
                            return HoldingRegisterTemplate;
                        }

                    // All four Ios item types fall through to the one shared IosTemplate.
                    case ProgramTreeItemType.IosDM:
                    case ProgramTreeItemType.IosME:
                    case ProgramTreeItemType.IosDH:
                    case ProgramTreeItemType.IosEIP:
                    {
                        return IosTemplate;
                    }

                    // Plain slot inputs and outputs share the IO scanner address template.
                    case ProgramTreeItemType.HardwareCatalogSlotValueInputs:
                    case ProgramTreeItemType.HardwareCatalogSlotValueOutputs:
                        return IoScannerAddressTemplate;

                    // The Fallback variants of the slot values get their own template rather than
                    // the plain address one.
                    case ProgramTreeItemType.HardwareCatalogSlotValueInputsFallback:
                    case ProgramTreeItemType.HardwareCatalogSlotValueOutputsFallback:
                    {
                        return IoScannerAddressFallbackTemplate;
                    }

                    case ProgramTreeItemType.Hsc:
                        {
                            return HscTemplate;
                        }

                    case ProgramTreeItemType.Pto:
                        {
                            return PtoTemplate;
                        }

                    case ProgramTreeItemType.ScheduleBlock:
                        {
                            return ScheduleBlockTemplate;
                        }

                    case ProgramTreeItemType.Pid:
                        {
                            return PidTemplate;
                        }

                    case ProgramTreeItemType.Rtc:
                        return RtcTemplate;

                    // From here each motion item type has exactly one template, with no shared
                    // cases.
                    case ProgramTreeItemType.MC_MotionTask_Pto:
                        return McMotionTaskPtoTemplate;

                    case ProgramTreeItemType.MC_Power_Pto:
                        return McPowerPtoTemplate;

                    case ProgramTreeItemType.MC_MoveRelative_Pto:
                        return McMoveRelativePtoTemplate;

                    case ProgramTreeItemType.MC_MoveVelocity_Pto:
                        return McMoveVelocityPtoTemplate;

                    case ProgramTreeItemType.MC_MoveAbsolute_Pto:
                        return McMoveAbsolutePtoTemplate;

                    case ProgramTreeItemType.MC_Home_Pto:
                        return McHomePtoTemplate;

                    case ProgramTreeItemType.MC_SetPosition_Pto:
                        return McSetPositionPtoTemplate;

                    case ProgramTreeItemType.MC_Stop_Pto:
                        return McStopPtoTemplate;

                    case ProgramTreeItemType.MC_Halt_Pto:
                        return McHaltPtoTemplate;

                    case ProgramTreeItemType.MC_ReadActualVelocity_Pto:
                        return McReadActualVelocityPtoTemplate;

                    case ProgramTreeItemType.MC_ReadActualPosition_Pto:
                        return McReadActualPositionPtoTemplate;

                    case ProgramTreeItemType.MC_ReadSTS_Pto:
                        return  McReadStsPtoTemplate;

                    case ProgramTreeItemType.MC_ReadMotionState_Pto:
                        return McReadMotionStatePtoTemplate;

                    case ProgramTreeItemType.MC_ReadAxisError_Pto:
                        return McReadAxisErrorPtoTemplate;

                    case ProgramTreeItemType.MC_Reset_Pto:
                        return McResetPtoTemplate;

                    case ProgramTreeItemType.MC_TouchProbe_Pto:
                        return McTouchProbePtoTemplate;

                    case ProgramTreeItemType.MC_AbortTrigger_Pto:
                        return McAbortTriggerPtoTemplate;

                    case ProgramTreeItemType.MC_ReadParameter_Pto:
                        return McReadParameterPtoTemplate;

                    case ProgramTreeItemType.MC_WriteParameter_Pto:
                        return McWriteParameterPtoTemplate;

                    case ProgramTreeItemType.MC_MotionTask_Tables:
                        return MotionTaskTablesTemplate;

                    case ProgramTreeItemType.ReadVarBasic:
                        return ReadVarBasicTemplate;

                    case ProgramTreeItemType.WriteVarBasic:
                        return WriteVarBasicTemplate;

                    case ProgramTreeItemType.WriteReadVarBasic:
                        return WriteReadVarBasicTemplate;

                    case ProgramTreeItemType.SendRecvMsgBasic:
                        return SendRecvMsgBasicTemplate;

                    case ProgramTreeItemType.SendRecvSMS:
                        return SendRecvSMSTemplate;

                    case ProgramTreeItemType.IoScannerDrive:
                        return DriveTemplate;

                    // Each Atv motion item type maps to its own Atv template.
                    case ProgramTreeItemType.MC_Power_Atv:
                        return McPowerAtvTemplate;
                    case ProgramTreeItemType.MC_Reset_Atv:
                        return McResetAtvTemplate ;
                    case ProgramTreeItemType.MC_Jog_Atv:
                        return McJogAtvTemplate;
                    case ProgramTreeItemType.MC_MoveVel_Atv:
                        return McMoveVelAtvTemplate;
                    case ProgramTreeItemType.MC_Stop_Atv:
                        return McStopAtvTemplate;
                    case ProgramTreeItemType.MC_ReadMotionState_Atv:
                        return McReadMotionStateAtvTemplate;
                    case ProgramTreeItemType.MC_ReadStatus_Atv:
                        return McReadStatusAtvTemplate;

                    case ProgramTreeItemType.DataLoggingBlock:
                        return DataLoggingBlockTemplate;

                    case ProgramTreeItemType.UserDefineFunctionBlock:
                        return UserDefineFunctionBlockTemplate;

                    // Catches every enum value not listed above, so a boxed ProgramTreeItemType
                    // never produces a null from the switch unless NoTemplate itself is unset.
                    default:
                        return NoTemplate;
                }
            }

            // Reached only for a null item or an item that is not a ProgramTreeItemType. Returning
            // null lets WPF fall back to its default presentation of the item.
            return null;
        }
    }
}
