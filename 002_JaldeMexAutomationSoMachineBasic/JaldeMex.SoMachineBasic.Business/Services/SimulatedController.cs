using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    /// <summary>
    /// The state of a controller simulated for ConnectionPollingService, the stand-in of the
    /// controller link: what a real controller would keep and answer.
    /// </summary>
    public class SimulatedController
    {
        public SimulatedController(string name, string reference)
        {
            Name = name;
            Reference = reference;
            FirmwareVersion = new Version(1, 0, 0, 0);
            State = PlcStates.Empty;
            HasRtc = true;
            BaudRate = 19200;
            MemoryBits = new bool[512];
            MemoryWords = new int[2000];
            Diagnostics = new List<string>();
            Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            ForcedBits = new Dictionary<string, ForceIoEnum>(StringComparer.OrdinalIgnoreCase);
            OnlineConfiguredObjects = new List<string>();
        }

        public string Name { get; private set; }

        public string Reference { get; private set; }

        /// <summary>
        /// Set for a controller reached on Ethernet; null for USB.
        /// </summary>
        public string IpAddress { get; set; }

        public string SubnetMask { get; set; }

        /// <summary>
        /// Set for a controller reached through a modem on a serial line; null otherwise.
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>The baud rate of the modem line; with PhoneNumber.</summary>
        public int BaudRate { get; set; }

        /// <summary>The command that initialises the modem; with PhoneNumber.</summary>
        public string InitializationString { get; set; }

        public string Gateway { get; set; }

        public Version FirmwareVersion { get; set; }

        public PlcStates State { get; set; }

        public bool HasRtc { get; set; }

        /// <summary>
        /// Difference between the controller clock and the PC clock.
        /// </summary>
        public TimeSpan ClockOffset { get; set; }

        /// <summary>
        /// Name of the application stored in the controller; null when empty.
        /// </summary>
        public string ApplicationName { get; set; }

        /// <summary>
        /// The application downloaded into the controller, with its protection; null when it holds
        /// none or only an application restored by name.
        /// </summary>
        public ProjectDescriptor Application { get; set; }

        /// <summary>The application kept in non-volatile memory (online changes included once backed up).</summary>
        public string BackupApplicationName { get; set; }

        /// <summary>The project metadata written with the application; null when none.</summary>
        public string Metadata { get; set; }

        public bool[] MemoryBits { get; private set; }

        public int[] MemoryWords { get; private set; }

        /// <summary>The values of the other objects (I/O, blocks' members) written online, by address.</summary>
        public Dictionary<string, string> Values { get; private set; }

        /// <summary>The I/O bits forced to 0 or 1, by address.</summary>
        public Dictionary<string, ForceIoEnum> ForcedBits { get; private set; }

        /// <summary>
        /// Messages of the controller's self-check.
        /// </summary>
        public List<string> Diagnostics { get; private set; }

        /// <summary>The addresses of the objects whose configuration was changed online.</summary>
        public List<string> OnlineConfiguredObjects { get; private set; }
    }
}
