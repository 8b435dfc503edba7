using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Helpers on sequences.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The items of the sequence but <paramref name="excluded"/>.
        /// </summary>
        public static IEnumerable<T> Exclude<T>(this IEnumerable<T> source, T excluded)
        {
            return source.Where(item => !EqualityComparer<T>.Default.Equals(item, excluded));
        }
    }
}
