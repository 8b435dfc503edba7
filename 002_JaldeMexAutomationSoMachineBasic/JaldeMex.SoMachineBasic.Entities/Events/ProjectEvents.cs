using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// Tells the controllers that the current project is being loaded, was loaded or reloaded.
    /// </summary>
    public static class ProjectEvents
    {
        public static event EventHandler<ProjectLoadedEventArgs> CurrentProjectLoading;
        public static event EventHandler<ProjectLoadedEventArgs> CurrentProjectLoaded;
        public static event EventHandler<ProjectLoadedEventArgs> CurrentProjectReloaded;

        public static void RaiseLoading(object sender, ProjectLoadedEventArgs args)
        {
            CurrentProjectLoading?.Invoke(sender, args);
        }

        public static void RaiseLoaded(object sender, ProjectLoadedEventArgs args)
        {
            CurrentProjectLoaded?.Invoke(sender, args);
        }

        public static void RaiseReloaded(object sender, ProjectLoadedEventArgs args)
        {
            CurrentProjectReloaded?.Invoke(sender, args);
        }
    }
}
