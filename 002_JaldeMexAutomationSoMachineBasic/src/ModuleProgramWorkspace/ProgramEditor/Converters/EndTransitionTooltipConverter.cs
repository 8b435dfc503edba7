/*
 * Builds the tooltip for a Grafcet end-transition button from the steps that lead into that
 * transition. Convert takes the transition's TransitionPouController and finds the
 * GrafcetTransition in the owning Grafcet POU whose TransitionPou Id matches the controller's POU.
 * It asks GrafcetHelper for the step elements reached from that transition and formats their step
 * numbers, in ascending order, into either the one-step or the multi-step resource string. Any
 * missing link in that chain yields null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    public class EndTransitionTooltipConverter: IValueConverter
    {
        #region Methods

        #region Implementation of IValueConverter
        /// <summary>
        /// Get's the tooltip for the End Transition button.
        /// </summary>
        /// <param name="value">Transition's Controller <see cref="TransitionPouController"/>.</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>The tooltip correct string for formatted.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var transitionController = value as TransitionPouController;
            if (transitionController != null)
            {
                // The match is by POU Id, so a controller whose POU no transition element refers
                // to gets no tooltip.
                GrafcetTransition grafcetTransition = transitionController.GrafcetController.Pou.Elements.OfType<GrafcetTransition>().FirstOrDefault(t => t.TransitionPou.Id == transitionController.Pou.Id);

                if (grafcetTransition != null)
                {
                    // Only results that are GrafcetNodeStep are kept, so other element kinds
                    // returned by the helper are dropped before numbering.
                    var stepList = GrafcetHelper.FindElementsTo(grafcetTransition, GrafcetElementType.Step, true).OfType<GrafcetNodeStep>().ToList();

                    if(stepList.Any())
                    {
                        // Example: steps numbered 7, 2 and 5 give [2, 5, 7]. The first number
                        // starts the string, and the rest are appended each with a leading comma
                        // and space, giving "2, 5, 7" for the multi-step resource. A single step 3
                        // gives "3" for the one-step resource.
                        List<int> orderedNumeration = stepList.Select(grafcetNodeStep => grafcetNodeStep.StepIlLadderPou.StepNumber).OrderBy(number => number).ToList();

                        var sortedSteps = orderedNumeration.First().ToString(CultureInfo.InvariantCulture);

                        if (orderedNumeration.Count() > 1)
                        {
                            orderedNumeration.RemoveAt(0);

                            sortedSteps += orderedNumeration.Aggregate(string.Empty, (current, step) => current + (", " + step));

                            return string.Format(LocalizationResources.GrafcetEndTransitionMultTooltip, sortedSteps);
                        }

                        return string.Format(LocalizationResources.GrafcetEndTransitionOneTooltip, sortedSteps);
                    }
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion

        #endregion
    }
}
