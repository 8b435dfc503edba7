/*
 * Keeps one list of (shown name, page name) pairs that every page editor shares, built from the
 * pages that have a name. SetAvailableDestinations rebuilds the list and Flush empties it. Because
 * the list is an observable collection, bound views see each clear and each add.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject
{
    /// <summary>
    /// The pages a button can go to, as (shown name, page name) pairs, for every page editor.
    /// </summary>
    public static class NavigationViewModel
    {
        /// <summary>
        /// The list is created once and never replaced, so a binding to AvailableDestinations stays
        /// valid across rebuilds.
        /// </summary>
        private static readonly ObservableCollection<Tuple<dynamic, dynamic>> _availableDestinations = new ObservableCollection<Tuple<dynamic, dynamic>>();

        public static ObservableCollection<Tuple<dynamic, dynamic>> AvailableDestinations
        {
            get { return _availableDestinations; }
        }

        public static void SetAvailableDestinations(IEnumerable<DisplayPage> pages)
        {
            _availableDestinations.Clear();
            // Pages with a null or empty name are left out, so no destination is offered for an
            // unnamed page.
            foreach (var page in pages.Where(p => !string.IsNullOrEmpty(p.PageName)))
            {
                _availableDestinations.Add(new Tuple<dynamic, dynamic>(page.LocalizedPageName, page.PageName));
            }
        }

        public static void Flush()
        {
            _availableDestinations.Clear();
        }
    }
}
