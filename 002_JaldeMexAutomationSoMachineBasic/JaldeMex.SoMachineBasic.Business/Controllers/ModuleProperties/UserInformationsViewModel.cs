/*
 * Edits the project author. Load copies ProjectInformations.Author and clears IsModified, and
 * Apply writes the field back.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    public class UserInformationsViewModel : PropertiesViewModel
    {
        private string _author;

        public string Author
        {
            get { return _author; }
            set
            {
                _author = value;
                Changed("Author");
            }
        }

        public override void Load(GlobalProperties properties)
        {
            Author = properties.ProjectInformations.Author;
            IsModified = false;
        }

        public void Apply(GlobalProperties properties)
        {
            // A null author is written as null.
            properties.ProjectInformations.Author = _author;
        }
    }
}
