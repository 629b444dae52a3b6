// Stand-in for the host application's services that the module calls (session, locks, audit trail, settings, master
// data, plugins, XML serialization, database usage), and a helper that registers all host stand-ins in a container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Ident.Infrastructure.Events;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.Infrastructure.Interfaces.Plugins;
using Ident.Infrastructure.TransferObjects;
using Ident.ObjectModel.ApplicationSettings;
using Ident.ObjectModel.AuditTrail;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Persistence;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Ralsatra.MitavikAuth.Model;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Infrastructure.HostServices
{
    public class Session : ISession
    {
        public Session(ApplicationMode mode, UserInfo currentUser)
        {
            this.Mode = mode;
            this.CurrentUser = currentUser;
        }

        public ApplicationMode Mode { get; private set; }

        public UserInfo CurrentUser { get; private set; }
    }

    /// <summary>The logged-in user: "Operator" in the Closed mode, with every permission.</summary>
    public class SessionController : ISessionController
    {
        public SessionController()
        {
            this.CurrentSession = new Session(ApplicationModes.Closed, new UserInfo("Operator"));
        }

        public ISession CurrentSession { get; private set; }

        public bool CurrentUserHasPermission(object permission)
        {
            return true;
        }
    }

    /// <summary>
    /// The object locks of one owner (this application): exclusive per object across all owners of the database. Another
    /// owner holds a lock through the database (InMemoryDatabase.AcquireLock / TakeOverLock); when one takes over a lock
    /// of this owner, LostObjectLock is raised.
    /// </summary>
    public class ObjectLockService : IObjectLockService
    {
        private readonly InMemoryDatabase database;
        private readonly ISessionController sessionController;
        private string lockGroup = InfrastructureConstants.LIMS_LOCK_GROUP;

        public ObjectLockService(InMemoryDatabase database, ISessionController sessionController)
        {
            this.database = database;
            this.sessionController = sessionController;
            this.OwnerId = Guid.NewGuid();
            this.database.SetLockLostHandler(this.OwnerId, this.OnLockLost);
        }

        public event EventHandler<LostObjectLockEventArgs> LostObjectLock;

        public Guid OwnerId { get; private set; }

        public void Initialize(string lockGroup)
        {
            this.lockGroup = lockGroup;
            this.database.SetLockLostHandler(this.OwnerId, this.OnLockLost);
        }

        public ObjectLockResult TryToAcquireLockForObject(int objectId)
        {
            return this.database.AcquireLock(this.lockGroup, objectId, this.OwnerId, this.sessionController.CurrentSession.CurrentUser.UserName);
        }

        public void RemoveObjectLock(int objectId)
        {
            this.database.ReleaseLock(this.lockGroup, objectId, this.OwnerId);
        }

        public DateTime GetCurrentDatabaseTime()
        {
            return this.database.Now;
        }

        public bool CanAcquireLock(ObjectLock objectLock, DateTime currentDatabaseTime)
        {
            return objectLock == null || objectLock.OwnerId == this.OwnerId || objectLock.ExpiryTime <= currentDatabaseTime;
        }

        /// <summary>Releases this owner's locks; the service can be initialized and used again.</summary>
        public void Dispose()
        {
            this.database.ReleaseAllLocks(this.OwnerId);
        }

        private void OnLockLost(ObjectLock objectLock)
        {
            var handler = this.LostObjectLock;
            if (handler != null)
            {
                handler(this, new LostObjectLockEventArgs(objectLock));
            }
        }
    }

    /// <summary>One entry of the audit trail.</summary>
    public class AuditTrailEntry
    {
        public AuditTrailEntry(DateTime time, string userName, AuditTrailContext context, string text)
        {
            this.Time = time;
            this.UserName = userName;
            this.Context = context;
            this.Text = text;
        }

        public DateTime Time { get; private set; }

        public string UserName { get; private set; }

        public AuditTrailContext Context { get; private set; }

        public string Text { get; private set; }
    }

    /// <summary>The audit trail, kept in memory.</summary>
    public class IdentAuditTrailLogger : IIdentAuditTrailLogger
    {
        private readonly ISessionController sessionController;
        private readonly List<AuditTrailEntry> entries = new List<AuditTrailEntry>();

        public IdentAuditTrailLogger(ISessionController sessionController)
        {
            this.sessionController = sessionController;
        }

        public IList<AuditTrailEntry> Entries
        {
            get
            {
                lock (this.entries)
                {
                    return this.entries.ToArray();
                }
            }
        }

        public void Log(AuditTrailContext context, RalsatraMessageBase message)
        {
            var user = this.sessionController.CurrentSession.CurrentUser.UserName;
            lock (this.entries)
            {
                this.entries.Add(new AuditTrailEntry(DateTime.UtcNow, user, context, message == null ? string.Empty : message.ToString()));
            }
        }
    }

    public class MasterDataService : IMasterDataService
    {
        private readonly IRotorTypeRepository rotorTypeRepository;

        public MasterDataService(IRotorTypeRepository rotorTypeRepository)
        {
            this.rotorTypeRepository = rotorTypeRepository;
        }

        public RotorType GetRotorTypeByName(string name)
        {
            return this.rotorTypeRepository.GetAll().FirstOrDefault(r => r.Name == name);
        }

        public RotorType GetRotorTypeByRotorGeneId(int rotorGeneId)
        {
            return this.rotorTypeRepository.GetAll().FirstOrDefault(r => r.RotorGeneId == rotorGeneId);
        }
    }

    /// <summary>Identifies this application instance (a new id per instance).</summary>
    public class ApplicationIdService : IApplicationIdService
    {
        private readonly Guid applicationId = Guid.NewGuid();

        public Guid GetApplicationId()
        {
            return this.applicationId;
        }
    }

    /// <summary>The workstation's local settings, held in memory and settable (the host sets them at its start).</summary>
    public class SettingsManager : ISettingsManager
    {
        public SettingsManager()
        {
            this.LocalSettings = new LocalSettings();
        }

        public LocalSettings LocalSettings { get; set; }

        public LocalSettings GetLocalSettings()
        {
            return this.LocalSettings;
        }
    }

    /// <summary>The automatic import's settings: those of the local settings the settings manager holds (one set for both).</summary>
    public class LocalSettingsService : ILocalSettingsService
    {
        private readonly ISettingsManager settingsManager;

        public LocalSettingsService(ISettingsManager settingsManager)
        {
            this.settingsManager = settingsManager;
        }

        public bool AutoImportTalriTroWorklists
        {
            get { return this.Settings.AutoImportTalriTroWorklists; }
            set { this.Settings.AutoImportTalriTroWorklists = value; }
        }

        public string PathForTalriTroWorklistsForAutoImport
        {
            get { return this.Settings.PathForTalriTroWorklistsForAutoImport; }
            set { this.Settings.PathForTalriTroWorklistsForAutoImport = value; }
        }

        public int IntervalCheckAutoImportMs
        {
            get { return this.Settings.IntervalCheckAutoImportMs; }
            set { this.Settings.IntervalCheckAutoImportMs = value; }
        }

        private LocalSettings Settings
        {
            get { return this.settingsManager.GetLocalSettings(); }
        }
    }

    /// <summary>The administrator's worklist settings: nothing required, until set otherwise.</summary>
    public class WorklistSettingsService : IWorklistSettingsService
    {
        public WorklistSettingsService()
        {
            this.UserDefinedWorklistName = string.Empty;
        }

        public bool RequireExpiryDate { get; set; }

        public bool RequireLotNumber { get; set; }

        public bool RequireMaterialNumber { get; set; }

        public bool EnableChecksumForLIMSImport { get; set; }

        public string UserDefinedWorklistName { get; set; }

        public bool ShouldAllowDate { get; set; }

        public bool ShouldAllowTime { get; set; }

        public bool ShouldAllowOperator { get; set; }
    }

    public class SystemConstantsService : ISystemConstantsService
    {
        public SystemConstantsService()
        {
            this.StandardColors = new List<RgbColor>
            {
                new RgbColor { Alpha = 255, Red = 0, Green = 109, Blue = 45 },
                new RgbColor { Alpha = 255, Red = 0, Green = 84, Blue = 166 },
                new RgbColor { Alpha = 255, Red = 204, Green = 0, Blue = 0 },
                new RgbColor { Alpha = 255, Red = 255, Green = 153, Blue = 0 },
                new RgbColor { Alpha = 255, Red = 102, Green = 51, Blue = 153 },
                new RgbColor { Alpha = 255, Red = 0, Green = 153, Blue = 153 }
            };
        }

        public string Rotor72WellTypeName
        {
            get { return "72-Well Rotor"; }
        }

        public int MaximumNumberOfActivatedInstruments
        {
            get { return 4; }
        }

        public int LimsImportVersion
        {
            get { return 1; }
        }

        public IList<RgbColor> StandardColors { get; private set; }
    }

    /// <summary>The database is full when it holds Capacity worklists.</summary>
    public class DatabaseUsageService : IDatabaseUsageService
    {
        private readonly InMemoryDatabase database;

        public DatabaseUsageService(InMemoryDatabase database)
        {
            this.database = database;
            this.Capacity = 10000;
        }

        public int Capacity { get; set; }

        public bool IsMainDatabaseFull()
        {
            lock (this.database.SyncRoot)
            {
                return this.database.Worklists.Count >= this.Capacity;
            }
        }
    }

    /// <summary>XML files through System.Xml.Serialization.</summary>
    public class XmlSerializationService : IXmlSerializationService
    {
        /// <summary>
        /// Reads the file. validate: the document must be well-formed and of the type's root element (there is no schema);
        /// throwOnUnknownContent: an element or attribute the type does not know makes it fail.
        /// </summary>
        public T Deserialize<T>(string path, bool validate, bool throwOnUnknownContent)
        {
            var serializer = new XmlSerializer(typeof(T));
            if (throwOnUnknownContent)
            {
                serializer.UnknownElement += (s, e) => { throw new InvalidOperationException("Unknown element " + e.Element.Name + " in " + path); };
                serializer.UnknownAttribute += (s, e) => { throw new InvalidOperationException("Unknown attribute " + e.Attr.Name + " in " + path); };
            }

            using (var reader = XmlReader.Create(path, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                if (validate && !serializer.CanDeserialize(reader))
                {
                    throw new InvalidOperationException("The file " + path + " does not hold a " + typeof(T).Name + ".");
                }

                return (T)serializer.Deserialize(reader);
            }
        }

        public void Serialize<T>(T value, string path)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
            {
                serializer.Serialize(writer, value);
            }
        }
    }

    /// <summary>The folders and choices the user last used, in memory.</summary>
    public class MostRecentlyUsedService : IMostRecentlyUsedService
    {
        public string IdentWorklistExportPath { get; set; }

        public string IdentWorklistImportExportPath { get; set; }

        public string LastSuccessfulIdentWorklistImportExportPath { get; set; }

        public string LIMSWorklistImportPath { get; set; }

        public string LastSuccessfulLIMSWorklistImportPath { get; set; }

        public string TalritroImportPath { get; set; }

        public string LastSuccessfulTalritroImportPath { get; set; }

        public string TalritroSPImportPath { get; set; }

        public int SelectedImportSourceIndex { get; set; }
    }

    /// <summary>The plugin stand-in every assay profile gets: it finds every analysis and kit valid.</summary>
    public class DefaultPlugin : IPluginWorklistImportService, IPluginBehaviorService, IPluginAssayKitInformationDialog
    {
        public bool IsStandardCurvesReuseAllowed
        {
            get { return false; }
        }

        public bool AreQuantificationStandardsNecessary
        {
            get { return false; }
        }

        public bool CanAnalysisValid(AssayProfile assayProfile, WorklistAssay worklistAssay, out List<RalsatraMessage> messages)
        {
            messages = new List<RalsatraMessage>();
            return true;
        }

        public bool AssayRackIdRequired(AssayProfile assayProfile)
        {
            return false;
        }

        public ValidationResults ValidateAssayKitInformation(WorklistAssayKitInformationTO kitInformation)
        {
            return new ValidationResults();
        }

        public void SetPluginSpecificWorklistData(WorklistAssay worklistAssay)
        {
        }

        public void ShowDialog(WorklistAssaySummaryTO worklistAssay)
        {
        }
    }

    /// <summary>Finds a plugin by key: one registered for the key, else the default plugin.</summary>
    public class PluginManager : IPluginManager
    {
        private readonly Dictionary<string, object> plugins = new Dictionary<string, object>();
        private readonly DefaultPlugin defaultPlugin = new DefaultPlugin();

        public void Register(string pluginKey, object plugin)
        {
            this.plugins[pluginKey ?? string.Empty] = plugin;
        }

        public T Resolve<T>(string pluginKey) where T : class
        {
            object plugin;
            if (this.plugins.TryGetValue(pluginKey ?? string.Empty, out plugin) && plugin is T)
            {
                return (T)plugin;
            }

            var fallback = this.defaultPlugin as T;
            if (fallback == null)
            {
                throw new InvalidOperationException("No plugin for " + pluginKey + " provides " + typeof(T).Name + ".");
            }

            return fallback;
        }
    }

    /// <summary>Registers the host's stand-ins in a container, each once (singletons), as the host application does.</summary>
    public static class HostStandIns
    {
        public static void Register(IUnityContainer container)
        {
            var database = new InMemoryDatabase();
            var logger = new InMemoryLoggerFacade();
            var session = new SessionController();
            var applicationId = new ApplicationIdService();
            var rotorTypes = new RotorTypeRepository(database);

            container.RegisterInstance(database);
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<IRalsatraLoggerFacade>(logger);
            container.RegisterInstance<IDispatcher>(new DirectDispatcher());
            container.RegisterInstance<IDateTime>(new SystemDateTime());
            container.RegisterInstance<IUnitOfWorkFactory>(database);
            container.RegisterInstance<ISessionController>(session);
            container.RegisterInstance<IApplicationIdService>(applicationId);
            container.RegisterInstance<IWorklistRepository>(new WorklistRepository(database));
            container.RegisterInstance<IAssayProfileRepository>(new AssayProfileRepository(database));
            container.RegisterInstance<IRotorTypeRepository>(rotorTypes);
            container.RegisterInstance<ITalriTroAutoImportErrorRepository>(new TalriTroAutoImportErrorRepository(database, applicationId));
            container.RegisterInstance<IApplicationVariablesRepository>(new ApplicationVariablesRepository(database));
            container.RegisterInstance<IObjectLockService>(new ObjectLockService(database, session));
            container.RegisterInstance<IIdentAuditTrailLogger>(new IdentAuditTrailLogger(session));
            container.RegisterInstance<IMasterDataService>(new MasterDataService(rotorTypes));
            var settings = new SettingsManager();
            container.RegisterInstance<ISettingsManager>(settings);
            container.RegisterInstance<ILocalSettingsService>(new LocalSettingsService(settings));
            container.RegisterInstance<IWorklistSettingsService>(new WorklistSettingsService());
            container.RegisterInstance<ISystemConstantsService>(new SystemConstantsService());
            container.RegisterInstance<IDatabaseUsageService>(new DatabaseUsageService(database));
            container.RegisterInstance<IXmlSerializationService>(new XmlSerializationService());
            container.RegisterInstance<IMostRecentlyUsedService>(new MostRecentlyUsedService());
            container.RegisterInstance<IPluginManager>(new PluginManager());
            container.RegisterInstance<ITalritroSignerService>(new TalritroSignerService());
            container.RegisterInstance<Ident.Infrastructure.Interfaces.ReportGenerator.IReportRenderer>(new Ident.Infrastructure.Interfaces.ReportGenerator.ReportRenderer());
            container.RegisterInstance<Ident.Infrastructure.Interfaces.ReportGenerator.IReportHelperService>(new Ident.Infrastructure.Interfaces.ReportGenerator.ReportHelperService());
            container.RegisterInstance<Ralsatra.ApplicationFramework.Presentation.Services.ObjectNameValidation.IObjectNameValidationService>(new Ralsatra.ApplicationFramework.Presentation.Services.ObjectNameValidation.ObjectNameValidationService());
            container.RegisterInstance<IProcessService>(new ProcessService(container.Resolve<IEventAggregator>()));
            var cyclers = new ConnectedCyclerManagement(container.Resolve<IEventAggregator>());
            container.RegisterInstance<IConnectedCyclerManagement>(cyclers);
            container.RegisterInstance<IOpticalConfigurationRepository>(cyclers);
            container.RegisterInstance<ISystemSettingsRepository>(cyclers);
            container.RegisterInstance<Ralsatra.MitavikAuth.Services.ISecurityConfiguration>(new Ralsatra.MitavikAuth.Services.SecurityConfiguration("1.0.0"));
        }
    }
}
