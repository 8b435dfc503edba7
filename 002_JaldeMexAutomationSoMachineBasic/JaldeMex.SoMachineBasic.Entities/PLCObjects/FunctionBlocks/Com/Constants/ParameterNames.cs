namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.Constants
{
    /// <summary>
    /// The titles shown for the parameters of the communication blocks, one constant per
    /// parameter property (the constant's name is the property's name).
    /// </summary>
    public static class ParameterNames
    {
        public const string Link = "Link";
        public const string Id = "Slave ID";
        public const string Timeout = "Timeout (x100 ms)";
        public const string ObjType = "Object type";
        public const string FirstObj = "First object";
        public const string Quantity = "Quantity";
        public const string IndexData = "Index data";
        public const string FirstReadObj = "First object to read";
        public const string QuantityToRead = "Quantity to read";
        public const string IndexDataToRead = "Index of the data read";
        public const string FirstWriteObj = "First object to write";
        public const string QuantityToWrite = "Quantity to write";
        public const string IndexDataToWrite = "Index of the data to write";
    }
}
