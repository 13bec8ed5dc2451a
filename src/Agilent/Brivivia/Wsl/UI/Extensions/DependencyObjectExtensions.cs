using System.Windows;
using System.Windows.Media;

namespace Agilent.Brivivia.Wsl.UI.Extensions
{
    /// <summary>
    /// Extension methods for walking the visual tree.
    /// </summary>
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// Returns the first visual descendant of type T, depth first, or null when there is none.
        /// </summary>
        public static T FindDescendant<T>(this DependencyObject element) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int index = 0; index < count; ++index)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, index);
                T found = child as T ?? child.FindDescendant<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
