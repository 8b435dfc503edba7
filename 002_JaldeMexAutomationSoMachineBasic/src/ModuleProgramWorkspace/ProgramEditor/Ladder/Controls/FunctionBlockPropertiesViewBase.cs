/*
 * Base view for a function block's parameter panel. After construction, Initialize must be called
 * to build the content. It creates a parameter container from the block's InTopMargin and
 * OutTopMargin, and builds one FbParameterUIElementBase for each IN or OUT parameter. It then lets
 * FillParametersContainer arrange the elements and adds the container as a child. The three
 * virtual steps let subclasses change the container type, element creation and ordering; calling
 * Initialize again adds a second container.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    internal class FunctionBlockPropertiesViewBase : StackPanel, IFunctionBlockView
    {
        private IFunctionBlock functionBlock;

        /// <summary>
        /// Sets the 5-unit horizontal margin; the public constructor chains here so every instance
        /// gets it.
        /// </summary>
        private FunctionBlockPropertiesViewBase()
        {
            this.Margin = new Thickness(5, 0, 5, 0);
        }

        public FunctionBlockPropertiesViewBase(IFunctionBlock functionBlock)
            : this()
        {
            if (functionBlock == null)
            {
                throw new ArgumentNullException("functionBlock");
            }

            this.functionBlock = functionBlock;
        }

        protected virtual IFbParametersContainer CreateParametersContainer(int inMargin, int outMargin)
        {
            return new FbParametersContainerBase(inMargin, outMargin);
        }

        protected virtual List<IFbParameterUIElement> CreateParameterUIElements(bool reportMode = false)
        {
            List<IFbParameterUIElement> uiElements = new List<IFbParameterUIElement>();

            foreach (var fbElement in this.functionBlock.Parameters)
            {
                // The cast throws InvalidCastException if a parameter does not implement
                // IFunctionBlockParameterElement; only IN and OUT parameters become UI elements.
                IFunctionBlockParameterElement fbParameterElement = (IFunctionBlockParameterElement)fbElement;

                if (fbParameterElement.OfflineAccessRight == AccessRight.OUT ||
                    fbParameterElement.OfflineAccessRight == AccessRight.IN)
                {
                    var parameterUcElement = new FbParameterUIElementBase();
                    // ReportMode is set before Initialize, so the element can use it while
                    // building itself.
                    parameterUcElement.ReportMode = reportMode;
                    parameterUcElement.Initialize(fbParameterElement, this.functionBlock);

                    uiElements.Add(parameterUcElement);
                }
            }

            return uiElements;
        }

        /// <summary>
        /// Default ordering is the order of the block's Parameters; the container then splits the
        /// elements by access right.
        /// </summary>
        protected virtual void FillParametersContainer(IFbParametersContainer container, List<IFbParameterUIElement> uiElements)
        {
            foreach (IFbParameterUIElement uiElement in uiElements)
            {
                container.AddParameter(uiElement);
            }
        }

        public FrameworkElement View
        {
            get
            {
                return this;
            }
        }

        public void Initialize(bool reportMode = false)
        {
            var parametersContainer = this.CreateParametersContainer(this.functionBlock.InTopMargin, this.functionBlock.OutTopMargin);
            var uiElements = this.CreateParameterUIElements(reportMode);

            this.FillParametersContainer(parametersContainer, uiElements);

            this.Children.Add(parametersContainer.UIElement);
        }
    }
}
