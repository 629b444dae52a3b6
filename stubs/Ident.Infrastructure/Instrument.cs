// Stand-in for the host's process service, which hands a run to an instrument (cycler), and its events
// (Ident.Infrastructure.Interfaces, Ident.Infrastructure.Events.Process). A plain device stand-in: it keeps the runs
// it was given and reports ProcessStartedEvent, or StartRunFailedEvent when no instrument is named, on the UI thread
// (through the host's dispatcher, UIThread; without one, on the calling thread).
using System;
using System.Collections.Generic;
using Ident.Infrastructure.Events.Process;
using Ident.ObjectModel.DataTypes;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;

namespace Ident.Infrastructure.Events.Process
{
    /// <summary>Published when an instrument has started a run.</summary>
    public class ProcessStartedEvent : CompositePresentationEvent<ProcessStartedArguments>
    {
    }

    public class ProcessStartedArguments
    {
        public ProcessStartedArguments(string instrumentSerialNumber, string experimentName)
        {
            this.InstrumentSerialNumber = instrumentSerialNumber;
            this.ExperimentName = experimentName;
        }

        public string InstrumentSerialNumber { get; private set; }

        public string ExperimentName { get; private set; }
    }

    /// <summary>Published when a run could not be started: the instrument's serial number and the reason.</summary>
    public class StartRunFailedEvent : CompositePresentationEvent<Tuple<string, Exception>>
    {
    }
}

namespace Ident.Infrastructure.Interfaces
{
    /// <summary>What a run is started with.</summary>
    public class RunStartRequest
    {
        public int WorklistId { get; set; }

        public string WorklistName { get; set; }

        public string ExperimentName { get; set; }

        public string InstrumentSerialNumber { get; set; }

        public CyclerType CyclerType { get; set; }

        public string UserName { get; set; }
    }

    /// <summary>Hands a run to an instrument; the result arrives as ProcessStartedEvent or StartRunFailedEvent.</summary>
    public interface IProcessService
    {
        void StartRun(RunStartRequest request);
    }

    public class ProcessService : IProcessService
    {
        private readonly IEventAggregator eventAggregator;

        public ProcessService(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            this.StartedRuns = new List<RunStartRequest>();
        }

        /// <summary>The runs the instrument stand-in has started.</summary>
        public IList<RunStartRequest> StartedRuns { get; private set; }

        public void StartRun(RunStartRequest request)
        {
            if (string.IsNullOrEmpty(request.InstrumentSerialNumber))
            {
                var failure = Tuple.Create(request.InstrumentSerialNumber, (Exception)new InvalidOperationException("No instrument selected."));
                UIThread.Invoke(() => this.eventAggregator.GetEvent<StartRunFailedEvent>().Publish(failure));
                return;
            }

            lock (this.StartedRuns)
            {
                this.StartedRuns.Add(request);
            }

            var started = new ProcessStartedArguments(request.InstrumentSerialNumber, request.ExperimentName);
            UIThread.Invoke(() => this.eventAggregator.GetEvent<ProcessStartedEvent>().Publish(started));
        }
    }
}
