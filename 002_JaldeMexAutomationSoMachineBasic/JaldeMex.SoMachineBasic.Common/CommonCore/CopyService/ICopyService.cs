namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService
{
    /// <summary>
    /// A part of the application that takes the Copy, Cut and Paste commands while it is active.
    /// </summary>
    public interface ICopyService
    {
        bool IsActive { get; set; }

        void Copy();

        bool CanCopy();

        void Cut();

        bool CanCut();

        void Paste();

        bool CanPaste();
    }
}
