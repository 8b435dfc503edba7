namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    public class DigitalOutput : IoObject
    {
        public override bool CanForce
        {
            get { return true; }
        }

        /// <summary>
        /// The value the output takes when the controller stops.
        /// </summary>
        public bool FallbackValue { get; set; }

        /// <summary>
        /// The output reports the alarm state of the controller.
        /// </summary>
        public bool StatusAlarm { get; set; }
    }
}
