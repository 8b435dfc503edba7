/*
 * Maps each program-tree item type to the kind of tab it opens as, in a single static lookup with
 * no state. Most tree item types, among them folders, devices, links, tasks, alarms and several
 * user templates, map to DisplayedInGrowl. POU, DUT, DDT and a set of user-template DUT, DDT and
 * program folders and definitions map to DataDisplayed. Any type not listed raises
 * NotImplementedException, so a new ProgramTreeItemType member needs a case here before any caller
 * passes it in.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using System;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Converters
{
    public class ProgramTreeItemTypeToTabItemType
    {
        /// <summary>
        /// Returns the tab kind for one tree item type and, being static, is called on the class
        /// without an instance. Stacked case labels fall through to their shared return, and C#
        /// rejects a label that appears twice, so each type can sit in only one group and the order
        /// of labels has no effect.
        /// </summary>
        public static TabItemTypeEnum ProgramTreeItemToTabItem(ProgramTreeItemType treeItemType)
        {
            switch (treeItemType)
            {
                // The 80 labels from here down share the DisplayedInGrowl result. Similar names do
                // not imply the same group: ModuleProgramUserTemplateDDT,
                // ModuleProgramUserTemplateProgram and ModuleProgramUserTemplateDUTHolder are
                // here, while their holder, application-folder and definition relatives are in the
                // DataDisplayed group below, so check the exact member before moving one.
                case ProgramTreeItemType.ModuleDeviceProgram:
                case ProgramTreeItemType.ModuleProgramTask:
                case ProgramTreeItemType.ModuleProgramAlarm:
                case ProgramTreeItemType.ModuleProgramAlarmGroup:
                case ProgramTreeItemType.ModuleProgramTaskConfiguration:
                case ProgramTreeItemType.ModuleProgramEvent:
                case ProgramTreeItemType.ModuleProgramUserTemplateAFB:
                case ProgramTreeItemType.ModuleProgramUserTemplateEFB:
                case ProgramTreeItemType.ModuleProgramUserTemplateDDT:
                case ProgramTreeItemType.ModuleProgramUserTemplateGVL:
                case ProgramTreeItemType.ModuleProgramUserTemplateCVL:
                case ProgramTreeItemType.ModuleProgramUserTemplateProgram:
                case ProgramTreeItemType.ModuleProgramUserTemplateDUTHolder:
                case ProgramTreeItemType.ModuleProgramUserTemplateGVLHolder:
                case ProgramTreeItemType.ModuleProgramUserTemplateVersion:
                case ProgramTreeItemType.ModuleProgramUserTemplateTask:
                case ProgramTreeItemType.ModuleDevice:
                case ProgramTreeItemType.ModuleProgramBehaviorFolder:
                case ProgramTreeItemType.ModuleProgramAlarmHolderFolder:
                case ProgramTreeItemType.ModuleProgramAlarmGroupHolderFolder:
                case ProgramTreeItemType.ModuleProgramEventHolderFolder:
                case ProgramTreeItemType.ModuleProgramFunction:
                case ProgramTreeItemType.ModuleProgramFunctionBlock:
                case ProgramTreeItemType.ModuleProgramDatatype:
                case ProgramTreeItemType.ModuleProgramTypesFolder:
                case ProgramTreeItemType.ModuleProgramGVLClass:
                case ProgramTreeItemType.ModuleProgramCVLClass:
                case ProgramTreeItemType.ModuleDevicePhysicalStructure:
                case ProgramTreeItemType.ModuleProgramApplicationFolder:
                case ProgramTreeItemType.ModuleProgramAFBDefinition:
                case ProgramTreeItemType.ModuleProgramEFBDefinition:
                case ProgramTreeItemType.ModuleProgramDTMDefinition:
                case ProgramTreeItemType.ModuleProgramGVL:
                case ProgramTreeItemType.ModuleProgramCVLDefinition:
                case ProgramTreeItemType.ModuleProgramInteractionFolder:
                case ProgramTreeItemType.ModuleProgramExternalFolder:
                case ProgramTreeItemType.ModuleProgramDFBType:
                case ProgramTreeItemType.ModuleProgramTasksFolder:
                case ProgramTreeItemType.ModuleDevicePowerComponentFolder:
                case ProgramTreeItemType.ModuleDevicePowerComponent:
                case ProgramTreeItemType.ModuleDeviceCommunicationFolder:
                case ProgramTreeItemType.ModuleDeviceApplicationFolder:
                case ProgramTreeItemType.ModuleProgram_PRG_ExecutionMode:
                case ProgramTreeItemType.ModuleProgramDevice_DeviceSchedulingMode:
                case ProgramTreeItemType.ModuleDevicePowerManagementFolder:
                case ProgramTreeItemType.ModuleProgramTaskInterProcessing:
                case ProgramTreeItemType.ModuleProgramFVInterProcessingFolder:
                case ProgramTreeItemType.ModuleProgramFVInterProcessingExport:
                case ProgramTreeItemType.ModuleProgramFVInterProcessingImport:
                case ProgramTreeItemType.ModuleProgramFVInterProcessingFunction:
                case ProgramTreeItemType.ModuleDeviceProgramCallInfo:
                case ProgramTreeItemType.ModuleDeviceProgramConfiguration:
                case ProgramTreeItemType.ModuleTransitionsMatrix:
                case ProgramTreeItemType.ModuleLinksForestContainer:
                case ProgramTreeItemType.ModuleLinkTree:
                case ProgramTreeItemType.ModuleLinksPowerLink:
                case ProgramTreeItemType.ModuleLinksInvisibleLinkFolder:
                case ProgramTreeItemType.ModuleLinksCommunicationFolder:
                case ProgramTreeItemType.ModuleLinkViewExternal:
                case ProgramTreeItemType.ModuleLinkViewExternalFolder:
                case ProgramTreeItemType.ModuleLinkVirtual:
                case ProgramTreeItemType.ModuleLinkVirtualFolder:
                case ProgramTreeItemType.ModuleLinkSpecializedFolder:
                case ProgramTreeItemType.ModuleDeviceDTM:
                case ProgramTreeItemType.ModuleDeviceDTMFolder:
                case ProgramTreeItemType.ModuleProgramGVLHolderFolder:
                case ProgramTreeItemType.ModuleProgramSupportFolder:
                case ProgramTreeItemType.ModuleProgramGlobalTypeFolder:
                case ProgramTreeItemType.ModuleProgramTypeGroupFolder:
                case ProgramTreeItemType.ModuleProgramTypeGroupHolderFolder:
                case ProgramTreeItemType.ModuleProgramTypeGroup:
                case ProgramTreeItemType.ModuleDeviceLibraryHolderFolder:
                case ProgramTreeItemType.ModuleProgram_PRG_Dependancies:
                case ProgramTreeItemType.ModuleProgram_PRG_MEF_Archive_Output:
                case ProgramTreeItemType.ModuleProgram_PRG_ARC_File_ARM_Root_Path:
                case ProgramTreeItemType.ModuleProgram_PRG_ARC_File_SD_Card_Root_Path:
                case ProgramTreeItemType.ModuleProgram_PRG_ARC_File_USB_Root_Path:
                case ProgramTreeItemType.ModuleDeviceAnalogIOFolder:
                case ProgramTreeItemType.ModuleDeviceDigitalIOFolder:
                case ProgramTreeItemType.ModuleDeviceCryptographicFolder:
                    // Returning here ends the switch for all 80 types above; a caller switching on
                    // this method's result only has the two enum values returned here to handle.
                    return TabItemTypeEnum.DisplayedInGrowl;

                // These 16 labels, covering the POU, DUT and DDT items and the user-template DUT,
                // DDT, program and DUT-holder folders and definitions, map to DataDisplayed.
                // ModuleProgramUserTemplateDUT is here even though ModuleProgramUserTemplateDDT
                // maps to DisplayedInGrowl above.
                case ProgramTreeItemType.ModuleProgramPOU:
                case ProgramTreeItemType.ModuleProgramDUT:
                case ProgramTreeItemType.ModuleProgramDUTHolderFolder:
                case ProgramTreeItemType.ModuleProgramUserTemplateDUT:
                case ProgramTreeItemType.ModuleProgramDUTApplicationFolder:
                case ProgramTreeItemType.ModuleProgramDUTDefinition:
                case ProgramTreeItemType.ModuleProgramDDT:
                case ProgramTreeItemType.ModuleProgramUserTemplateDDTHolderFolder:
                case ProgramTreeItemType.ModuleProgramUserTemplateDDTApplicationFolder:
                case ProgramTreeItemType.ModuleProgramUserTemplateDDTDefinition:
                case ProgramTreeItemType.ModuleProgramUserTemplateProgramHolderFolder:
                case ProgramTreeItemType.ModuleProgramUserTemplateProgramApplicationFolder:
                case ProgramTreeItemType.ModuleProgramUserTemplateProgramDefinition:
                case ProgramTreeItemType.ModuleProgramUserTemplateDUTHolderHolderFolder:
                case ProgramTreeItemType.ModuleProgramUserTemplateDUTHolderApplicationFolder:
                case ProgramTreeItemType.ModuleProgramUserTemplateDUTHolderDefinition:
                    return TabItemTypeEnum.DataDisplayed;

                // Reached for any member without a label above and for a numeric value that is not
                // a defined member. string.Format renders the enum by its member name, or by its
                // number when it is undefined, so the message names the unmapped value. Callers
                // get an exception rather than a default tab kind.
                default:
                    throw new NotImplementedException(string.Format("The program item type {0} is not defined in this converter", treeItemType));
            }
        }
    }
}
