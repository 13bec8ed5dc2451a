using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Agilent.Brivivia.Wsl.UI
{
    /// <summary>
    /// Base class for view models: a display name and property change notification.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the user-friendly name of this object.
        /// </summary>
        public string DisplayName { get; protected set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores the coerced value and raises PropertyChanged with the property's name, only when
        /// the value changed.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, Func<T, T> coerce, Expression<Func<T>> property)
        {
            value = coerce(value);
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
            }
        }
    }
}
