/*
 * Keeps the toolbar bound to the device-based ladder element that is its data context, and follows
 * the value status of that element's base object. On every data context change, the handler is
 * removed from the old object, the field is replaced, and the handler is then added to the new
 * object. Validity requires both the element's Valid validation flag and the derived class's
 * single-button activation.
 */
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    public abstract class LadderContactOrCoilToolbar : LadderToolbarBase, IMonitorableObjectToolbar
    {
        /// <summary>
        /// Null whenever the data context is not a DeviceBasedLadderElementViewModel, so every
        /// reader checks for null first.
        /// </summary>
        protected DeviceBasedLadderElementViewModel BasedLadderElementViewModel;

        protected abstract bool IsOneButtonActivated { get; }

        public IMonitorableSingleObject MonitorableObject
        {
            get
            {
                // Gives null both when no element is set and when the base object does not
                // implement IMonitorableSingleObject.
                return BasedLadderElementViewModel == null ? null : BasedLadderElementViewModel.BaseObject as IMonitorableSingleObject;
            }
        }

        protected virtual bool IsValid
        {
            get { return IsLadderElementValid && IsOneButtonActivated; }
        }

        private bool IsLadderElementValid
        {
            // HasFlag only requires the Valid bit, so an element may carry other validation flags
            // alongside it and still count as valid.
            get { return BasedLadderElementViewModel != null && BasedLadderElementViewModel.ValidationState.HasFlag(DeviceBasedLadderElementValidationStates.Valid); }
        }

        protected override void OnLadderContactOrCoilToolbarDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs while the field still refers to the old element; unsubscribing after the
            // assignment would leave the old object holding a handler on this toolbar.
            UnsubscribeBasePlcObjectHandlers();

            BasedLadderElementViewModel = e.NewValue as DeviceBasedLadderElementViewModel;

            SubscribeBasePlcObjectHandlers();
        }

        protected virtual void UnsubscribeBasePlcObjectHandlers()
        {
            if (BasedLadderElementViewModel != null && BasedLadderElementViewModel.BaseObject != null)
            {
                BasedLadderElementViewModel.BaseObject.ValueStatusChanged -= BaseObjectOnValueStatusChanged;
            }
        }

        protected virtual void SubscribeBasePlcObjectHandlers()
        {
            if (BasedLadderElementViewModel != null && BasedLadderElementViewModel.BaseObject != null)
            {
                BasedLadderElementViewModel.BaseObject.ValueStatusChanged += BaseObjectOnValueStatusChanged;
            }
        }
    }
}
