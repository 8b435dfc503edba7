using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{

    /// <summary>
    /// The text that stands for an enum member where its name can't be used.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }
}
