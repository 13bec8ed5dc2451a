using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using Agilent.Brivivia.Wsl.UI.Extensions;

namespace Agilent.Brivivia.Wsl.UI.Dialogs
{
    /// <summary>
    /// Interaction logic for AboutBoxWindow.xaml
    /// </summary>
    internal partial class AboutBoxWindow : NorvetoDialog
    {
        public AboutBoxWindow()
            : base()
        {
            this.InitializeComponent();
            _subtitleTextBlock.Visibility = Visibility.Collapsed;
            _licenseTextBlock.Visibility = Visibility.Collapsed;
            _optionsStackPanel.Visibility = Visibility.Collapsed;
            _additionalInfoTextBlock.Visibility = Visibility.Collapsed;

            // Check if containers are generated when everything is probably ready
            _optionsListBox.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;
        }

        static AboutBoxWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AboutBoxWindow), new FrameworkPropertyMetadata(typeof(AboutBoxWindow)));
        }

        public static readonly DependencyProperty BackgroundInnerGradientProperty =
            DependencyProperty.Register("BackgroundInnerGradientColor", typeof(System.Windows.Media.Color), typeof(AboutBoxWindow),
                            new FrameworkPropertyMetadata(Color.FromArgb(255, 0xF2, 0xF9, 0xFD), FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty BackgroundOuterGradientProperty =
            DependencyProperty.Register("BackgroundOuterGradientColor", typeof(System.Windows.Media.Color), typeof(AboutBoxWindow),
                            new FrameworkPropertyMetadata(Color.FromArgb(255, 0x80, 0xC2, 0xEA), FrameworkPropertyMetadataOptions.AffectsRender));

        public Color BackgroundInnerGradientColor
        {
            get { return (Color)GetValue(BackgroundInnerGradientProperty); }
            set { SetValue(BackgroundInnerGradientProperty, value); }
        }

        public Color BackgroundOuterGradientColor
        {
            get { return (Color)GetValue(BackgroundOuterGradientProperty); }
            set { SetValue(BackgroundOuterGradientProperty, value); }
        }

        internal double OptionsListBoxItemHeight { get; private set; }
        internal double OptionsListBoxPadHeight { get; private set; }

        internal int OptionsMaxLines { get; set; }

        protected override Size MeasureOverride(Size availableSize)
        {
            SetOptionsListBoxMaxHeight();
            return base.MeasureOverride(availableSize);
        }

        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (_optionsListBox.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
            {
                OptionsListBoxPadHeight = _optionsListBox.BorderThickness.Top + _optionsListBox.BorderThickness.Bottom;
                var listBoxChild = VisualTreeHelper.GetChild(_optionsListBox, 0) as Border;
                if (listBoxChild != null)
                {
                    OptionsListBoxPadHeight += (listBoxChild.BorderThickness.Top + listBoxChild.BorderThickness.Bottom);
                }

                foreach (var item in _optionsListBox.Items)
                {
                    var container = _optionsListBox.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                    if (container != null)
                    {
                        OptionsListBoxItemHeight = container.DesiredSize.Height;
                        break;
                    }
                }

                // We don't want to do this again
                _optionsListBox.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;
            }
        }

        private void SetOptionsListBoxMaxHeight()
        {
            var listBoxMaxHeight = OptionsMaxLines * OptionsListBoxItemHeight;
            var listBoxPlusPadMaxHeight = listBoxMaxHeight + OptionsListBoxPadHeight;
            _optionsListBox.MaxHeight = listBoxPlusPadMaxHeight > 0 ? listBoxPlusPadMaxHeight : Double.PositiveInfinity;

            var vsp = _optionsListBox.FindDescendant<VirtualizingStackPanel>();
            if (vsp != null)
            {
                vsp.MaxHeight = listBoxMaxHeight > 0 ? listBoxMaxHeight : Double.PositiveInfinity;
            }

            var grid = _optionsListBox.FindDescendant<Grid>();
            if (grid != null)
            {
                grid.MaxHeight = listBoxMaxHeight > 0 ? listBoxMaxHeight : Double.PositiveInfinity;
            }
        }

        private void _closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Hyperlink_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Space)
            {
                return;
            }

            if (e.KeyboardDevice.Modifiers != ModifierKeys.None)
            {
                return;
            }

            var hyperlink = e.Source as Hyperlink;
            if (hyperlink == null)
            {
                Trace.WriteLine("Expected type HyperLink, got " + e.Source.GetType().FullName);
                return;
            }

            e.Handled = true;
            hyperlink.Command.Execute(null);
        }

        private void _applicationImage_MouseUp(object sender, MouseButtonEventArgs e)
        {
#if DEBUG
            DisplayDebugGridLines(e);
#endif
        }

        [Conditional("DEBUG")]
        private void DisplayDebugGridLines(MouseButtonEventArgs e)
        {
#if DEBUG
            _mainGrid.ShowGridLines = !_mainGrid.ShowGridLines;
            _footerGrid.ShowGridLines = !_footerGrid.ShowGridLines;
            _logoGrid.ShowGridLines = !_logoGrid.ShowGridLines;
#endif
        }
    }
}
