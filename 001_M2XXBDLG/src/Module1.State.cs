/// <summary>
/// The managed state of Module1 that the built files use. Module1.cs, the native half, is left
/// out of the build; this part joins it as a partial of the same class.
/// </summary>
internal unsafe partial class Module1
{
    internal static SIM_STATES simulatorState;

    /// <summary>
    /// CPU digital input and output counts, set by CpuConfiguration.
    /// </summary>
    internal static byte i_max;
    internal static byte o_max;
}
