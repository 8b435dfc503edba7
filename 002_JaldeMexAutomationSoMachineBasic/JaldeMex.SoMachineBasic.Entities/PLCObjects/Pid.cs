namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A PID controller %PIDi: its set point, gains (Kp in hundredths, Ti and Td in tenths of a
    /// second) and output limits, all in the controller's 0-10000 scale.
    /// </summary>
    public class Pid : BasePlcObject
    {
        public const int Scale = 10000;

        public Pid(int index)
        {
            Index = index;
            Address = "%PID" + index;
            Kp = 100;
            OutputMax = Scale;
        }

        public int SetPoint { get; set; }

        public int Kp { get; set; }

        public int Ti { get; set; }

        public int Td { get; set; }

        public int OutputMin { get; set; }

        public int OutputMax { get; set; }

        public override bool IsObjectByDefault()
        {
            return base.IsObjectByDefault() && SetPoint == 0 && Kp == 100 && Ti == 0 && Td == 0 && OutputMin == 0 && OutputMax == Scale;
        }
    }
}
