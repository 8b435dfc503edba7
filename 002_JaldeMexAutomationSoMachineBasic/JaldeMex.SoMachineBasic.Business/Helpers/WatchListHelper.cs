using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// What the watch lists and the online toolbars share: the addresses the controller refused,
    /// and which expressions may be given a value.
    /// </summary>
    public class WatchListHelper
    {
        private static readonly WatchListHelper _instance = new WatchListHelper();

        private WatchListHelper()
        {
            InvalidAddress = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        public static WatchListHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Addresses the controller does not hold: no value is shown or written for them.
        /// </summary>
        public ICollection<string> InvalidAddress { get; private set; }

        /// <summary>
        /// A value may be typed for an object of the memory or the I/O, not for an immediate
        /// value (12, -3, 16#FF) nor a constant (%KW, %KD, %KF), which the program cannot change.
        /// </summary>
        public static bool IsValueEditableInWatchList(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression))
            {
                return false;
            }

            string text = expression.Trim();
            if (char.IsDigit(text[0]) || text[0] == '-' || text[0] == '+')
            {
                return false;
            }

            return !text.StartsWith("%K", StringComparison.OrdinalIgnoreCase);
        }
    }
}
