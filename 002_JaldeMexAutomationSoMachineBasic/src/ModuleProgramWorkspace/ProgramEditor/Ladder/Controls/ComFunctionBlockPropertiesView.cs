/*
 * Lays out a communication function block's parameter rows in a fixed order: Link, then Id when
 * present, then Timeout, then every remaining element in its original order. Container creation
 * and element building come unchanged from the base view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    internal class ComFunctionBlockPropertiesView : FunctionBlockPropertiesViewBase
    {
        public ComFunctionBlockPropertiesView(IComFunctionBlock comFunctionBlock)
            : base(comFunctionBlock)
        {
            if (comFunctionBlock == null)
            {
                throw new ArgumentNullException("comFunctionBlock");
            }
        }
        protected override void FillParametersContainer(IFbParametersContainer container, List<IFbParameterUIElement> uiElements)
        {
            // Single throws InvalidOperationException when no element, or more than one, is named
            // "Link"; the Timeout lookup below behaves the same way.
            var linkElement = uiElements.Single(item => item.FbParameter.VisibleName == "Link");
            container.AddParameter(linkElement);

            // Id is optional, so SingleOrDefault returns null when it is absent, but it still
            // throws if two elements are named "Id".
            var idInstructionElement = uiElements.SingleOrDefault(item => item.FbParameter.VisibleName == "Id");
            if (idInstructionElement != null)
            {
                container.AddParameter(idInstructionElement);
            }

            var timeoutInstructionElement = uiElements.Single(item => item.FbParameter.VisibleName == "Timeout");
            container.AddParameter(timeoutInstructionElement);

            // Excludes the three names already added, so no element is added twice; the query is
            // lazy and is evaluated by the foreach.
            var otherElements = (from item in uiElements
                                 where
                                    item.FbParameter.VisibleName != "Link" &&
                                    item.FbParameter.VisibleName != "Id" &&
                                    item.FbParameter.VisibleName != "Timeout"
                                 select item);

            foreach (var item in otherElements)
            {
                container.AddParameter(item);
            }
        }

        /// <summary>
        /// Returns the control itself, the same object the base class's View gives.
        /// </summary>
        public FrameworkElement View
        {
            get
            {
                return this;
            }
        }
    }
}
