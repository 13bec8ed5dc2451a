using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

using Agilent.Brivivia.Wsl.UI.Interfaces;

namespace Agilent.Brivivia.Wsl.UI.Dialogs
{
    /// <summary>
    /// Drives a <see cref="SplashScreenWindow"/> that lives on the splash thread. The
    /// <see cref="ISplashScreen"/> members are called from other threads, so every change to the
    /// window goes through the window's dispatcher.
    /// </summary>
    internal class SplashScreenWindowViewModel : ISplashScreen
    {
        private readonly object _content;
        private readonly string _productName;
        private readonly string _copyrightDate;
        private SplashScreenWindow _window;

        private string _productId;
        private string _additionalProductInfo;
        private string _yearUpdate;
        private Brush _additionalProductInfoFontColor;
        private Brush _productIdFontColor;
        private Brush _productNameFontColor;

        /// <exception cref="ArgumentNullException"><paramref name="contentType"/> is null.</exception>
        /// <exception cref="InvalidOperationException">No instance of <paramref name="contentType"/> could be created.</exception>
        public SplashScreenWindowViewModel(Type contentType, string productName, string copyrightDate)
        {
            if (contentType == null)
            {
                throw new ArgumentNullException("contentType");
            }

            try
            {
                _content = Activator.CreateInstance(contentType);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("Could not create an instance of " + contentType.FullName, e);
            }

            _productName = productName;
            _copyrightDate = copyrightDate;
        }

        /// <summary>
        /// Creates the window on the calling thread, which then owns it.
        /// </summary>
        public void CreateSplashScreenWindow(SplashScreenCreationOptions creationOptions)
        {
            _window = new SplashScreenWindow(creationOptions);
            _window.DataContext = this;
            _window.ProductName.Text = _productName;
            _window.CopyrightGrid.Children.Add(new TextBlock { Text = _copyrightDate });
            _window.InsightGraphicGrid.Children.Add(new ContentControl { Content = _content });
        }

        public void ScrollStatusWindow()
        {
            _window.StatusWindow.ScrollToEnd();
        }

        public string ProductId
        {
            get { return _productId; }
            set { _productId = value; Invoke(() => _window.ProductID.Text = value); }
        }

        public string AdditionalProductInfo
        {
            get { return _additionalProductInfo; }
            set { _additionalProductInfo = value; Invoke(() => _window.AdditionalProductInfo.Text = value); }
        }

        public string YearUpdate
        {
            get { return _yearUpdate; }
            set { _yearUpdate = value; Invoke(() => _window.YearUpdate.Text = value); }
        }

        public Brush AdditionalProductInfoFontColor
        {
            get { return _additionalProductInfoFontColor; }
            set { _additionalProductInfoFontColor = value; Invoke(() => _window.AdditionalProductInfo.Foreground = value); }
        }

        public Brush ProductIdFontColor
        {
            get { return _productIdFontColor; }
            set { _productIdFontColor = value; Invoke(() => _window.ProductID.Foreground = value); }
        }

        public Brush ProductNameFontColor
        {
            get { return _productNameFontColor; }
            set { _productNameFontColor = value; Invoke(() => _window.ProductName.Foreground = value); }
        }

        /// <summary>
        /// Held only: the window shows no title text.
        /// </summary>
        public Brush AgilentTitleFontColor { get; set; }

        /// <summary>
        /// Held only: the window shows no URL text.
        /// </summary>
        public Brush ProductUrlFontColor { get; set; }

        public void ShowSplashScreen()
        {
            Invoke(() => _window.Show());
        }

        /// <summary>
        /// Closes the window, then ends the splash thread's dispatcher, which ends the thread.
        /// </summary>
        public void CloseSplashScreen(bool waitForClose)
        {
            Dispatcher dispatcher = _window.Dispatcher;
            if (waitForClose)
            {
                dispatcher.Invoke(_window.Close);
                dispatcher.InvokeShutdown();
            }
            else
            {
                // Operations of one priority run in order, so the window closes before the
                // dispatcher shuts down.
                dispatcher.BeginInvoke(new Action(_window.Close), DispatcherPriority.Normal);
                dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
            }
        }

        private void Invoke(Action action)
        {
            _window.Dispatcher.Invoke(action);
        }
    }
}
