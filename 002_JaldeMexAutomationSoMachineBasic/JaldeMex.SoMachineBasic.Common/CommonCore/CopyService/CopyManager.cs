/*
 * Routes the application's clipboard commands to whichever registered copy service is active and
 * able. Each Can method asks whether any service qualifies, and each action runs the first
 * qualifying service in registration order. A service registered earlier therefore wins when two
 * are active at once.
 */
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService
{
    /// <summary>
    /// Hands the application's Copy, Cut and Paste commands to the active copy service that can
    /// take them.
    /// </summary>
    public static class CopyManager
    {
        private static readonly List<ICopyService> _copyServices = new List<ICopyService>();

        public static void AddCopyService(ICopyService copyService)
        {
            // Null and already registered services are ignored, so registering twice does not make
            // a service act twice.
            if (copyService != null && !_copyServices.Contains(copyService))
            {
                _copyServices.Add(copyService);
            }
        }

        public static bool CanCopy()
        {
            return _copyServices.Any(s => s.IsActive && s.CanCopy());
        }

        public static void Copy()
        {
            var service = _copyServices.FirstOrDefault(s => s.IsActive && s.CanCopy());
            // With no qualifying service the call does nothing; the same holds for Cut and Paste
            // below.
            if (service != null) service.Copy();
        }

        public static bool CanCut()
        {
            return _copyServices.Any(s => s.IsActive && s.CanCut());
        }

        public static void Cut()
        {
            var service = _copyServices.FirstOrDefault(s => s.IsActive && s.CanCut());
            if (service != null) service.Cut();
        }

        public static bool CanPaste()
        {
            return _copyServices.Any(s => s.IsActive && s.CanPaste());
        }

        public static void Paste()
        {
            var service = _copyServices.FirstOrDefault(s => s.IsActive && s.CanPaste());
            if (service != null) service.Paste();
        }
    }
}
