// Stand-in for the host's licence check and the events the host and the plugins publish to the Setup views
// (Ident.Infrastructure.Events.License, Ident.Infrastructure.InfoObjects with the permissions, Ident.Infrastructure.Events), the host's
// environment names (Ident.Infrastructure) and display names (Ident.Infrastructure.Resources).
// The licence check stand-in always reports the licence file missing: the Setup environment cannot be activated.
using Ident.Infrastructure.Events.License;
using Ident.Infrastructure.InfoObjects;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.Theme.Utility;

namespace Ident.Infrastructure.InfoObjects
{
    /// <summary>The permissions the session controller checks.</summary>
    public enum Permission
    {
        Identify_Setup_Generic
    }

    public enum LicenseFileStatus
    {
        Valid,
        Expired,
        NotExist,
        Invalid
    }
}

namespace Ident.Infrastructure.Events.License
{
    /// <summary>Published by the host's licence check.</summary>
    public class LicenseCheckCompletedEvent : CompositePresentationEvent<LicenseCheckCompletedEventArguments>
    {
    }

    public class LicenseCheckCompletedEventArguments
    {
        public LicenseCheckCompletedEventArguments(LicenseFileStatus fileStatus, bool isCallFromPeriodicCheckService)
        {
            this.FileStatus = fileStatus;
            this.IsCallFromPeriodicCheckService = isCallFromPeriodicCheckService;
        }

        public LicenseFileStatus FileStatus { get; private set; }

        public bool IsLicenseValid
        {
            get { return this.FileStatus == LicenseFileStatus.Valid; }
        }

        public bool IsCallFromPeriodicCheckService { get; private set; }
    }

    /// <summary>The host's licence check: no licence file exists here, so it reports it missing.</summary>
    public class LicenseCheckService
    {
        private readonly IEventAggregator eventAggregator;

        public LicenseCheckService(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public void CheckLicense()
        {
            this.eventAggregator.GetEvent<LicenseCheckCompletedEvent>().Publish(
                new LicenseCheckCompletedEventArguments(LicenseFileStatus.NotExist, false));
        }
    }
}

namespace Ident.Infrastructure.Events
{
    /// <summary>Published by a plugin's kit information view with its findings.</summary>
    public class AssayKitInformationValidationEvent : CompositePresentationEvent<AssayKitInformationValidationEventArguments>
    {
    }

    public class AssayKitInformationValidationEventArguments
    {
        public RalsatraObservableCollection<MessageItem> ValidationMessages { get; set; }
    }
}

namespace Ident.Infrastructure
{
    /// <summary>The host's environments.</summary>
    public enum Environmental
    {
        Setup
    }
}

namespace Ident.Infrastructure.Resources
{
    /// <summary>The environments' display names.</summary>
    public static class DisplayNames
    {
        public const string EnvironmentView_Setup_ttl = "Setup";
    }
}
