using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Agilent.Brivivia.Wsl.UI.Interfaces;

namespace Agilent.Brivivia.Wsl.UI.Dialogs
{
    /// <summary>Provides a factory to create <see cref="ISplashScreen"/> instances.</summary>
    public static class SplashScreenClassFactory
    {
        /// <summary>
        /// Serializes creation, so only one splash thread is being started and awaited at a time.
        /// </summary>
        private static object mutex = new object();

        /// <summary>Creates a <see cref="ISplashScreen" /> instance.</summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="productName">Name of the product.</param>
        /// <param name="copyrightDate">The copyright date.</param>
        /// <returns>A <see cref="ISplashScreen" /> instance.</returns>
        /// <exception cref="ArgumentNullException">Must supply a valid value for content type.</exception>
        /// <exception cref="InvalidOperationException">A new instance of type <paramref name="contentType"/> must be created.</exception>
        public static ISplashScreen CreateSplashScreen(Type contentType, string productName, string copyrightDate)
        {
            return CreateSplashScreen(contentType, productName, copyrightDate, null);
        }

        /// <summary>Creates a <see cref="ISplashScreen" /> instance.</summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="productName">Name of the product.</param>
        /// <param name="copyrightDate">The copyright date.</param>
        /// <param name="creationOptions">Window options when a window needs to be created</param>
        /// <returns>A <see cref="ISplashScreen" /> instance.</returns>
        /// <exception cref="ArgumentNullException">Must supply a valid value for content type.</exception> 
        /// <exception cref="InvalidOperationException">A new instance of type <paramref name="contentType"/> must be created.</exception>
        public static ISplashScreen CreateSplashScreen(Type contentType, string productName, string copyrightDate, SplashScreenCreationOptions creationOptions)
        {
            Thread uiWindowThread;

            lock (mutex)
            {
                SplashScreenWindowViewModel vm = null;
                using var ev = new AutoResetEvent(false);
                // The splash window gets its own STA thread and dispatcher, so it keeps repainting
                // while the calling thread is busy.
                uiWindowThread = new Thread(() =>
                {
                    vm = new SplashScreenWindowViewModel(contentType, productName, copyrightDate);
                    vm.CreateSplashScreenWindow(creationOptions);
                    // Signalled after the window exists and before Dispatcher.Run blocks this
                    // thread for the life of the window.
                    ev.Set();

                    Dispatcher.Run();
                });
                uiWindowThread.SetApartmentState(ApartmentState.STA);
                // As a background thread, it does not keep the process alive after the main
                // threads exit.
                uiWindowThread.IsBackground = true;
                uiWindowThread.Start();

                ev.WaitOne();
                // vm was created on the splash thread, and its window belongs to that thread's
                // dispatcher.
                return vm;
            }
        }
    }
}
