namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Shows the object types of the WriteReadVarBasic function block with the FbWriteReadVarObjectType* texts.
    /// </summary>
    public class WriteReadVarObjectTypeEnumConverter : ComObjectTypeEnumConverterBase
    {
        protected override string ResourcePrefix
        {
            get { return "FbWriteReadVarObjectType"; }
        }
    }
}
