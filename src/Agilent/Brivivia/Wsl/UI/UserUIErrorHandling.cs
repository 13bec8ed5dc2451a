/*
 * Asks the user how to go on after a UI style update fails. It traces the message, then shows it
 * with Yes, No and Cancel. The answer becomes continue (true), abort (an exception) or revert
 * attempt (false).
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI
{
    internal static class UserUIErrorHandling
    {
        public static bool ProceedRequested(string message)
        {
            Trace.WriteLine(message);
            MessageBoxResult result =
                MessageBox.Show(
                    message +
                    "\n\nYes = continue using the application even though the UI style & colors have experienced an error\n\nNo = abort the program\n\nCancel = continue using the application but attempt to revert to the previous UI style & colors state",
                    "UI update failed", MessageBoxButton.YesNoCancel);


            switch (result)
            {
                case MessageBoxResult.Yes:
                    return true;

                case MessageBoxResult.No:
                    // Throws with the same message, so the failure propagates instead of
                    // returning.
                    throw new InvalidOperationException(message);

                case MessageBoxResult.Cancel:
                    return false;

                // Any other result is handled like Cancel.
                default:
                    return false;
            }
        }
    }
}
