using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject
{
    /// <summary>
    /// The parameters of the whole display application: home page, F1 and F2 key captions and
    /// multilingual support, read from and saved to the project's display configuration.
    /// </summary>
    public class DisplayGeneralParameterViewModel : INotifyPropertyChanged, IDisposable
    {
        private KP_Application _model;
        private string _f1Key;
        private string _f2Key;
        private bool _multilingualSupportEnabled;

        public DisplayGeneralParameterViewModel()
        {
            HomePages = new List<string>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised on any change of a parameter.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// The page the operating application starts on (one application is edited at a time).
        /// </summary>
        public static string OperatingApplicationHomePage { get; set; }

        /// <summary>
        /// The names of the pages that can be the home page.
        /// </summary>
        public List<string> HomePages { get; private set; }

        public string F1Key
        {
            get { return _f1Key; }
            set { _f1Key = value; OnChanged("F1Key"); }
        }

        public string F2Key
        {
            get { return _f2Key; }
            set { _f2Key = value; OnChanged("F2Key"); }
        }

        public bool MultilingualSupportEnabled
        {
            get { return _multilingualSupportEnabled; }
            set { _multilingualSupportEnabled = value; OnChanged("MultilingualSupportEnabled"); }
        }

        public void SetPagesList(IEnumerable<DisplayPage> pages)
        {
            HomePages = pages.Select(p => p.PageName).ToList();
            Raise("HomePages");
        }

        public void SetModel(KP_Application model)
        {
            _model = model;
            _f1Key = model.F1Key;
            _f2Key = model.F2Key;
            _multilingualSupportEnabled = model.MultilingualSupportEnabled;
            OperatingApplicationHomePage = model.HomePage;
            Raise("F1Key");
            Raise("F2Key");
            Raise("MultilingualSupportEnabled");
        }

        public void SaveToModel()
        {
            if (_model == null)
            {
                return;
            }
            _model.F1Key = _f1Key;
            _model.F2Key = _f2Key;
            _model.MultilingualSupportEnabled = _multilingualSupportEnabled;
            _model.HomePage = OperatingApplicationHomePage;
            _model.ClearAllSerializer();
        }

        public void Dispose()
        {
            Changed = null;
            PropertyChanged = null;
            _model = null;
        }

        private void OnChanged(string name)
        {
            Raise(name);
            SaveToModel();
            var handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void Raise(string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
