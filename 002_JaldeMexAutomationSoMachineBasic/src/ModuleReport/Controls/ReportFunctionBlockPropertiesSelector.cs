/*
 * Picks the report DataTemplate for a properties item by testing its runtime type, looking each
 * template up by key through the container element's resources. Tests run in a fixed order and the
 * first match returns, so an item matching more than one test gets the earlier template. Pulse
 * train outputs are split by their Type value into three templates, and anything left over gets
 * the noTemplate resource.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Controls
{
    using Register = JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Register;

    /// <summary>
    ///  This class will choose DataTemplate based on object data type.
    /// </summary>
    public class ReportFunctionBlockPropertiesSelector : DataTemplateSelector
    {
        /// <summary>
        /// Choose resource for templates.
        /// </summary>
        /// <param name="item">object.</param>
        /// <param name="container">reference feom DependencyObject.</param>
        /// <returns>template resource choosed.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Without a FrameworkElement there is no resource lookup, so no template is chosen.
            var element = container as FrameworkElement;
            if (element == null)
            {
                return null;
            }

            // FindResource searches up from the container and throws if the key is not found; the
            // as cast yields null if the resource found is not a DataTemplate.
            if (item is FastCounter)
            {
                return element.FindResource("FastCounterDataTemplate") as DataTemplate;
            }

            if (item is StepCounter)
            {
                return element.FindResource("StepCounterDataTemplate") as DataTemplate;
            }

            if (item is Counter)
            {
                return element.FindResource("CounterDataTemplate") as DataTemplate;
            }

            if (item is HighSpeedCounter)
            {
                return element.FindResource("HighSpeedCounterDataTemplate") as DataTemplate;
            }

            if (item is Register)
            {
                return element.FindResource("RegisterDataTemplate") as DataTemplate;
            }

            if (item is ShiftBitRegister)
            {
                return element.FindResource("ShiftBitRegisterDataTemplate") as DataTemplate;
            }

            // A PulseTrainOutput whose Type is none of PULSE, PWM or FREQUENCY_GENERATOR fails all
            // three tests and goes on to the remaining checks.
            if (item is PulseTrainOutput && ((PulseTrainOutput)item).Type == PtoTypeEnum.PULSE)
            {
                return element.FindResource("PlsDataTemplate") as DataTemplate;
            }

            if (item is PulseTrainOutput && ((PulseTrainOutput)item).Type == PtoTypeEnum.PWM)
            {
                return element.FindResource("PwmDataTemplate") as DataTemplate;
            }

            if (item is PulseTrainOutput && ((PulseTrainOutput)item).Type == PtoTypeEnum.FREQUENCY_GENERATOR)
            {
                return element.FindResource("FreqGenDataTemplate") as DataTemplate;
            }

            if (item is TimerTM)
            {
                return element.FindResource("TimerDataTemplate") as DataTemplate;
            }

            if (item is Drum)
            {
                return element.FindResource("DrumDataTemplate") as DataTemplate;
            }

            if (item is MessageBlock)
            {
                return element.FindResource("MessageBlockDataTemplate") as DataTemplate;
            }

            if (item is UserDefineFunctionBlock)
            {
                return element.FindResource("UserDefineFunctionBlockDataTemplate") as DataTemplate;
            }

            // Items matching no test, including a null item, get the noTemplate resource.
            return element.FindResource("noTemplate") as DataTemplate;
        }
    }
}
