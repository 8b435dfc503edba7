using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A discrete I/O that a counter or pulse generator takes for itself; it stays available while
    /// nothing but that owner uses it.
    /// </summary>
    public abstract class AssignedIo
    {
        protected AssignedIo(string address, string usageDescription)
        {
            Address = address;
            UsageDescription = usageDescription;
        }

        public string Address { get; private set; }

        /// <summary>
        /// The usage text of the owner (for example "%HSC0"), as it stands in the I/O's usages.
        /// </summary>
        public string UsageDescription { get; private set; }

        public bool IsAvailable
        {
            get
            {
                var io = GetDiscretIo();
                return io == null || io.Usages.All(u => u.Equals(UsageDescription));
            }
        }

        /// <summary>
        /// The discrete I/O of the project at this address, or null.
        /// </summary>
        public IoObject GetDiscretIo()
        {
            return SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(Address, false, false) as IoObject;
        }
    }
}
