using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A setting of a function block: an integer within a range, or one of the allowed values of
    /// an enumeration.
    /// </summary>
    public class FunctionBlockParameter : FbParameterElementBase, IFunctionBlockParameterElement
    {
        public FunctionBlockParameter(string id, int defaultValue, int minimum, int maximum, AccessRight onlineAccessRight)
        {
            Id = id;
            DefaultValue = defaultValue;
            Value = defaultValue;
            Minimum = minimum;
            Maximum = maximum;
            OnlineAccessRight = onlineAccessRight;
            OfflineAccessRight = AccessRight.IN;
        }

        public FunctionBlockParameter(string id, Enum defaultValue, IEnumerable<Enum> allowedValues, AccessRight onlineAccessRight)
        {
            Id = id;
            DefaultValue = defaultValue;
            Value = defaultValue;
            AllowedValues = allowedValues.Cast<object>().ToList();
            OnlineAccessRight = onlineAccessRight;
            OfflineAccessRight = AccessRight.IN;
        }

        public string Id { get; private set; }

        public override string VisibleName
        {
            get { return Id; }
        }

        public KindOfFunctionBlockElement KindOf
        {
            get { return KindOfFunctionBlockElement.Parameter; }
        }

        /// <summary>An enumeration is compiled as an INT, a number as the smallest type holding its range.</summary>
        public override string CompiledType
        {
            get { return IsEnumeration || (Minimum >= short.MinValue && Maximum <= short.MaxValue) ? "INT" : "DINT"; }
        }

        public bool IsEnumeration
        {
            get { return AllowedValues != null; }
        }

        public IList<object> AllowedValues { get; private set; }

        public int Minimum { get; private set; }

        public int Maximum { get; private set; }

        public AccessRight OnlineAccessRight { get; private set; }

        /// <summary>Settings of a block are set by the program: IN unless told otherwise.</summary>
        public AccessRight OfflineAccessRight { get; set; }

        public bool IsRuntime
        {
            get { return OnlineAccessRight != AccessRight.NotAccessible; }
        }

        /// <summary>A parameter reads as its online value when one was read, else as its configured value.</summary>
        public override string ToString()
        {
            return Convert.ToString(RuntimeValue ?? Value, System.Globalization.CultureInfo.CurrentCulture);
        }

        public string ValuePropertyName
        {
            get { return Id; }
        }

        public object DefaultValue { get; private set; }

        public object Value { get; set; }

        public string Check(object value)
        {
            if (IsEnumeration)
            {
                return AllowedValues.Contains(value) ? null : string.Format("{0} is not an allowed {1}.", value, Id);
            }
            if (!(value is int) || (int)value < Minimum || (int)value > Maximum)
            {
                return string.Format("{0} must be between {1} and {2}.", Id, Minimum, Maximum);
            }
            return null;
        }
    }
}
