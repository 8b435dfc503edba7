using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// A contact or coil: its operand is resolved to the PLC object of the project it reads or
    /// writes, which the monitoring toolbars act on.
    /// </summary>
    public class DeviceBasedLadderElementViewModel : LadderElementViewModel
    {
        public DeviceBasedLadderElementViewModel(LadderEntity entity, IRungController parentRung)
            : base(entity, parentRung)
        {
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Descriptor")
                {
                    OnPropertyChanged("BaseObject");
                    OnPropertyChanged("ValidationState");
                }
            };
        }

        /// <summary>
        /// Gets the PLC object the operand names (by address, a member or a bit of one), or null when
        /// the rung has no project or the project has no such object.
        /// </summary>
        public BasePlcObject BaseObject
        {
            get
            {
                var rung = ParentRung as RungController;
                var context = rung == null || rung.PouController == null ? null : rung.PouController.Context;
                if (context == null || context.PlcObjects == null)
                    return null;
                // A bit of a word (%MW5:X2) is the bit of its word, as the monitoring reads it.
                return new MonitoredObjectViewModel(Descriptor, context.PlcObjects).BaseObject;
            }
        }

        /// <summary>
        /// The operands shown online: the element's one operand, none while it has none or no
        /// project.
        /// </summary>
        public IEnumerable<MonitoredObjectViewModel> MonitoredObjects
        {
            get
            {
                var rung = ParentRung as RungController;
                var context = rung == null || rung.PouController == null ? null : rung.PouController.Context;
                if (string.IsNullOrWhiteSpace(Descriptor) || context == null || context.PlcObjects == null)
                    return Enumerable.Empty<MonitoredObjectViewModel>();
                return new[] { new MonitoredObjectViewModel(Descriptor, context.PlcObjects) };
            }
        }

        public DeviceBasedLadderElementValidationStates ValidationState
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Descriptor))
                    return DeviceBasedLadderElementValidationStates.EmptyDescriptor;
                return BaseObject != null ? DeviceBasedLadderElementValidationStates.Valid : DeviceBasedLadderElementValidationStates.UnknownObject;
            }
        }
    }
}
