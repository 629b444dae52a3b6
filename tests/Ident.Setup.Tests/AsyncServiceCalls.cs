using System;
using System.Threading.Tasks;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Xunit;

namespace Ident.Setup.Tests
{
    /// <summary>Calls an asynchronous service of the module and waits for its completed event.</summary>
    internal static class AsyncServiceCalls
    {
        /// <summary>Starts the call with a new handle and returns the arguments of the completed event published for that handle.</summary>
        public static TArgs Completed<TEvent, TArgs>(IUnityContainer container, Action<ServiceHandle> start) where TEvent : AsyncServiceCompletedEvent<TArgs>, new() where TArgs : AsyncServiceCompletedArgs
        {
            // A new handle per call, so a completed event of another call, even of the same event
            // type, never completes this one.
            var handle = new ServiceHandle();
            var done = new TaskCompletionSource<TArgs>();
            var completed = container.Resolve<IEventAggregator>().GetEvent<TEvent>();
            // Subscribed before start, so an event published while start is still running is not
            // missed. TrySetResult lets a repeated event for the same handle pass without
            // throwing.
            var token = completed.Subscribe(a => { if (a.Handle == handle) { done.TrySetResult(a); } }, ThreadOption.PublisherThread, true);
            start(handle);
            // Fails after 20 seconds with the event's name instead of hanging the run.
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(20)), typeof(TEvent).Name + " not published");
            completed.Unsubscribe(token);
            return done.Task.Result;
        }
    }
}
