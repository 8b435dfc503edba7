/*
 * Represents one user-label language for binding. Its code is fixed, while the user-given name and
 * the activated flag raise change notifications. The name starts as the text of the code. FullName
 * joins the name and the code, so for a name N and a code C it reads "N (C)".
 */
using System.Collections.Generic;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels
{
    /// <summary>
    /// A language of the user labels shown on the display: its code, the name the user gives it,
    /// whether the display offers it, and the text of each label.
    /// </summary>
    public class UserLabelLanguageViewModel : INotifyPropertyChanged
    {
        private string _name;
        private bool _isActivated;

        public UserLabelLanguageViewModel(UserLabelLanguageCode code)
        {
            Code = code;
            _name = code.ToString();
            // Label texts are keyed by string and start empty. Changes to this dictionary raise no
            // notification.
            Texts = new Dictionary<string, string>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public UserLabelLanguageCode Code { get; private set; }

        public string VisibleCode
        {
            get { return Code.ToString(); }
        }

        public string FullName
        {
            get { return string.Format("{0} ({1})", _name, Code); }
        }

        public Dictionary<string, string> Texts { get; private set; }

        public string Name
        {
            get { return _name; }
            set
            {
                // Writing the same name raises nothing.
                if (_name == value)
                {
                    return;
                }
                _name = value;
                Raise("Name");
                // FullName is derived from the name, so it is raised as well; otherwise bound
                // views would keep showing the old full name.
                Raise("FullName");
            }
        }

        public bool IsActivated
        {
            get { return _isActivated; }
            set
            {
                if (_isActivated == value)
                {
                    return;
                }
                _isActivated = value;
                Raise("IsActivated");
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
