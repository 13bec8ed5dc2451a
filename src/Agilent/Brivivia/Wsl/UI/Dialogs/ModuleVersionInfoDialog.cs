/*
 * Collects version details for the modules loaded into the running process and the file-backed
 * assemblies in the current AppDomain, shows them in a modal window, and can copy them to the
 * clipboard as text with a header line. The constructor creates the window and hooks its Loaded
 * event. ShowModal makes this object the window's DataContext, so bindings reach
 * ModuleVersionInfoCollection and CopyToClipboardCommand. When the window loads, the list is
 * rebuilt on the UI thread: process modules come first and are indexed by path, managed modules
 * then either enrich a matching entry with the assembly version or add a new one, and the merged
 * list is sorted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Agilent.Brivivia.Wsl.UI.Dialogs
{
    /// <summary>A modal dialog box that lists the application's module versions.</summary>
    public class ModuleVersionInfoDialog
    {
        /// <summary>
        /// Created once in the constructor; ShowModal shows this same window, and the loading code
        /// changes its cursor.
        /// </summary>
        private ModuleVersionInfoWindow _view;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleVersionInfoDialog" /> class.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="applicationName"/>
        /// </exception>
        public ModuleVersionInfoDialog(string applicationName)
        {
            // Only null is rejected; an empty name is accepted.
            if (applicationName == null)
            {
                throw new ArgumentNullException("applicationName");
            }

            // Cleared and refilled in place, never replaced, so a bound list gets the change
            // notifications.
            ModuleVersionInfoCollection = new ObservableCollection<ModuleVersionInfo>();

            this.ApplicationName = applicationName;

            _view = new ModuleVersionInfoWindow();
            // Gathering is deferred to Loaded, so nothing is collected unless the window is shown.
            _view.Loaded += _view_Loaded;
        }

        /// <summary>Gets the name of the application.</summary>
        /// <value>The name of the application.</value>
        public string ApplicationName { get; private set; }

        /// <summary>Gets the module version information.</summary>
        /// <value>The module version information.</value>
        public ObservableCollection<ModuleVersionInfo> ModuleVersionInfoCollection { get; private set; }

        /// <summary>Gets the copy to clipboard command.</summary>
        /// <value>The copy to clipboard command.</value>
        public ICommand CopyToClipboardCommand
        {
            // Each read builds a new command around CopyModuleInfoToClipboard; the command keeps
            // no state of its own.
            get { return new DelegateCommand<object>(CopyModuleInfoToClipboard); }
        }

        /// <summary>
        /// Shows the dialog box modal.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public void ShowModal(Window owner)
        {
            _view.Owner = owner;
            // The DataContext is set just before showing so that bindings resolve against this
            // object; ShowDialog blocks until the window closes.
            _view.DataContext = this;
            _view.ShowDialog();
        }

        private void _view_Loaded(object sender, RoutedEventArgs e)
        {
            // The scheduler wraps the UI thread's synchronization context, so the task runs on
            // that thread after Loaded returns, not in the background. This is what lets it set
            // the window's Cursor and fill the bound collection directly.
            var taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task.Factory.StartNew(GetModuleVersionInformation, CancellationToken.None, TaskCreationOptions.None, taskScheduler);
        }

        private void GetModuleVersionInformation()
        {
            // The previous cursor is kept so the finally block can restore it whether loading
            // succeeds or fails.
            var cursor = _view.Cursor;
            try
            {
                _view.Cursor = System.Windows.Input.Cursors.Wait;

                // Clearing first keeps a second Loaded from duplicating entries.
                ModuleVersionInfoCollection.Clear();

                var accumulatedModuleVersionInfos = new List<ModuleVersionInfo>();
                // Keyed by file path, ignoring case, so a managed module whose path differs only
                // in letter case still matches its process entry.
                var processModulePaths = new Dictionary<string, ModuleVersionInfo>(StringComparer.OrdinalIgnoreCase);

                // Process modules must come first, because the assembly pass looks paths up in
                // processModulePaths to merge entries instead of duplicating them.
                AddProcessModuleVersionInformation(accumulatedModuleVersionInfos, processModulePaths);
                AddCurrentAppDomainAssembliesModuleVersionInformation(accumulatedModuleVersionInfos, processModulePaths);

                // Sorting happens once, after both passes, so the order in which entries were
                // appended or replaced does not matter.
                var orderedSet = accumulatedModuleVersionInfos
                    .OrderBy(item => item.Name)
                    .ThenBy(item => item.FileVersion);
                foreach (var item in orderedSet)
                {
                    ModuleVersionInfoCollection.Add(item);
                }
            }
            catch (Exception e)
            {
                // Failures are only traced; the window stays open with whatever the collection
                // already holds.
                var message = "Unexpected exception: " + e;
                Trace.WriteLine(message);
            }
            finally
            {
                _view.Cursor = cursor;
            }
        }

        private static void AddProcessModuleVersionInformation(List<ModuleVersionInfo> moduleVersionInfos, Dictionary<string, ModuleVersionInfo> processModulePaths)
        {
            try
            {
                using var process = Process.GetCurrentProcess();
                foreach (ProcessModule module in process.Modules)
                {
                    if (module != null)
                    {
                        DateTime lastWriteDate;
                        var timestamp = String.Empty;
                        // Only access-denied errors are handled here, and they leave the timestamp
                        // empty. Any other failure reaches the outer catch and stops the remaining
                        // modules.
                        try
                        {
                            lastWriteDate = File.GetLastWriteTime(module.FileName);
                            timestamp = FormatFileTimestamp(lastWriteDate);
                        }
                        catch (UnauthorizedAccessException e)
                        {
                            var message = string.Format("Can't access {0} - ex: {1}", module.FileName, e);
                            Trace.WriteLine(message);
                        }

                        var moduleVersionInfo = new ModuleVersionInfo(module.ModuleName, module.FileVersionInfo.FileVersion,
                            module.FileName, timestamp);
                        moduleVersionInfos.Add(moduleVersionInfo);
                        // Dictionary.Add throws on a path that is already present, which ends the
                        // loop through the outer catch; entries added before that stay in the
                        // list.
                        processModulePaths.Add(module.FileName, moduleVersionInfo);
                    }
                }
            }
            catch (Exception e)
            {
                var message = "Unexpected exception: " + e;
                Trace.WriteLine(message);
            }
        }

        private static void AddCurrentAppDomainAssembliesModuleVersionInformation(List<ModuleVersionInfo> moduleVersionInfos, Dictionary<string, ModuleVersionInfo> processModulePaths)
        {
            try
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (var assembly in assemblies)
                {
                    if (assembly.IsDynamic || assembly.ReflectionOnly)
                    {
                        continue;
                    }

                    var modules = assembly.GetModules();
                    foreach (var module in modules)
                    {
                        if (module == null)
                        {
                            continue;
                        }

                        // For managed modules the version comes from the assembly name and is
                        // shown next to the file version.
                        var version = module.Assembly.GetName().Version.ToString();
                        // For a path already seen in the process pass, a new entry combines the
                        // stored name, file version, path and timestamp with the assembly version,
                        // and it replaces the stored entry in the list.
                        if (processModulePaths.ContainsKey(module.FullyQualifiedName))
                        {
                            var mvi = processModulePaths[module.FullyQualifiedName];
                            var newMvi = new ModuleVersionInfo(mvi.Name, mvi.FileVersion, 
                                version, mvi.Path, mvi.Timestamp);
                            var index = moduleVersionInfos.IndexOf(mvi);
                            if (index >= 0)
                            {
                                moduleVersionInfos.RemoveAt(index);
                            }
                            moduleVersionInfos.Add(newMvi);
                        }
                        else if (module.FullyQualifiedName != null && File.Exists(module.FullyQualifiedName))
                        {
                            // An assembly module that is not among the process modules is listed
                            // only when its path exists on disk; a missing file version becomes an
                            // empty string.
                            var lastWriteDate = File.GetLastWriteTime(module.FullyQualifiedName);
                            var timestamp = FormatFileTimestamp(lastWriteDate);
                            var versionInfo = FileVersionInfo.GetVersionInfo(module.FullyQualifiedName);
                            var fileVersion = versionInfo.FileVersion ?? String.Empty;
                            var mvi = new ModuleVersionInfo(module.Name, fileVersion,
                                version, module.FullyQualifiedName, timestamp);
                            moduleVersionInfos.Add(mvi);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception here ends the pass over the remaining assemblies; entries already
                // collected are kept, then sorted and shown.
                var message = "Unexpected exception: " + e;
                Trace.WriteLine(message);
            }
        }

        /// <summary>
        /// The year-first, zero-padded form sorts chronologically as plain text;
        /// File.GetLastWriteTime supplies local time.
        /// </summary>
        private static string FormatFileTimestamp(DateTime lastWriteDate)
        {
            // 24-hour HH, so a write at 14:05:09 shows as "14:05:09".
            return lastWriteDate.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private void CopyModuleInfoToClipboard(object notUsed)
        {
            // Writes a header line, then one line per entry in the collection's current sorted
            // order; 2048 is only the starting capacity.
            var sb = new StringBuilder(2048);
            sb.AppendLine(ModuleVersionInfo.GetTsvHeader());
            foreach (var mvi in this.ModuleVersionInfoCollection)
            {
                sb.AppendLine(mvi.ToString(true));
            }
            try
            {
                // Clipboard failures are traced and not shown to the user.
                Clipboard.SetText(sb.ToString());
            }
            catch (Exception e)
            {
                var message = "Unexpected exception: " + e;
                Trace.WriteLine(message);
            }
        }
    }
}
