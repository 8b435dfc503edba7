namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

    /// <summary>View for the properties of PTO function blocks</summary>
    internal class PtoFunctionBlockPropertiesView : FunctionBlockPropertiesViewBase
    {
        /// <summary>Default ctor</summary>
        /// <param name="ptoFunctionBlock">Pto function block</param>
        public PtoFunctionBlockPropertiesView(IPtoFunctionBlock ptoFunctionBlock)
            : base(ptoFunctionBlock)
        {
            // This check runs only after the base constructor has already received the argument.
            if (ptoFunctionBlock == null)
            {
                throw new ArgumentNullException("ptoFunctionBlock");
            }
        }

        /// <summary>Fills the parameters container with parameters in the correct order (used in report mode).</summary>
        protected override void FillParametersContainer(IFbParametersContainer container, List<IFbParameterUIElement> uiElements)
        {
            // first add the axis parameter, and then all other parameters
            IFbParameterUIElement axisParam = uiElements.Single(item => item.FbParameter.VisibleName == "Axis");
            container.AddParameter(axisParam);

            // Axis comes first; the rest keep their incoming order.
            IEnumerable<IFbParameterUIElement> otherParams = uiElements.Where(item => item.FbParameter.VisibleName != "Axis");
            foreach (var otherParam in otherParams)
            {
                container.AddParameter(otherParam);
            }
        }

        #region Implementation of IFunctionBlockPropertiesView

        /// <summary>Gets the FrameworkElement, which is the content of the tool tip.</summary>
        public FrameworkElement View { get { return this; } }

        #endregion
    }
}
