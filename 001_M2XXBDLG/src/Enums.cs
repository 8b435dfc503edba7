/// <summary>
/// Direction of a cartridge's ports. CartridgeConf sets NONE, DIN, DOUT and DIN_DOUT from the
/// device description; the status dialog tests the other members.
/// </summary>
enum CARTRIDGE_PORT_DIRECTION
{
    NONE,
    DIN,
    DOUT,
    DIN_DOUT,
    INPUT,
    OUTPUT,
    INOUT,
    IN_OUT,
    ANALOG_IN,
    CARTRIDGE_DIRECTION_INPUT,
    CARTRIDGE_DIRECTION_OUTPUT,
    CARTRIDGE_DIRECTION_INPUT_OUTPUT
}

/// <summary>
/// Kind of cartridge. CartridgeConf sets NONE, SERIAL, DIGITAL and the TRANSISTOR_* members; the
/// status dialog lays out and refreshes the other kinds.
/// </summary>
enum CARTRIDGE_TYPE
{
    NONE,
    SERIAL,
    DIGITAL,
    TRANSISTOR_SINK,
    TRANSISTOR_SOURCE,
    TRANSISTOR_SINK_SOURCE,
    CARTRIDGE_ANALOG,
    CARTRIDGE_DISCRETE,
    M2500_R_IN,
    M2500_DIO,
    RTDCARTRIDGE,
    M1KCARTRIDGE,
    ACO820CARTRIDGE,
    DCHUBCARTRIDGE,
    DCSATCARTRIDGE
}

/// <summary>
/// Where an I/O point lives: the CPU, a cartridge or an expansion module (SelectedOutput), and
/// which analog input the analog inputs window edits.
/// </summary>
enum DEV_TYPE
{
    CPU,
    CARTRIDGE,
    IOMODULE,
    SIM_NATIVE_ANALOG_INPUT,
    SIM_CARTRIDGE_ANALOG_INPUT
}

/// <summary>
/// Simulator state. STARTING_FROM_XML makes the first output refresh delete the hardware
/// configuration file it was started with and move on to STARTED_FROM_XML; in stRUN the
/// companion windows follow the status dialog's window state.
/// </summary>
enum SIM_STATES
{
    STARTING_FROM_XML,
    STARTED_FROM_XML,
    stRUN
}
