using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Threading;

namespace ATEM_presentation
{
    /// <summary>
    /// Base for view models that raise INotifyPropertyChanged so bound views refresh when a
    /// property is reported as changed.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged Members

        /// <summary>
        /// Compiled out of release builds by the Conditional attribute, so the check costs nothing
        /// there.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public virtual void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = "Invalid property name: " + propertyName;

                if (this.ThrowOnInvalidPropertyName)
                    throw new Exception(msg);
                else
                    Debug.Fail(msg);
            }
        }

        /// <summary>
        /// Returns whether an exception is thrown, or if a Debug.Fail() is used
        /// when an invalid property name is passed to the VerifyPropertyName method.
        /// The default value is false, but subclasses used by unit tests might
        /// override this property's getter to return true.
        /// </summary>
        protected virtual bool ThrowOnInvalidPropertyName { get; private set; }
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Null when no view has subscribed yet; raising then would throw.
            if (this.PropertyChanged != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                this.PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the event on the given dispatcher's thread and blocks until it has run at the
        /// given priority.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName,Dispatcher context, DispatcherPriority priority = DispatcherPriority.Render)
        {
            context.Invoke(priority, new Action(() => OnPropertyChanged(propertyName)));
        }

    }
}
