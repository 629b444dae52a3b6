// Stand-in for the host framework's asynchronous services: a service starts a worker per handle, the worker runs DoWork
// on a thread and publishes its progress and completed events through the event aggregator; the completed event is
// published through the worker's dispatcher (the registered IDispatcher: on the UI thread in the host).
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Ralsatra.ApplicationFramework.Foundation.Events;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ralsatra.ApplicationFramework.Foundation.AsyncServices
{
    /// <summary>Identifies one call of an asynchronous service; its events carry it back to the caller.</summary>
    public class ServiceHandle
    {
        public ServiceHandle()
        {
            this.Id = Guid.NewGuid();
        }

        public Guid Id { get; private set; }
    }

    public class AsyncServiceCompletedArgs : EventArgs
    {
        public AsyncServiceCompletedArgs(RalsatraException error, bool canceled, ServiceHandle handle)
        {
            this.Error = error;
            this.Canceled = canceled;
            this.Handle = handle;
        }

        public RalsatraException Error { get; private set; }

        public bool Canceled { get; private set; }

        public ServiceHandle Handle { get; private set; }

        /// <summary>Throws the error the service reported, or an exception if it was canceled.</summary>
        protected void RaiseExceptionIfNecessary()
        {
            if (this.Error != null)
            {
                throw new InvalidOperationException(this.Error.Message, this.Error);
            }

            if (this.Canceled)
            {
                throw new InvalidOperationException("The operation was canceled.");
            }
        }
    }

    public class AsyncServiceProgressArgs : EventArgs
    {
        public AsyncServiceProgressArgs(int progressPercentage, ServiceHandle handle)
        {
            this.ProgressPercentage = progressPercentage;
            this.Handle = handle;
        }

        public int ProgressPercentage { get; private set; }

        public ServiceHandle Handle { get; private set; }
    }

    public class AsyncServiceCompletedEvent<TArgs> : CompositePresentationEvent<TArgs> where TArgs : AsyncServiceCompletedArgs
    {
    }

    public class AsyncServiceProgressEvent<TArgs> : CompositePresentationEvent<TArgs> where TArgs : AsyncServiceProgressArgs
    {
    }

    public interface IWorkerThread
    {
        ServiceHandle Handle { get; }

        bool IsAlive { get; }

        void Start(object data);

        void Stop();
    }

    /// <summary>A worker that runs <see cref="DoWork"/> on its own thread; an exception becomes the completed event's error.</summary>
    public abstract class WorkerThreadBase<TCompletedEvent, TCompletedArgs, TProgressEvent, TProgressArgs> : IWorkerThread
        where TCompletedEvent : AsyncServiceCompletedEvent<TCompletedArgs>, new()
        where TCompletedArgs : AsyncServiceCompletedArgs
        where TProgressEvent : AsyncServiceProgressEvent<TProgressArgs>, new()
        where TProgressArgs : AsyncServiceProgressArgs
    {
        private readonly ApartmentState apartmentState;
        private Thread thread;
        private volatile bool stopRequested;

        protected WorkerThreadBase(string name, ServiceHandle handle, IEventAggregator eventAggregator, IDispatcher dispatcher, IRalsatraLoggerFacade logger)
            : this(name, handle, eventAggregator, dispatcher, logger, ApartmentState.MTA)
        {
        }

        protected WorkerThreadBase(string name, ServiceHandle handle, IEventAggregator eventAggregator, IDispatcher dispatcher, IRalsatraLoggerFacade logger, ApartmentState apartmentState)
        {
            this.Name = name;
            this.Handle = handle;
            this.EventAggregator = eventAggregator;
            this.Dispatcher = dispatcher;
            this.Logger = logger;
            this.apartmentState = apartmentState;
        }

        public string Name { get; private set; }

        public ServiceHandle Handle { get; private set; }

        public bool IsAlive
        {
            get { return this.thread != null && this.thread.IsAlive; }
        }

        protected IEventAggregator EventAggregator { get; private set; }

        protected IDispatcher Dispatcher { get; private set; }

        protected IRalsatraLoggerFacade Logger { get; private set; }

        public abstract void DoWork(object data);

        public void Start(object data)
        {
            this.thread = new Thread(() => this.Run(data)) { Name = this.Name, IsBackground = true };
            this.thread.TrySetApartmentState(this.apartmentState);
            this.thread.Start();
        }

        public void Stop()
        {
            this.stopRequested = true;
        }

        protected bool ShouldStop()
        {
            return this.stopRequested;
        }

        protected abstract TCompletedArgs CreateExceptionArguments(Exception ex);

        /// <summary>Publishes the completed event through the dispatcher (on the UI thread, where its handlers change what is shown).</summary>
        protected void SendCompletedEvent(TCompletedArgs args)
        {
            this.Dispatcher.Invoke(new Action(() => this.EventAggregator.GetEvent<TCompletedEvent>().Publish(args)));
        }

        protected void Log(RalsatraLogLevel level, RalsatraLogCategory category, RalsatraMessageBase message)
        {
            if (this.Logger != null)
            {
                this.Logger.Log(level, category, message);
            }
        }

        protected void SendProgressEvent(TProgressArgs args)
        {
            this.EventAggregator.GetEvent<TProgressEvent>().Publish(args);
        }

        private void Run(object data)
        {
            try
            {
                this.DoWork(data);
            }
            catch (Exception ex)
            {
                if (this.Logger != null)
                {
                    this.Logger.Log(RalsatraLogCategory.Error, ex);
                }

                this.SendCompletedEvent(this.CreateExceptionArguments(ex));
            }
        }
    }

    /// <summary>Base of the asynchronous services: one worker per handle.</summary>
    public abstract class AsyncServiceBase
    {
        private readonly Dictionary<ServiceHandle, IWorkerThread> workers = new Dictionary<ServiceHandle, IWorkerThread>();

        protected AsyncServiceBase(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger, IDispatcher dispatcher)
        {
            this.EventAggregator = eventAggregator;
            this.Logger = logger;
            this.Dispatcher = dispatcher;
        }

        protected IEventAggregator EventAggregator { get; private set; }

        protected IRalsatraLoggerFacade Logger { get; private set; }

        protected IDispatcher Dispatcher { get; private set; }

        protected abstract bool IsBusy { get; }

        protected abstract IWorkerThread CreateWorkerThread(ServiceHandle handle);

        protected void StartThread(ServiceHandle handle, object data)
        {
            var worker = this.CreateWorkerThread(handle);
            lock (this.workers)
            {
                this.workers[handle] = worker;
            }

            worker.Start(data);
        }

        protected void StopThread(ServiceHandle handle)
        {
            IWorkerThread worker;
            lock (this.workers)
            {
                this.workers.TryGetValue(handle, out worker);
            }

            if (worker != null)
            {
                worker.Stop();
            }
        }
    }
}
