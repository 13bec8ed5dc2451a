using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Agilent.Brivivia.Wsl.UI.Managers
{
    /// <summary>
    /// CultureManager is a singleton that the application
    /// uses to switch cultures in the UI
    /// </summary>
    public class CultureManager
    {
        /// <summary>
        /// Lazy&lt;T&gt; creates the value thread-safely by default, so concurrent first calls to
        /// Instance still share one manager.
        /// </summary>
        private static readonly Lazy<CultureManager> s_instance = new Lazy<CultureManager>(() => { return new CultureManager(); });

        /// <summary>
        /// Gets the instance of CultureManager.
        /// </summary>
        public static CultureManager Instance
        {
            get
            {
                return s_instance.Value;
            }
        }

        private CultureManager() { }

        /// <summary>
        /// Stays null until the first subscriber and is passed by ref so the add helper can create
        /// it. Handlers are held through weak references, so this singleton does not keep
        /// subscribers alive.
        /// </summary>
        List<WeakReference> _currentUICultureChangedHandlers;

        /// <summary>
        /// Occurs when current UI culture is changed.
        /// </summary>
        public event EventHandler<CultureChangedEventArgs> CurrentUICultureChanged
        {
            add
            {
                WeakEventHandlerManager.AddWeakReferenceHandler<CultureChangedEventArgs>(ref _currentUICultureChangedHandlers, value);
            }
            remove
            {
                WeakEventHandlerManager.RemoveWeakReferenceHandler(_currentUICultureChangedHandlers, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:CurrentUICultureChanged" /> event.
        /// </summary>
        /// <param name="e">The <see cref="CultureChangedEventArgs"/> instance containing the event data.</param>
        private void OnCurrentUICultureChanged(CultureChangedEventArgs e)
        {
            WeakEventHandlerManager.CallWeakReferenceHandlers<CultureChangedEventArgs>(this, _currentUICultureChangedHandlers, e);
        }

        /// <summary>
        /// Uses the same weak-handler scheme as the UI culture handler list.
        /// </summary>
        List<WeakReference> _currentCultureChangedHandlers;

        /// <summary>
        /// Occurs when current culture is changed.
        /// </summary>
        public event EventHandler<CultureChangedEventArgs> CurrentCultureChanged
        {
            add
            {
                WeakEventHandlerManager.AddWeakReferenceHandler<CultureChangedEventArgs>(ref _currentCultureChangedHandlers, value);
            }
            remove
            {
                WeakEventHandlerManager.RemoveWeakReferenceHandler(_currentCultureChangedHandlers, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:CurrentCultureChanged" /> event.
        /// </summary>
        /// <param name="e">The <see cref="CultureChangedEventArgs"/> instance containing the event data.</param>
        private void OnCurrentCultureChanged(CultureChangedEventArgs e)
        {
            WeakEventHandlerManager.CallWeakReferenceHandlers<CultureChangedEventArgs>(this, _currentCultureChangedHandlers, e);
        }

        CultureInfo _currentUICulture;
        private bool _synchronizeThreadCurrentCulture;

        /// <summary>
        /// Gets or sets the current UI culture.
        /// </summary>
        /// <value>The current UI culture.</value>
        /// <exception cref="ArgumentNullException">value</exception>
        public CultureInfo CurrentUICulture
        {
            get
            {
                // The first read caches the calling thread's UI culture. Later reads return the
                // cached value even if the thread's culture was changed elsewhere.
                return _currentUICulture ?? (_currentUICulture = Thread.CurrentThread.CurrentUICulture);
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Setting an equal culture does nothing and raises no event.
                if (!this.CurrentUICulture.Equals(value))
                {
                    // The field is updated before the event is raised, so handlers that read
                    // CurrentUICulture see the new value.
                    _currentUICulture = value;

                    //a UI culture promises to be a specific culture rather than neutral
                    //so we don't have to ensure specific.
                    Thread.CurrentThread.CurrentUICulture = _currentUICulture;

                    OnCurrentUICultureChanged(new CultureChangedEventArgs(_currentUICulture));

                    // This runs after the UI event, so CurrentCultureChanged always follows
                    // CurrentUICultureChanged.
                    if (this.SynchronizeThreadCurrentCulture)
                    {
                        this.CurrentCulture = _currentUICulture;
                    }
                }
            }
        }

        CultureInfo _currentCulture;

        /// <summary>
        /// Gets or sets the current culture.
        /// </summary>
        /// <value>The current culture.</value>
        /// <exception cref="ArgumentNullException">value</exception>
        public CultureInfo CurrentCulture
        {
            get
            {
                return _currentCulture ?? (_currentCulture = Thread.CurrentThread.CurrentCulture);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // Equal cultures are ignored. Otherwise a neutral culture, which cannot format
                // numbers or dates, is widened to a specific one, for example "fr" to "fr-FR".
                if (!this.CurrentCulture.Equals(value))
                {
                    //make sure current culture is specific (not neutral)
                    _currentCulture = value.IsNeutralCulture ? CultureInfo.CreateSpecificCulture(value.Name) : value;

                    // Only the calling thread's culture changes. Other threads keep their own.
                    Thread.CurrentThread.CurrentCulture = _currentCulture;

                    OnCurrentCultureChanged(new CultureChangedEventArgs(_currentCulture));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether current thread's current culture is synchronized with current UI culture.
        /// Set this property to true after the UI has been localized with a specific culture to change the current thread's culture
        /// so that formatting dates, currency and other culture specific values is consistent with the UI.
        /// Sets the CurrentCulture based on the value of <see cref="CurrentUICulture"/>
        /// </summary>
        /// <value><c>true</c> if synchronize thread culture; otherwise, <c>false</c>.</value>
        public bool SynchronizeThreadCurrentCulture
        {
            get { return _synchronizeThreadCurrentCulture; }
            set
            {
                _synchronizeThreadCurrentCulture = value;
                // Turning sync on copies the current UI culture at once. Turning it off leaves
                // CurrentCulture as it is.
                if (value)
                {
                    //update culture to the new UI culture
                    this.CurrentCulture = this.CurrentUICulture;
                }
            }
        }
    }

    /// <summary>
    /// Arguments for <see cref="CultureManager.CurrentUICultureChanged"/> and <see cref="CultureManager.CurrentCultureChanged"/> events.
    /// </summary>
    public class CultureChangedEventArgs : EventArgs
    {
        public CultureChangedEventArgs(CultureInfo newCulture)
        {
            this.NewCulture = newCulture;
        }

        /// <summary>
        /// Gets the new culture.
        /// </summary>
        public CultureInfo NewCulture { get; private set; }
    }
}
