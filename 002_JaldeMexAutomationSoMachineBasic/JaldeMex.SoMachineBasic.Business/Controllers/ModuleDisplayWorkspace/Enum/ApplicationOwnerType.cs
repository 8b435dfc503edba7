/*
 * Lists the kinds of owner that items of the display application can be tagged with.
 * ButtonTextProperty, DisplayMessage and the page and footer code store one of these to tell where
 * an item or message belongs.
 */
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum
{
    /// <summary>
    /// What owns an item of the display application: pages, buttons, actions and tree nodes.
    /// </summary>
    public enum ApplicationOwnerType
    {
        AddOnModulesSettingPage,
        AlarmCheckButton,
        AlarmHelpPopup,
        Application,
        ApplicationPage,
        BUTTON_CP_COMM_INIT,
        BUTTON_DEFAULT_COMPLETE,
        BUTTON_DEFAULT_ERROR,
        ComPrivateSettingPage,
        DISPLAY_TREE_ELEMENT,
        DeviceManagementPage,
        DisplayControlSwitchModeAction,
        DisplayGoToPageAction,
        DisplayPage,
        DisplayPageElementsSection,
        DisplayPageSectionRoot,
        DisplaySwitchModeAction,
        DisplayTreeRoot,
        ElementsHeader,
        Error,
        EthPrivateSettingPage,
        F1,
        F2,
        Frame,
        HMI,
        Language,
        MenuPage,
        MonitorAutoScaleY,
        MonitorShowDigitalValues,
        MonitorShowLegend,
        NavigationStuffPage,
        OperatingApplication,
        PAGE,
        /// <summary>
        /// This value is separate from PAGE above. DisplayMessage uses this one as its default
        /// owner.
        /// </summary>
        Page,
        PasswordManagemenButton,
        Presenter,
        ProgramButton,
        ProgramDisplayPage,
        /// <summary>
        /// R1 to R4 tag the four footer button captions built by FooterViewModel.
        /// </summary>
        R1,
        R2,
        R3,
        R4,
        ToggleGesturesButton
    }
}
