namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Shows the object types of the WriteVarBasic function block with the FbWriteVarObjectType* texts.
    /// </summary>
    public class WriteVarObjectTypeEnumConverter : ComObjectTypeEnumConverterBase
    {
        protected override string ResourcePrefix
        {
            get { return "FbWriteVarObjectType"; }
        }
    }
}
