/*
 * Gives view models a PropertyChanged event that is raised by naming the property through a
 * lambda, and wraps dictionary entries for binding.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace cidianreader.ViewModels
{
    // Base View Model
    // Handles Property Change callbacks
    public abstract class BaseVM : INotifyPropertyChanged
    {
        // Property Changed Handler
        public event PropertyChangedEventHandler PropertyChanged;

        // Notify Property Changed
        // MemberExpression for compiler-checked refactoring support
        public void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            if (PropertyChanged != null)
            {
                // The lambda must be a plain member access such as () => Enabled, and the member's
                // name becomes the property name in the event.
                MemberExpression memberExpr = property.Body as MemberExpression;
                PropertyChanged(this, new PropertyChangedEventArgs(memberExpr.Member.Name));
            }
        }
    }


    /// <summary>
    /// Holds one entry for display; setting Entry raises no change notification.
    /// </summary>
    public class EntryVM : BaseVM
    {
        private Models.IEntry _entry;
        public Models.IEntry Entry
        {
            get { return _entry; }
            set { _entry = value; }
        }
    }
}
