using System.Windows;
using System.Windows.Documents;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    /// <summary>
    /// Defines the base for the Ladder operator or comparator adorner.
    /// </summary>
    public abstract class LadderAdornerBase : Adorner
    {
        #region Abstract Methods

        /// <summary>
        /// Initializes the user control.
        /// </summary>
        public abstract void InitUserControl();

        /// <summary>
        /// Sets the data context.
        /// </summary>
        public abstract void SetDataContext();

        /// <summary>
        /// Resets the data context
        /// </summary>
        public abstract void ResetDataContext();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="LadderAdornerBase"/> class.
        /// </summary>
        /// <param name="adornedElement">The element that the adorner is attached to.</param>
        protected LadderAdornerBase(UIElement adornedElement)
            : base(adornedElement)
        {
        }
    }
}
