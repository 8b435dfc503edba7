namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.Constants
{
    /// <summary>
    /// The titles shown for the parameters of the pulse train motion blocks, one constant per
    /// parameter property (the constant's name is the property's name).
    /// </summary>
    public static class ParameterNames
    {
        public const string Axis = "Axis";
        public const string Position = "Position";
        public const string Distance = "Distance";
        public const string Velocity = "Velocity";
        public const string Acceleration = "Acceleration";
        public const string Deceleration = "Deceleration";
        public const string Direction = "Direction";
        public const string BufferMode = "Buffer mode";
        public const string HomeMode = "Homing mode";
        public const string ParameterNumber = "Parameter number";
    }
}
