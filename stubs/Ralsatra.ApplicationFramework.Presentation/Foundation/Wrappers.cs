// Stand-in for the host framework's wrappers of the dispatcher and the clock (Ralsatra.ApplicationFramework.Foundation.Utility[.Wrappers]).
// The host registers the UI thread's dispatcher; without one (the tests), delegates run on the calling thread.
using System;

namespace Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers
{
    /// <summary>Runs delegates on the UI thread.</summary>
    public interface IDispatcher
    {
        void BeginInvoke(Delegate method, params object[] args);

        void Invoke(Delegate method, params object[] args);
    }

    /// <summary>A dispatcher without a UI thread: runs the delegate directly on the calling thread.</summary>
    public class DirectDispatcher : IDispatcher
    {
        public void BeginInvoke(Delegate method, params object[] args)
        {
            method.DynamicInvoke(args);
        }

        public void Invoke(Delegate method, params object[] args)
        {
            method.DynamicInvoke(args);
        }
    }

    /// <summary>The dispatcher of the WPF UI thread it is created on; the framework's lists, commands and views change on it.</summary>
    public class UIThreadDispatcher : IDispatcher
    {
        private readonly System.Windows.Threading.Dispatcher dispatcher;

        public UIThreadDispatcher()
        {
            this.dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            UIThread.Dispatcher = this;
        }

        public void BeginInvoke(Delegate method, params object[] args)
        {
            this.dispatcher.BeginInvoke(method, args);
        }

        public void Invoke(Delegate method, params object[] args)
        {
            this.dispatcher.Invoke(method, args);
        }
    }

    /// <summary>Runs a change on the UI thread once the host has created its dispatcher, else on the calling thread.</summary>
    public static class UIThread
    {
        public static IDispatcher Dispatcher { get; internal set; }

        public static void Invoke(Action action)
        {
            var current = Dispatcher;
            if (current == null)
            {
                action();
            }
            else
            {
                current.Invoke(action);
            }
        }
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Utility
{
    /// <summary>The clock, replaceable in tests.</summary>
    public interface IDateTime
    {
        DateTime Now { get; }

        DateTime Today { get; }
    }

    /// <summary>The system clock.</summary>
    public class SystemDateTime : IDateTime
    {
        public DateTime Now
        {
            get { return DateTime.Now; }
        }

        public DateTime Today
        {
            get { return DateTime.Today; }
        }
    }
}
