using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// An operand of a program element shown online: its text and the PLC object read for it (a
    /// bit of a word is read through its word).
    /// </summary>
    public class MonitoredObjectViewModel
    {
        public MonitoredObjectViewModel(string expression, PlcObjects plcObjects)
        {
            Expression = (expression ?? string.Empty).Trim();
            OperandVariable = new OperandVariable(Expression);
            // A bit of a word is read through its word, a bit string or a table through its first object.
            string address = OperandTypeHelpers.IsBitExtraction(Expression)
                ? Expression.Substring(0, Expression.LastIndexOf(":X", StringComparison.OrdinalIgnoreCase))
                : OperandVariable.RangeType == OperandRangeType.BitString || OperandVariable.RangeType == OperandRangeType.Table
                    ? Expression.Substring(0, Expression.LastIndexOf(':'))
                    : Expression;
            BaseObject = plcObjects == null || IsConstant ? null : plcObjects.GetPlcObject(address, false, true);
        }

        public string Expression { get; private set; }

        /// <summary>The operand with the kind of memory range it names.</summary>
        public OperandVariable OperandVariable { get; private set; }

        /// <summary>Only an operand that reads an object of the project has a value to monitor.</summary>
        public bool IsMonitored
        {
            get { return BaseObject != null; }
        }

        /// <summary>The forcing state of the object; NotForced for an object that cannot be forced.</summary>
        public ForceIoEnum Force
        {
            get
            {
                var forcable = BaseObject as IForcableValue;
                return forcable != null ? forcable.Force : ForceIoEnum.NotForced;
            }
        }

        /// <summary>The PLC object read for the operand, or null for a constant or an unknown one.</summary>
        public BasePlcObject BaseObject { get; private set; }

        /// <summary>The operand as shown: the symbol of its object when it has one.</summary>
        public string DisplayedExpression
        {
            get { return BaseObject != null && !string.IsNullOrEmpty(BaseObject.Symbol) && BaseObject.Address == Expression ? BaseObject.Symbol : Expression; }
        }

        /// <summary>An immediate value (12, -3, 16#FF) or a constant (%KW...), never written online.</summary>
        public bool IsConstant
        {
            get { return Expression.Length > 0 && !WatchListHelper.IsValueEditableInWatchList(Expression); }
        }

        /// <summary>A bit: of a word (%MW0:X3), of the memory or the I/O, or a step.</summary>
        public bool IsDigital
        {
            get
            {
                var forcable = BaseObject as IForcableObject;
                return OperandTypeHelpers.IsBitExtraction(Expression) || BaseObject is IWritableValue<bool>
                    || BaseObject is GrafcetStep || (forcable != null && forcable.CanForce);
            }
        }

        /// <summary>A member of a function block whose value is one of a list (a timer's base...).</summary>
        public bool IsFbEnumeration
        {
            get
            {
                var parameter = Parameter;
                return parameter != null && parameter.IsEnumeration;
            }
        }

        /// <summary>A numeric value that is neither a constant, a bit nor an enumeration.</summary>
        public bool IsAnalog
        {
            get { return !IsConstant && !IsDigital && !IsFbEnumeration; }
        }

        /// <summary>
        /// The binding path of the value: "BaseObject.Member" for a member of an object,
        /// "BaseObject.Value" for the object itself, "DisplayedExpression" without an object.
        /// </summary>
        public string ValueBindingName
        {
            get
            {
                if (BaseObject == null)
                {
                    // Without an object (a constant) the operand's own text is shown.
                    return "DisplayedExpression";
                }
                string member = Member;
                return member == null ? "BaseObject.Value" : "BaseObject." + member;
            }
        }

        private string Member
        {
            get
            {
                if (BaseObject == null || string.IsNullOrEmpty(BaseObject.Address) || Expression.Length <= BaseObject.Address.Length + 1
                    || !Expression.StartsWith(BaseObject.Address + ".", StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }

                // The member as the object names the property that holds it online (%TM1.PRESET is the
                // timer's RuntimePreset), else as the object names it.
                var member = Expression.Substring(BaseObject.Address.Length + 1);
                return WatchListHelper.GetMemberPropertyName(BaseObject, member);
            }
        }

        private IFunctionBlockParameterElement Parameter
        {
            get
            {
                var block = BaseObject as IFunctionBlock;
                string member = Member;
                return block == null || member == null
                    ? null
                    : block.Parameters.OfType<IFunctionBlockParameterElement>().FirstOrDefault(p => string.Equals(p.VisibleName, member, StringComparison.OrdinalIgnoreCase));
            }
        }
    }
}
