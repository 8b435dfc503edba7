using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    /// <summary>
    /// The screen a window is shown on, in device-independent units.
    /// </summary>
    public class WpfScreen
    {
        private const int MonitorDefaultToNearest = 2;

        private WpfScreen(Rect workingArea)
        {
            WorkingArea = workingArea;
        }

        /// <summary>
        /// The screen area left free by the task bar.
        /// </summary>
        public Rect WorkingArea { get; private set; }

        /// <summary>
        /// The screen nearest to the window, or to its owner while the window is not shown yet;
        /// the primary screen when neither has a handle.
        /// </summary>
        public static WpfScreen GetWpfScreen(Window window)
        {
            var handle = window == null ? IntPtr.Zero : new WindowInteropHelper(window).Handle;
            if (handle == IntPtr.Zero && window != null && window.Owner != null)
            {
                window = window.Owner;
                handle = new WindowInteropHelper(window).Handle;
            }
            var info = new MonitorInfo { Size = Marshal.SizeOf(typeof(MonitorInfo)) };
            if (handle == IntPtr.Zero || !GetMonitorInfo(MonitorFromWindow(handle, MonitorDefaultToNearest), ref info))
            {
                return new WpfScreen(SystemParameters.WorkArea);
            }
            // Device pixels to device-independent units, with the scale of the window's display.
            var source = PresentationSource.FromVisual(window);
            var scaleX = source != null && source.CompositionTarget != null ? source.CompositionTarget.TransformFromDevice.M11 : 1.0;
            var scaleY = source != null && source.CompositionTarget != null ? source.CompositionTarget.TransformFromDevice.M22 : 1.0;
            var work = info.Work;
            return new WpfScreen(new Rect(work.Left * scaleX, work.Top * scaleY, (work.Right - work.Left) * scaleX, (work.Bottom - work.Top) * scaleY));
        }

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

        [DllImport("user32.dll")]
        private static extern bool GetMonitorInfo(IntPtr monitor, ref MonitorInfo info);

        [StructLayout(LayoutKind.Sequential)]
        private struct NativeRect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MonitorInfo
        {
            public int Size;
            public NativeRect Monitor;
            public NativeRect Work;
            public int Flags;
        }
    }
}
