/*
 * A grafcet node view model, one cell wide and one cell tall, that follows the presenter's current
 * row and column. It is shown only while both lie in 0 to 31, and it is then placed on that cell.
 * It takes part in no links: both port lookups return null, and the column reset and update
 * overrides do nothing. Its layout is recomputed only in OnUpdateLayoutRequested, which does
 * nothing until the presenter has a controller with an attached view.
 */
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    public class GrafcetCellNodeViewModel : GrafcetNodeViewModel
    {
        #region declaration variable

        /// <summary>
        /// Starts false, so the cell stays hidden until the first layout pass finds a valid row and
        /// column.
        /// </summary>
        private bool _isVisible = false;
        #endregion
        #region properties
        public bool IsVisible
        {
            get
            {
                return this._isVisible;
            }
            private set
            {
                if (this._isVisible != value)
                {
                    this._isVisible = value;
                    // The old value is passed as the negation of the new one, which holds because
                    // the setter only reaches this line when the flag actually changes.
                    this.RaisePropertyChanged("IsVisible", !this._isVisible, this._isVisible);
                }
            }
        }

        #endregion

        #region constructor
        public GrafcetCellNodeViewModel(IGrafcetActions actions, GrafcetCell grafcetElement, GrafcetPresenter presenter)
            : base(grafcetElement, actions, presenter, GrafcetHelper.CellSize, GrafcetHelper.CellSize)
        { }
        #endregion
        #region IGrafcetElement Methods
        public override void UnsubscribeEvent() { }
        public override void OnUpdateLayoutRequested()
        {
            if (this.Presenter.GrafcetController != null && this.Presenter.GrafcetController.AttachedGrafcetView != null)
            {
                // For example, row 0 and column 3 give a location of (4 × CellSize, 1 × CellSize),
                // so every position is shifted one cell right and one cell down. Row 32 or column
                // -1 hides the cell instead.
                bool isVisible = this.Presenter.CurrentRow >= 0 && this.Presenter.CurrentRow < 32
                    && this.Presenter.CurrentColumn >= 0 && this.Presenter.CurrentColumn < 32;
                this.IsVisible = isVisible;
                // When the cell is hidden, Location keeps its last value.
                if (this._isVisible)
                {
                    this.Location = new Point((this.Presenter.CurrentColumn + 1) * GrafcetHelper.CellSize, (this.Presenter.CurrentRow + 1) * GrafcetHelper.CellSize);
                }
            }
        }
        public override void OnCreateLinksRequested()
        {
        }
        /// <summary>
        /// Returning null means this node offers no port to a caller seeking one.
        /// </summary>
        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int desiredColumn, bool force)
        {
            return null;
        }
        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int desiredColumn, bool force)
        {
            return null;
        }
        #endregion

        #region methods
        protected override void ResetTransitionColumn()
        {
        }
        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
        }
        protected override void ResetPortColumn()
        {
        }
        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
        }
        #endregion

    }
}
