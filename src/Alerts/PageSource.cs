using System;
using System.Windows.Forms;

namespace Alerts
{
    // Abstract source for the PageNavigator control
    // Used to tell the control how many children there are and which child is at a given index
    abstract internal class PageSource // abstract source
    {
        public abstract int ItemCount(); // number of children
        public abstract Control GetItem(int index); // child at index
        public void NotifyChanged() // call this when adding an item
        {
            OnChanged();
        }
        // eventHandling
        protected virtual void OnChanged()
        {
            changed?.Invoke(this);
            // A full garbage collection is forced after every change notification.
            GC.Collect();
        }
        public void AddChanged(Action<PageSource> action)
        {
            // Handlers are never removed on their own; a PageNavigator adds one each time its
            // Source is set.
            changed += action;
        }
        public void RemoveChanged(Action<PageSource> action)
        {
            changed -= action;
        }
        private Action<PageSource> changed = null;
    }
}
