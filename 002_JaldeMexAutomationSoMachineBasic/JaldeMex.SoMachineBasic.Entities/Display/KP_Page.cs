/*
 * Holds one saved display page and makes independent copies of it, as used when one application
 * loads another.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display
{
    /// <summary>
    /// A saved page of the display application and its elements.
    /// </summary>
    public class KP_Page
    {
        public KP_Page()
        {
            Elements = new ObservableCollection<KP_Element>();
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Template { get; set; }

        public ObservableCollection<KP_Element> Elements { get; private set; }

        public KP_Page Clone()
        {
            // MemberwiseClone alone would share the element collection, so the clone gets a new
            // collection of cloned elements, and editing the copy leaves the original's elements
            // untouched.
            var clone = (KP_Page)MemberwiseClone();
            clone.Elements = new ObservableCollection<KP_Element>(Elements.Select(e => e.Clone()));
            return clone;
        }
    }
}
