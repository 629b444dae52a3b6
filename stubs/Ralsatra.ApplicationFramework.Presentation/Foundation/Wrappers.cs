// Stand-in for the host framework's wrappers of the dispatcher and the clock (Ralsatra.ApplicationFramework.Foundation.Utility[.Wrappers]).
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
