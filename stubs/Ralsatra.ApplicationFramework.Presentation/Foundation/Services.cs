// Stand-in for the host framework's service base (Ralsatra.ApplicationFramework.Foundation.Services).
using Microsoft.Practices.Composite.Events;
using Ralsatra.ApplicationFramework.Foundation.Logging;

namespace Ralsatra.ApplicationFramework.Foundation.Services
{
    /// <summary>Base of the host's and the modules' services: holds the event aggregator and the logger.</summary>
    public abstract class ServiceBase
    {
        protected ServiceBase(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger)
        {
            this.EventAggregator = eventAggregator;
            this.Logger = logger;
        }

        protected IEventAggregator EventAggregator { get; private set; }

        protected IRalsatraLoggerFacade Logger { get; private set; }
    }
}
