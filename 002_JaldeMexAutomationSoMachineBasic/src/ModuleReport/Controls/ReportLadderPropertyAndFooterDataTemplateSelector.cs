using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Controls
{
    /// <summary>
    /// template selector for properties in report.
    /// </summary>
    public class ReportLadderPropertyAndFooterDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Default DataTemplate.
        /// </summary>
        public DataTemplate DefaultDataTemplate { get; set; }

        /// <summary>
        /// Footnote DataTemplate.
        /// </summary>
        public DataTemplate FooterNodeDataTemplate { get; set; }

        /// <summary>
        /// Select Template for property in report.
        /// </summary>
        /// <param name="item">report item</param>
        /// <param name="container">dependency object.</param>
        /// <returns>selected data template</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            LadderElementViewModel ldElt = item as LadderElementViewModel;

            // A footnote template is used only for ladder elements with a non-empty footnote; any
            // other item, including null, gets the default template.
            if ((ldElt == null) || string.IsNullOrEmpty(ldElt.ReportFootnote))
            {
                return DefaultDataTemplate;
            }
             
            return FooterNodeDataTemplate;
        }
    }
}
