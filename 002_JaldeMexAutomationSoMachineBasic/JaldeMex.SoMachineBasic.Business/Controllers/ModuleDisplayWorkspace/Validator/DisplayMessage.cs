/*
 * Records one validation finding: the page, the validator, the text and the level, all fixed at
 * construction. Only OwnerType can be changed afterwards, and it starts as Page.
 * ButtonTextProperty creates these with a null page and a null validator, so code that reads them
 * must allow both to be null.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator
{
    /// <summary>
    /// A message of the display validation: its level, text, page and the validator that found it.
    /// </summary>
    public class DisplayMessage
    {
        public DisplayMessage(DisplayPage page, IDisplayValidator validator, string messageContent, DeviceMessageLevel level)
        {
            Page = page;
            Validator = validator;
            MessageContent = messageContent;
            Level = level;
            OwnerType = ApplicationOwnerType.Page;
        }

        public DisplayPage Page { get; private set; }

        public IDisplayValidator Validator { get; private set; }

        public string MessageContent { get; private set; }

        public DeviceMessageLevel Level { get; private set; }

        public ApplicationOwnerType OwnerType { get; set; }
    }
}
