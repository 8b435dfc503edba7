using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// The escape pairs of an IL line that were replaced by placeholders, to put them back.
    /// </summary>
    public class ConvertedExpression
    {
        private readonly IDictionary<string, string> _pairs = new Dictionary<string, string>();

        internal void Add(string placeholder, string pair)
        {
            _pairs.Add(placeholder, pair);
        }

        /// <summary>
        /// Puts the original pairs back in place of their placeholders.
        /// </summary>
        public string ConvertBackTwoCharsIntoGuid(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            foreach (KeyValuePair<string, string> pair in _pairs)
            {
                text = text.Replace(pair.Key, pair.Value);
            }
            return text;
        }

        public string[] ConvertBackTwoCharsIntoGuid(IEnumerable<string> texts)
        {
            return texts.Select(ConvertBackTwoCharsIntoGuid).ToArray();
        }
    }
}
