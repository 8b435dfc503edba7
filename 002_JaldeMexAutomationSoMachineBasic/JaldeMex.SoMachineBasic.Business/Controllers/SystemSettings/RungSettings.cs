namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// The fixed heights of a rung around its ladder or IL editor.
    /// </summary>
    public static class RungSettings
    {
        /// <summary>
        /// Height of the rung header (index, name and comment bar).
        /// </summary>
        public const double RungHeaderSize = 30;

        /// <summary>
        /// Height of everything in a rung but its ladder or IL editor (header and footer).
        /// </summary>
        public const double RungSizeWithoutLadderOrIL = 40;
    }
}
