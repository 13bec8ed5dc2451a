/*
 * Checks CultureManager's culture properties and change events. A neutral culture becomes
 * specific, setting the same culture again raises nothing, and null throws. UI culture changes can
 * also set the thread culture, event handlers stay subscribed through garbage collection, and
 * removed handlers are not called. Every test runs against the one shared Instance. The
 * constructor and Dispose reset it to the thread's cultures, and each test removes its own
 * handlers in a finally block. The handlers log each event as a string in heard, so the tests can
 * check both the count and the order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Agilent.Brivivia.Wsl.UI.Managers;
using Xunit;

namespace ShowWindow.Tests
{
    /// <summary>
    /// CultureManager is a singleton: each test gives back the cultures it found.
    /// </summary>
    public class CultureManagerTests : IDisposable
    {
        private readonly CultureManager manager = CultureManager.Instance;
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the thread's cultures
        /// as they were when this test object was created.
        /// </summary>
        private readonly CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// xUnit creates a new test object for each test, so each test starts with an empty log.
        /// </summary>
        private readonly List<string> heard = new List<string>();

        public CultureManagerTests()
        {
            manager.CurrentUICulture = uiCulture;
            manager.CurrentCulture = culture;
        }

        public void Dispose()
        {
            // Synchronization is turned off first so that restoring the UI culture does not also
            // overwrite the thread culture before it is restored on its own.
            manager.SynchronizeThreadCurrentCulture = false;
            manager.CurrentUICulture = uiCulture;
            manager.CurrentCulture = culture;
        }

        private void OnCultureChanged(object sender, CultureChangedEventArgs e)
        {
            heard.Add("Culture " + e.NewCulture.Name);
        }

        private void OnUICultureChanged(object sender, CultureChangedEventArgs e)
        {
            heard.Add("UICulture " + e.NewCulture.Name);
        }

        /// <summary>
        /// Static so that the handler below has no target object; the test resets it to zero after
        /// subscribing.
        /// </summary>
        private static int staticHandlerCalls;

        private static void OnCultureChangedStatic(object sender, CultureChangedEventArgs e)
        {
            ++staticHandlerCalls;
        }

        [Fact]
        public void NeutralCultureBecomesSpecificAndRaisesTheEvent()
        {
            manager.CurrentCultureChanged += OnCultureChanged;
            try
            {
                // "fr" is a neutral culture, and the manager is expected to store and apply the
                // specific culture "fr-FR" in its place.
                manager.CurrentCulture = new CultureInfo("fr");

                Assert.Equal("fr-FR", manager.CurrentCulture.Name);
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentCulture.Name);
                Assert.Equal(new[] { "Culture fr-FR" }, heard);

                // This equals the culture already set, so no second event is expected and the log
                // keeps one entry.
                manager.CurrentCulture = new CultureInfo("fr-FR");
                Assert.Single(heard);
                Assert.Throws<ArgumentNullException>(() => manager.CurrentCulture = null);
                Assert.Throws<ArgumentNullException>(() => manager.CurrentUICulture = null);
            }
            finally
            {
                manager.CurrentCultureChanged -= OnCultureChanged;
            }
        }

        [Fact]
        public void SynchronizedUICultureChangeRaisesBothEventsInOrder()
        {
            manager.SynchronizeThreadCurrentCulture = true;
            manager.CurrentUICultureChanged += OnUICultureChanged;
            manager.CurrentCultureChanged += OnCultureChanged;
            try
            {
                manager.CurrentUICulture = new CultureInfo("de-DE");

                // With synchronization on, one UI culture assignment raises the UI culture event
                // first and then the culture event, and it sets the thread culture too.
                Assert.Equal(new[] { "UICulture de-DE", "Culture de-DE" }, heard);
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                manager.CurrentUICultureChanged -= OnUICultureChanged;
                manager.CurrentCultureChanged -= OnCultureChanged;
            }
        }

        [Fact]
        public void LiveSubscribersStillHearAfterCollection()
        {
            manager.CurrentCultureChanged += OnCultureChanged;
            manager.CurrentCultureChanged += OnCultureChangedStatic;
            staticHandlerCalls = 0;
            try
            {
                // Collect, finalize and collect again to clear out unreachable objects. This test
                // object is still reachable and the static handler has no target, so both must
                // still be called.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();

                manager.CurrentCulture = new CultureInfo("it-IT");

                Assert.Equal(new[] { "Culture it-IT" }, heard);
                Assert.Equal(1, staticHandlerCalls);
            }
            finally
            {
                manager.CurrentCultureChanged -= OnCultureChanged;
                manager.CurrentCultureChanged -= OnCultureChangedStatic;
            }
        }

        [Fact]
        public void RemovedHandlerHearsNothing()
        {
            manager.CurrentCultureChanged += OnCultureChanged;
            manager.CurrentCultureChanged -= OnCultureChanged;

            // The handler was removed before the change, so nothing reaches the log.
            manager.CurrentCulture = new CultureInfo("es-ES");

            Assert.Empty(heard);
        }
    }
}
