namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor
{
    using System;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;

    /// <summary>
    /// The Function Block View Factory for COM function blocks.
    /// </summary>
    public class ComFunctionBlockViewFactory : IFunctionBlockViewFactory
    {
        /// <summary>
        /// Gets the type of the function block.
        /// </summary>
        /// <value>The type of the function block.</value>
        public ProgramElementTypes FunctionBlockType
        {
            // This factory is chosen through GetMatch rather than by element type, so this
            // property is never meant to be read.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets the match.
        /// </summary>
        /// <param name="baseObject">The base object.</param>
        /// <returns>Under certain base object, return the best match int.</returns>
        public int GetMatch(BasePlcObject baseObject)
        {
            IComFunctionBlock functionBlock = baseObject as IComFunctionBlock;
            if (functionBlock == null)
            {
                // Minus one tells the caller this factory does not handle the object; any COM
                // function block scores 1.
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// Create Windows View for Function Block
        /// </summary>
        /// <param name="functionBlock">Function Block</param>
        /// <returns>Instance of IFunctionBlockView</returns>
        public IFunctionBlockView CreatePropertiesView(IFunctionBlock functionBlock)
        {
            // A block that is not an IComFunctionBlock is passed on as null to the view.
            ComFunctionBlockPropertiesView functionblockView = new ComFunctionBlockPropertiesView(functionBlock as IComFunctionBlock);
            functionblockView.Initialize(false);
            return functionblockView;
        }

        /// <summary>
        /// Builds the same view as CreatePropertiesView but initialised with true, for report
        /// output.
        /// </summary>
        public IFunctionBlockView CreateReportPropertiesView(IFunctionBlock functionBlock)
        {
            ComFunctionBlockPropertiesView functionblockView = new ComFunctionBlockPropertiesView(functionBlock as IComFunctionBlock);
            functionblockView.Initialize(true);
            return functionblockView;
        }
        /// <summary>
        /// Create Windows Configuration View for Function Block
        /// </summary>
        /// <param name="functionBlock">Function Block</param>
        /// <returns>Instance of IFunctionBlockView</returns>
        public IFunctionBlockView CreateConfigurationView(IFunctionBlock functionBlock)
        {
            // COM function blocks have no configuration view from this factory.
            throw new NotSupportedException();
        }
    }
}
