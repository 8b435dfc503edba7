using System;
using System.Runtime.CompilerServices;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks the method that runs when the test module loads (net48 does not define it).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Tests.Part002
{
    /// <summary>
    /// The process-wide event aggregator is made on a thread with no synchronization context before
    /// any test touches it, so every event reaches its subscribers on the publisher's thread, as on
    /// the application's one UI thread, and not later on a context of a test that has ended.
    /// </summary>
    internal static class InlineEvents
    {
        [ModuleInitializer]
        internal static void MakeAggregator()
        {
            var thread = new Thread(() => GC.KeepAlive(PresenterHelper.Presenter));
            thread.Start();
            thread.Join();
        }
    }
}
