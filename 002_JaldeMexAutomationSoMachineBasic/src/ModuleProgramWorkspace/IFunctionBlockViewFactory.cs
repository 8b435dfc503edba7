/*
 * Factory contract bound to one ProgramElementTypes value. GetMatch returns an integer match for a
 * BasePlcObject. The three Create methods build properties, report-properties and configuration
 * views for a function block.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public interface IFunctionBlockViewFactory
    {
        ProgramElementTypes FunctionBlockType { get; }

        int GetMatch(BasePlcObject baseObject);

        IFunctionBlockView CreatePropertiesView(IFunctionBlock functionBlock);
        IFunctionBlockView CreateReportPropertiesView(IFunctionBlock functionBlock);
        IFunctionBlockView CreateConfigurationView(IFunctionBlock functionBlock);
    }
}
