/*
 * Provides helpers for App and MainWindow. Show displays a WPF window modally over a window handle
 * from another process, Parent finds a process's parent through Windows performance counters, and
 * ReadConfigurations fills empty string properties of a settings object from app settings.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Keysight.SignalStudio
{
    internal class StaticMethods
    {
        #region Static Functions

	    [DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
        extern static bool EnableWindow(IntPtr hwnd, bool enable);

        #endregion Static Functions

        #region Static Methods

        public static void Show(IntPtr hWnd, Window window)
        {
            // The owner window is disabled so it ignores input during the dialog; the finally
            // block re-enables it even if ShowDialog throws.
            EnableWindow(hWnd, false);

            try
            {
                var windowInteropHelper = new WindowInteropHelper(window);
                // Setting Owner by handle keeps the dialog above a window from another process.
                windowInteropHelper.Owner = hWnd;
                window.ShowDialog();

            }
            finally
            {
                EnableWindow(hWnd, true);
            }
        }

        private static string FindIndexedProcessName(int pid)
        {
            var processName = Process.GetProcessById(pid).ProcessName;
            var processesByName = Process.GetProcessesByName(processName);
            string processIndexedName = null;

            for (var index = 0; index < processesByName.Length; ++index)
            {
                // Counter instances of processes with the same name are named "name", "name#1",
                // "name#2" and so on; each is tried until its ID Process value equals pid.
                processIndexedName = index == 0 ? processName : processName + "#" + index;
                using var processId = new PerformanceCounter("Process", "ID Process", processIndexedName);
                if ((int)processId.NextValue() == pid)
                {
                    return processIndexedName;
                }
            }

            // If no instance matches, the last name tried is returned.
            return processIndexedName;
        }

        private static Process FindPidFromIndexedProcessName(string indexedProcessName)
        {
            using var parentId = new PerformanceCounter("Process", "Creating Process ID", indexedProcessName);
            // Creating Process ID holds the parent's pid; GetProcessById throws if no process with
            // that id is running.
            return Process.GetProcessById((int)parentId.NextValue());
        }

        public static Process Parent(Process process)
        {
            return FindPidFromIndexedProcessName(FindIndexedProcessName(process.Id));
        }

        public static void ReadConfigurations(Object info)
        {
            foreach (PropertyInfo pi in info.GetType().GetProperties())
            {
                // Only null or empty values are replaced, so command-line values take precedence
                // over app settings keyed by the same property name.
                var currentValue = pi.GetValue(info, null) as String;
                if (String.IsNullOrEmpty(currentValue))
                {
                    var value = ConfigurationManager.AppSettings[pi.Name];
                    if (value != null)
                    {
                        pi.SetValue(info, value, null);
                    }
                }
            }
        }

        #endregion Static Methods
    }
}
