namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// The templates a display page is made from.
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
        BarGraph,
        BargraphControlTable,
        COMM_ERROR,
        DoubleBarGraph,
        MenuPage,
        Monitor,
        PackagedAlarmPage,
        PackagedSystemAlarmsPage,
        SystemAlarmPage,
        VuMeter
    }
}
