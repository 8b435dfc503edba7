using System;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A row of the constants grid: the value of a %KW (16 bits), %KD (32 bits) or %KF (float)
    /// written in decimal, hexadecimal, binary or ASCII (one character a byte, high byte first);
    /// editing any of them edits the value, which must fit the constant.
    /// </summary>
    public class ConstantWordViewModel : DataConfigurationViewModelBase<ConstantWord>
    {
        private static readonly string[] Representations = { "Value", "DecimalValue", "HexaValue", "BinaryValue", "AsciiValue", "FloatValue", "StringValue" };

        public ConstantWordViewModel(ConstantWord constant)
            : base(constant)
        {
        }

        public string Value
        {
            get { return Get("Value", Object.Value ?? "0"); }
            set
            {
                Set("Value", value ?? string.Empty, Object.Value ?? "0");
                foreach (var name in Representations.Skip(1))
                {
                    OnPropertyChanged(name);
                }
            }
        }

        public long? DecimalValue
        {
            get { return Integer(); }
            set { if (value.HasValue) Value = value.Value.ToString(CultureInfo.InvariantCulture); }
        }

        public string HexaValue
        {
            get { var v = Integer(); return v.HasValue ? Unsigned(v.Value).ToString(Bits == 16 ? "X4" : "X8") : null; }
            set { SetRaw(value, 16); }
        }

        public string BinaryValue
        {
            get { var v = Integer(); return v.HasValue ? Convert.ToString(Unsigned(v.Value), 2).PadLeft(Bits, '0') : null; }
            set { SetRaw(value, 2); }
        }

        /// <summary>The bytes of the value as characters; a byte that is not printable shows as '.'.</summary>
        public string AsciiValue
        {
            get
            {
                var v = Integer();
                if (!v.HasValue) return null;
                var raw = Unsigned(v.Value);
                return new string(Enumerable.Range(0, Bits / 8).Reverse()
                    .Select(i => (char)((raw >> (8 * i)) & 0xFF)).Select(c => c >= ' ' && c < 127 ? c : '.').ToArray());
            }
            set
            {
                var text = value ?? string.Empty;
                if (text.Length > Bits / 8 || text.Any(c => c > 255))
                {
                    Value = text;
                    return;
                }
                long raw = text.Aggregate(0L, (acc, c) => (acc << 8) | c) << (8 * (Bits / 8 - text.Length));
                Value = Signed(raw).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The characters of the value in the order the string assistant writes them, low byte
        /// first ("AB" is 16#4241); a shorter text is padded with zero bytes.
        /// </summary>
        public string StringValue
        {
            get { var ascii = AsciiValue; return ascii == null ? null : new string(ascii.Reverse().ToArray()); }
            set
            {
                var text = value ?? string.Empty;
                AsciiValue = text.Length > Bits / 8 ? text : new string(text.PadRight(Bits / 8, '\0').Reverse().ToArray());
            }
        }

        public float? FloatValue
        {
            get
            {
                float f;
                return IsFloat && float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : (float?)null;
            }
            set { if (value.HasValue) Value = value.Value.ToString("R", CultureInfo.InvariantCulture); }
        }

        private bool IsFloat
        {
            get { return Address != null && Address.StartsWith("%KF", StringComparison.OrdinalIgnoreCase); }
        }

        private int Bits
        {
            get { return Address != null && Address.StartsWith("%KW", StringComparison.OrdinalIgnoreCase) ? 16 : 32; }
        }

        protected override string Validate(string propertyName)
        {
            if (propertyName.Length > 0 && !Representations.Contains(propertyName))
            {
                return null;
            }
            if (IsFloat)
            {
                return FloatValue.HasValue ? null : string.Format("{0} is not a real number.", Value);
            }
            return Integer().HasValue ? null : string.Format("{0} must be an integer of {1} bits.", Value, Bits);
        }

        protected override void Store()
        {
            base.Store();
            Object.Value = Value;
        }

        protected override void CopyConfiguration(DataConfigurationViewModelBase<ConstantWord> source)
        {
            Value = ((ConstantWordViewModel)source).Value;
        }

        public override bool HasCopyableConfiguration
        {
            get { return true; }
        }

        /// <summary>The value when it is an integer within the constant's range, else null.</summary>
        private long? Integer()
        {
            long v;
            var limit = 1L << (Bits - 1);
            return !IsFloat && long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) && v >= -limit && v < limit
                ? v
                : (long?)null;
        }

        private long Unsigned(long value)
        {
            return value & ((1L << Bits) - 1);
        }

        private long Signed(long raw)
        {
            return raw >= 1L << (Bits - 1) ? raw - (1L << Bits) : raw;
        }

        /// <summary>Takes the digits in that base as the constant's bits; other text is kept as an invalid value.</summary>
        private void SetRaw(string text, int radix)
        {
            try
            {
                var raw = Convert.ToInt64(text, radix);
                Value = raw >= 0 && raw < 1L << Bits ? Signed(raw).ToString(CultureInfo.InvariantCulture) : text;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
            {
                Value = text;
            }
        }
    }
}
