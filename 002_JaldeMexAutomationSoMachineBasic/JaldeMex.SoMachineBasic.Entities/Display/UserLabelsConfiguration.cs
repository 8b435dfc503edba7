using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display
{
    /// <summary>
    /// The saved user labels of the display: for each language, its name, whether it is active
    /// and the text of each label.
    /// </summary>
    public class UserLabelsConfiguration
    {
        public UserLabelsConfiguration()
        {
            Languages = new List<UserLabelsLanguage>();
        }

        public List<UserLabelsLanguage> Languages { get; private set; }
    }

    /// <summary>
    /// A saved language of the user labels.
    /// </summary>
    public class UserLabelsLanguage
    {
        public UserLabelsLanguage()
        {
            Texts = new Dictionary<string, string>();
        }

        public string Code { get; set; }

        public string Name { get; set; }

        public bool IsActivated { get; set; }

        public Dictionary<string, string> Texts { get; private set; }
    }
}
