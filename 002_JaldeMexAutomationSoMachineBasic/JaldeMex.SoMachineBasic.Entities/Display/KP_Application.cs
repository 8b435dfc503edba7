using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display
{
    /// <summary>
    /// The saved display (HMI) application of a project: its pages, its actions and its screen
    /// definition.
    /// </summary>
    public class KP_Application
    {
        public KP_Application()
        {
            Pages = new ObservableCollection<KP_Page>();
            Actions = new ObservableCollection<KP_Action>();
            ScreenDefinitionFile = new ScreenFile();
        }

        public ObservableCollection<KP_Page> Pages { get; set; }

        public ObservableCollection<KP_Action> Actions { get; set; }

        public ScreenFile ScreenDefinitionFile { get; set; }

        /// <summary>
        /// The page the operating application starts on.
        /// </summary>
        public string HomePage { get; set; }

        /// <summary>
        /// The captions of the F1 and F2 keys.
        /// </summary>
        public string F1Key { get; set; }

        public string F2Key { get; set; }

        public bool MultilingualSupportEnabled { get; set; }

        /// <summary>
        /// Takes a copy of another application's pages and actions.
        /// </summary>
        public void Load(KP_Application other)
        {
            Pages = new ObservableCollection<KP_Page>(other.Pages.Select(p => p.Clone()));
            Actions = new ObservableCollection<KP_Action>(other.Actions.Select(a => a.Clone()));
            ScreenDefinitionFile = other.ScreenDefinitionFile;
            HomePage = other.HomePage;
            F1Key = other.F1Key;
            F2Key = other.F2Key;
            MultilingualSupportEnabled = other.MultilingualSupportEnabled;
        }

        /// <summary>
        /// Forgets the serialized screen text, so that it is written again from the pages.
        /// </summary>
        public void ClearAllSerializer()
        {
            ScreenDefinitionFile.SerializedContent = null;
        }
    }
}
