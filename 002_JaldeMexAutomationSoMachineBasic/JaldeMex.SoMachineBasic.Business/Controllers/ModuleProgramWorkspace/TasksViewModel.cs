using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The task configuration view of the workspace: the editor of the task shown.
    /// </summary>
    public class TasksViewModel : INotifyPropertyChanged
    {
        private TaskEditorManager _taskEditorManager;
        private bool _configurationPropertiesExpanderIsExpanded = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public TaskEditorManager TaskEditorManager
        {
            get { return _taskEditorManager; }
            private set
            {
                _taskEditorManager = value;
                OnPropertyChanged("TaskEditorManager");
            }
        }

        public bool ConfigurationPropertiesExpanderIsExpanded
        {
            get { return _configurationPropertiesExpanderIsExpanded; }
            set
            {
                _configurationPropertiesExpanderIsExpanded = value;
                OnPropertyChanged("ConfigurationPropertiesExpanderIsExpanded");
            }
        }

        /// <summary>
        /// Opens the editor of a task; a task already shown keeps its editor and its edits.
        /// </summary>
        public void Load(TaskEntity task)
        {
            if (TaskEditorManager == null || TaskEditorManager.Source != task)
            {
                TaskEditorManager = new TaskEditorManager(task);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
