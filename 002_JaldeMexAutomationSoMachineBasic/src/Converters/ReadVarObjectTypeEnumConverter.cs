namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Shows the object types of the ReadVarBasic function block with the FbReadVarObjectType* texts.
    /// </summary>
    public class ReadVarObjectTypeEnumConverter : ComObjectTypeEnumConverterBase
    {
        protected override string ResourcePrefix
        {
            get { return "FbReadVarObjectType"; }
        }
    }
}
