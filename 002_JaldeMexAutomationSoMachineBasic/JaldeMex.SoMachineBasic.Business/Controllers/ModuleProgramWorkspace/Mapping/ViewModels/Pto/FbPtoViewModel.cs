/*
 * Exposes the parameters of a pulse train output motion block as typed properties. Each property
 * reads and writes the block parameter of the same title through the base class. The constructor
 * hands the base a sequence of the project's motion task tables.
 */
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto
{
    /// <summary>
    /// The settings of a motion block of a pulse train output, one property per parameter title
    /// of <see cref="Entities.PLCObjects.FunctionBlocks.Pto.Constants.ParameterNames"/>; a kind
    /// shows only the ones it has.
    /// </summary>
    public class FbPtoViewModel : FbPtoViewModelBase
    {
        public FbPtoViewModel(IFunctionBlock functionBlock)
            : base(functionBlock, MotionTaskTables())
        {
        }

        public int Axis
        {
            // Each key string is the title of the block parameter it reads, so it must match that
            // title exactly.
            get { return GetValueOrDefault<int>("Axis"); }
            set { SetValueIfAny("Axis", value); }
        }

        public int Position
        {
            get { return GetValueOrDefault<int>("Position"); }
            set { SetValueIfAny("Position", value); }
        }

        public int Distance
        {
            get { return GetValueOrDefault<int>("Distance"); }
            set { SetValueIfAny("Distance", value); }
        }

        public int Velocity
        {
            get { return GetValueOrDefault<int>("Velocity"); }
            set { SetValueIfAny("Velocity", value); }
        }

        public int Acceleration
        {
            get { return GetValueOrDefault<int>("Acceleration"); }
            set { SetValueIfAny("Acceleration", value); }
        }

        public int Deceleration
        {
            get { return GetValueOrDefault<int>("Deceleration"); }
            set { SetValueIfAny("Deceleration", value); }
        }

        public int Direction
        {
            get { return GetValueOrDefault<int>("Direction"); }
            set { SetValueIfAny("Direction", value); }
        }

        public int BufferMode
        {
            get { return GetValueOrDefault<int>("BufferMode"); }
            set { SetValueIfAny("BufferMode", value); }
        }

        public HomeMode HomeMode
        {
            get { return GetValueOrDefault<HomeMode>("HomeMode"); }
            set { SetValueIfAny("HomeMode", value); }
        }

        public int ParameterNumber
        {
            get { return GetValueOrDefault<int>("ParameterNumber"); }
            set { SetValueIfAny("ParameterNumber", value); }
        }

        /// <summary>The motion task tables of the project, read again at each check.</summary>
        private static IEnumerable<MotionTaskTable> MotionTaskTables()
        {
            foreach (var table in SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MotionTaskTables)
            {
                yield return table;
            }
        }
    }
}
