using System;
using System.Collections;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Project
{
    /// <summary>
    /// Checks on a project's content.
    /// </summary>
    public static class ProjectDescriptorUtils
    {
        /// <summary>
        /// True when a step of any chart of the project, other than <paramref name="exceptPou"/>, has that number.
        /// </summary>
        public static bool IsExistingGrafcetStep(ProjectDescriptor project, int stepNumber, GrafcetStepPou exceptPou)
        {
            return project.SoftwareConfiguration.Pous.OfType<GrafcetPou>()
                .SelectMany(c => c.Elements.OfType<GrafcetNodeStep>())
                .Any(s => s.StepIlLadderPou != exceptPou && s.StepIlLadderPou.StepNumber == stepNumber);
        }

        /// <summary>
        /// True when the number names a step bit of the project that the CPU has (0 to GrafcetBitsMax - 1).
        /// </summary>
        public static bool IsValidGrafcetStep(ProjectDescriptor project, int stepNumber)
        {
            int max = project.SoftwareConfiguration.GrafcetSteps.Count;
            var plc = project.HardwareConfiguration == null ? null : project.HardwareConfiguration.Plc;
            if (plc != null && plc.Cpu != null && plc.Cpu.TechnicalConfiguration != null)
            {
                max = System.Math.Min(max, plc.Cpu.TechnicalConfiguration.GrafcetBitsMax);
            }
            return stepNumber >= 0 && stepNumber < max;
        }
    

        /// <summary>
        /// What a download writes into the controller, copied from the project: its name and
        /// functional level, the controller reference and task limits, the references of the cartridges
        /// and expansion modules, the tasks and POUs (each in
        /// its task's list), the events of the controller's inputs and counter thresholds, the
        /// display application and the protection of the application.
        /// </summary>
        public static ProjectDescriptor CopyApplication(ProjectDescriptor project)
        {
            var copy = new ProjectDescriptor { Name = project.Name, ManagementLevel = project.ManagementLevel };
            copy.HardwareConfiguration.ControllerReference = project.HardwareConfiguration.ControllerReference;
            copy.HardwareConfiguration.MinimumFastTaskPeriod = project.HardwareConfiguration.MinimumFastTaskPeriod;
            copy.HardwareConfiguration.MaximumTaskPeriod = project.HardwareConfiguration.MaximumTaskPeriod;
            SoftwareConfiguration software = project.SoftwareConfiguration;
            copy.SoftwareConfiguration.MastTask.CopyFrom(software.MastTask);
            copy.SoftwareConfiguration.FastTask.CopyFrom(software.FastTask);
            copy.SoftwareConfiguration.FastTask.SubroutineNumber = software.FastTask.SubroutineNumber;
            foreach (TaskEntity task in software.EventTasks)
            {
                copy.SoftwareConfiguration.EventTasks.Add(task.Clone());
            }

            IList[] lists = { software.MastPous, software.PeriodicPous, software.EventPous, software.FreePous, software.UserFunctionPous, software.UserFunctionBlockPous };
            SoftwareConfiguration target = copy.SoftwareConfiguration;
            IList[] copyLists = { target.MastPous, target.PeriodicPous, target.EventPous, target.FreePous, target.UserFunctionPous, target.UserFunctionBlockPous };
            foreach (PouBase pou in software.Pous)
            {
                int list = Array.FindIndex(lists, l => l.Contains(pou));
                (list < 0 ? target.Pous : copyLists[list]).Add(pou.ClonePou());
            }

            PlcEntity plc = project.HardwareConfiguration.Plc;
            copy.HardwareConfiguration.Plc.Cartridge1 = plc.Cartridge1 == null ? null : new CartridgeObject(plc.Cartridge1.Reference);
            copy.HardwareConfiguration.Plc.Cartridge2 = plc.Cartridge2 == null ? null : new CartridgeObject(plc.Cartridge2.Reference);
            foreach (ModuleExtensionObject module in plc.Extensions)
            {
                copy.HardwareConfiguration.Plc.Extensions.Add(new ModuleExtensionObject { Reference = module.Reference });
            }

            CpuDeviceObject cpu = plc.Cpu;
            if (cpu != null)
            {
                // The events that run subroutines, as the program tree reads them on the controller's inputs and counter thresholds.
                var events = new CpuDeviceObject();
                foreach (DigitalInput input in cpu.DigitalInputs)
                {
                    events.DigitalInputs.Add(new DigitalInput { Address = input.Address, Deactivation = input.Deactivation, SubroutineNumber = input.SubroutineNumber });
                }
                foreach (HighSpeedCounter counter in cpu.HighSpeedCounters)
                {
                    var copied = new HighSpeedCounter { Address = counter.Address };
                    foreach (Threshold threshold in counter.Thresholds)
                    {
                        copied.Thresholds.Add(new Threshold { Index = threshold.Index, ThresholdType = threshold.ThresholdType, SubroutineNumber = threshold.SubroutineNumber });
                    }
                    events.HighSpeedCounters.Add(copied);
                }
                copy.HardwareConfiguration.Plc.Cpu = events;
            }

            copy.DisplayConfiguration.Load(project.DisplayConfiguration);
            ApplicationProtection protection = project.GlobalProperties.ApplicationProtection;
            copy.GlobalProperties.ApplicationProtection = new ApplicationProtection
            {
                Active = protection.Active,
                DownloadActive = protection.DownloadActive,
                PasswordHash = protection.PasswordHash,
                DownloadPasswordHash = protection.DownloadPasswordHash
            };
            return copy;
        }
    }
}
