/*
 * Code-behind for a control that picks a free POU; a left double-click or the Enter key passes the
 * sender to DialogBoxHelper.TryToQuit.
 */
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    /// <summary>
    /// This is a user control that lets the user select a free POU
    /// </summary>
    public partial class FreePouSelectorUserControl : UserControl
    {
        #region Construstor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FreePouSelectorUserControl()
        {
            InitializeComponent();
        }
        #region Event Handlers

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A ClickCount of 2 is required, so a single click does not trigger TryToQuit.
            if ((e.LeftButton == MouseButtonState.Pressed) && (e.ClickCount == 2))
            {
                DialogBoxHelper.TryToQuit(sender);
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Other keys are left to the control's normal handling.
            if (e.Key == Key.Enter)
            {
                DialogBoxHelper.TryToQuit(sender);
            }
        }
        #endregion

        #endregion
    }
}
