using System;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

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

        private static readonly string[] BitPrefixes = { "%M", "%I", "%Q", "%S", "%X" };

        private DeviceBasedLadderElementViewModel _previewElement;
        private string _previousDescriptor;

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

        /// <summary>
        /// Only a bit (%M, %I, %Q, %S, %X, or a bit of a word such as %MW0.3) fits a contact or
        /// coil.
        /// </summary>
        public void BeginPreviewDropConfiguration(DeviceBasedLadderElementViewModel element)
        {
            EndPreviewDropConfiguration(false);
            var prefix = Prefix(DraggedAddress);
            var isBit = prefix != null && (BitPrefixes.Contains(prefix, StringComparer.OrdinalIgnoreCase) || DraggedAddress.Contains("."));
            if (!IsDraggingConfiguration || element == null || !isBit || !(element.IsContact || element.IsCoil))
            {
                DragAndDropState = DragAndDropState.CannotDrag;
                return;
            }
            _previewElement = element;
            _previousDescriptor = element.Descriptor;
            element.Entity.Descriptor = DraggedAddress;
            DragAndDropState = DragAndDropState.CanDrag;
        }

        public void EndPreviewDropConfiguration(bool accepted)
        {
            if (_previewElement != null && !accepted)
            {
                _previewElement.Entity.Descriptor = _previousDescriptor;
                _previewElement = null;
            }
        }

        /// <summary>
        /// Keeps the accepted preview on the element of that rung and ends the drag.
        /// </summary>
        public void CommitDropConfiguration(Guid rungId)
        {
            if (_previewElement != null)
            {
                // The preview was not recorded: the kept address becomes one undoable change.
                var address = _previewElement.Entity.Descriptor;
                _previewElement.Entity.Descriptor = _previousDescriptor;
                _previewElement.Descriptor = address;
            }
            _previewElement = null;
            EndDrag();
        }

        public BasePlcObject BasePlcObject
        {
            get { return DraggedAddress == null ? null : SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(DraggedAddress, false, false); }
        }

        public bool IsPreviewingFunctionBlock { get; private set; }

        public LadderElementViewModel PreviewedFunctionBlock { get; private set; }

        public void BeginPreviewDropFunctionBlock()
        {
            IsPreviewingFunctionBlock = IsDraggingFunctionBlock;
            PreviewedFunctionBlock = null;
            DragAndDropState = IsDraggingFunctionBlock ? DragAndDropState.CanDrag : DragAndDropState.CannotDrag;
        }

        public void DragOverFunctionBlock(LadderElementViewModel element)
        {
            if (!IsPreviewingFunctionBlock) return;
            PreviewedFunctionBlock = element;
            DragAndDropState = element != null ? DragAndDropState.CanDrag : DragAndDropState.CannotDrag;
        }

        public void EndPreviewDropFunctionBlock()
        {
            IsPreviewingFunctionBlock = false;
        }

        /// <summary>
        /// The dragged address and kind stay set: the ladder surface reads them while it places the
        /// dropped block, after this call.
        /// </summary>
        public void CommitDropFunctionBlock()
        {
            IsPreviewingFunctionBlock = false;
            PreviewedFunctionBlock = null;
            DragAndDropState = DragAndDropState.InitialState;
        }

        public void UpdateMouseStatus(object cursor)
        {
            if (DragAndDropState == DragAndDropState.InitialState) return;
            DragAndDropState = cursor != null && cursor == (object)System.Windows.Input.Cursors.No ? DragAndDropState.CannotDrag : DragAndDropState.CanDrag;
        }

        public void EndDrag()
        {
            IsPreviewingFunctionBlock = false;
            PreviewedFunctionBlock = null;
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
