using System;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop
{
    /// <summary>
    /// Sorts a dragged address: function block instances (%TM, %C, %R, %DR, %SCH, %FC, %HSC,
    /// %PLS, %PWM, %PTO, %FREQGEN, %MSG, %SBR, %SC) are placed as blocks; bits and words of
    /// memory, system, constants and I/O are given to elements. Any other text drags nothing.
    /// </summary>
    public class DragAndDropService : IDragAndDropService
    {
        private static readonly string[] FunctionBlockPrefixes = { "%TM", "%C", "%R", "%DR", "%SCH", "%FC", "%HSC", "%PLS", "%PWM", "%PTO", "%FREQGEN", "%MSG", "%SBR", "%SC" };
        private static readonly string[] ConfigurationPrefixes = { "%M", "%MW", "%MD", "%MF", "%S", "%SW", "%KW", "%KD", "%KF", "%I", "%Q", "%IW", "%QW", "%X", "%IWM", "%QWM" };

        public string DraggedAddress { get; private set; }

        public bool IsDraggingConfiguration { get; private set; }

        public bool IsDraggingFunctionBlock { get; private set; }

        public DragAndDropState DragAndDropState { get; set; }

        public void InitializeDragObject(string address)
        {
            EndDrag();
            var prefix = Prefix(address);
            if (prefix == null)
            {
                return;
            }
            IsDraggingFunctionBlock = FunctionBlockPrefixes.Contains(prefix, StringComparer.OrdinalIgnoreCase);
            IsDraggingConfiguration = !IsDraggingFunctionBlock && ConfigurationPrefixes.Contains(prefix, StringComparer.OrdinalIgnoreCase);
            if (IsDraggingFunctionBlock || IsDraggingConfiguration)
            {
                DraggedAddress = address;
                DragAndDropState = DragAndDropState.CanDrag;
            }
        }

        public void EndDrag()
        {
            DraggedAddress = null;
            IsDraggingConfiguration = false;
            IsDraggingFunctionBlock = false;
            DragAndDropState = DragAndDropState.InitialState;
        }

        /// <summary>
        /// "%TM" for "%TM3", "%IW" for "%IW0.2"; null when the text is not "%" letters digits.
        /// </summary>
        private static string Prefix(string address)
        {
            if (string.IsNullOrEmpty(address) || address[0] != '%')
            {
                return null;
            }
            int i = 1;
            while (i < address.Length && char.IsLetter(address[i]))
            {
                i++;
            }
            return i > 1 && i < address.Length && char.IsDigit(address[i]) ? address.Substring(0, i) : null;
        }
    }
}
