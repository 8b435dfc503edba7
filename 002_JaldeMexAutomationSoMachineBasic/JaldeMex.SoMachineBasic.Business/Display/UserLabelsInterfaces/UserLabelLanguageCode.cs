namespace JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces
{
    /// <summary>
    /// The languages the user labels can be translated into.
    /// </summary>
    public enum UserLabelLanguageCode
    {
        EN,
        FR,
        DE,
        ES,
        IT,
        PT,
        ZH
    }
}
