/*
 * Builds the property views that show a function block's parameters, choosing the motion-block
 * view for any IPtoFunctionBlock and the plain base view for every other block. Both property
 * methods share Create and differ only in the report flag passed to Initialize; the configuration
 * view is not available here.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor
{
    using System;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;

    /// <summary>
    /// The general factory: any function block shows its IN and OUT parameters (a motion block
    /// its Axis first). It matches every block with the lowest score.
    /// </summary>
    public class FunctionBlockViewFactory : IFunctionBlockViewFactory
    {
        public ProgramElementTypes FunctionBlockType
        {
            get { return ProgramElementTypes.FunctionBlock; }
        }

        public int GetMatch(BasePlcObject baseObject)
        {
            // Returns 0 for any IFunctionBlock and -1 for anything else, including null, since the
            // type test is false for null.
            return baseObject is IFunctionBlock ? 0 : -1;
        }

        public IFunctionBlockView CreatePropertiesView(IFunctionBlock functionBlock)
        {
            return Create(functionBlock, false);
        }

        public IFunctionBlockView CreateReportPropertiesView(IFunctionBlock functionBlock)
        {
            return Create(functionBlock, true);
        }

        /// <summary>The general factory has no configuration view.</summary>
        public IFunctionBlockView CreateConfigurationView(IFunctionBlock functionBlock)
        {
            // Callers must not ask this factory for a configuration view; the call always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        private static IFunctionBlockView Create(IFunctionBlock functionBlock, bool reportMode)
        {
            var ptoFunctionBlock = functionBlock as IPtoFunctionBlock;
            // The more specific view is picked by runtime type, so a motion block passed as
            // IFunctionBlock still gets its own view.
            FunctionBlockPropertiesViewBase view = ptoFunctionBlock != null
                ? new PtoFunctionBlockPropertiesView(ptoFunctionBlock)
                : new FunctionBlockPropertiesViewBase(functionBlock);
            // Initialize must run before the view is returned; true selects the report layout.
            view.Initialize(reportMode);
            return view;
        }
    }
}
