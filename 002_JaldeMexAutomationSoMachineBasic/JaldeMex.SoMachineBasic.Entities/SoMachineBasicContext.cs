using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{

    /// <summary>
    /// The one context of the running application: its settings, the open project and the PLC
    /// objects of that project.
    /// </summary>
    public class SoMachineBasicContext : ISoMachineBasicContext
    {
        private static readonly SoMachineBasicContext _instance = new SoMachineBasicContext();

        private SoMachineBasicContext()
        {
            ApplicationContext = new ApplicationContext();
            CurrentProject = new ProjectDescriptor();
            PlcObjects = new PlcObjects(this);
        }

        public static SoMachineBasicContext Instance
        {
            get { return _instance; }
        }

        public IApplicationContext ApplicationContext { get; private set; }

        public ProjectDescriptor CurrentProject { get; set; }

        public PlcObjects PlcObjects { get; private set; }
    }
}
