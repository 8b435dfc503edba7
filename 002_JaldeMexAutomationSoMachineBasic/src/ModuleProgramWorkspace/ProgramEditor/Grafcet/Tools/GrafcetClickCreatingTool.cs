/*
 * Turns a click on the Grafcet diagram into a new step. The click point is converted to a grid row
 * and column. A step is added only when configuration editing is allowed and the controller
 * accepts that cell. The new step's view model then becomes the only selected element.
 */
using System.Windows;
using Northwoods.GoXam.Tool;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools
{
    public class GrafcetClickCreatingTool : ClickCreatingTool
    {
        #region de/ctors

        public GrafcetClickCreatingTool()
        {
            // Non-null placeholder object; the step itself is built by the InsertNode override
            // below, not copied from this data.
            PrototypeData = new object();
        }

        #endregion

        #region public methods

        public override void InsertNode(Point position)
        {
            GrafcetPresenter presenter = (GrafcetPresenter)this.DataContext;
            int column = GrafcetHelper.GetGrafcetColumn(position);
            int row = GrafcetHelper.GetGrafcetRow(position);

            if (presenter.GrafcetController.ApplicationContext.CanEditConfiguration && presenter.GrafcetController.CanAddStep(row, column))
            {
                GrafcetNodeStep step = presenter.GrafcetController.AddStep(row, column);

                // Clearing the selection first leaves the new step as the only selected element.
                Diagram.UnselectAll();
                Diagram.SelectElement(presenter.GetViewModel(step));
            }
        }

        #endregion
    }
}
