namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    /// <summary>
    /// The templates a display page is made from; the page tree's names of the menu, monitor,
    /// bar graph and control table templates stand for the same values.
    /// </summary>
    public enum TemplateType
    {
        None,
        TEMPLATE_MENU,
        TEMPLATE_KEYPAD,
        TEMPLATE_MONITOR,
        TEMPLATE_BAR_GRAPH,
        TEMPLATE_CONTROL_TABLE,
        TEMPLATE_REPORT,
        TEMPLATE_RICHXY_INIT,
        TEMPLATE_RICHXY_FINISH,
        Alarm,
        AlarmPage,
        COMM_ERROR,
        DoubleBarGraph,
        PackagedAlarmPage,
        PackagedSystemAlarmsPage,
        SystemAlarmPage,
        VuMeter,
        BarGraph = TEMPLATE_BAR_GRAPH,
        BargraphControlTable = TEMPLATE_CONTROL_TABLE,
        MenuPage = TEMPLATE_MENU,
        Monitor = TEMPLATE_MONITOR
    }
}
