// Stand-in for the host's cyclers as the run check sees them (Ident.Infrastructure.TransferObjects CyclerTO and
// InstrumentState, Ident.Infrastructure.Interfaces IConnectedCyclerManagement, IOpticalConfigurationRepository and
// ISystemSettingsRepository, Ident.Infrastructure.Events InstrumentStateChangedEvent and RunCheckStartRunNotifyEvent,
// Ident.Infrastructure.Interfaces.Plugins ICyclerSelectionHintService and IPluginAssayKitInformationDialog,
// Ident.ObjectModel.Plugin.PluginKey). A plain device stand-in: one connected cycler, ready for a run; confirming or
// revoking its loading changes its state and reports InstrumentStateChangedEvent, as the instrument does. A CyclerTO
// reports changes of the members the run check shows (name, next verification, state).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ident.Infrastructure.Events;
using Ident.Infrastructure.TransferObjects;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Worklists;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Ralsatra.Theme.Utility;

namespace Ident.Infrastructure.TransferObjects
{
    /// <summary>The state an instrument (cycler) reports.</summary>
    public enum InstrumentState
    {
        Disconnected,
        InitializationRequired,
        InitializationPassed,
        ActionPossible,
        RingAttached,
        InstrumentBusy
    }

    /// <summary>A cycler position as the run check lists it; reports changes of what the run check shows (name, next verification, state).</summary>
    public class CyclerTO : INotifyPropertyChanged
    {
        private string cyclerName;
        private DateTime? nextVerification;
        private InstrumentState? cyclerState;

        public event PropertyChangedEventHandler PropertyChanged;

        public string CyclerName
        {
            get
            {
                return this.cyclerName;
            }

            set
            {
                if (this.cyclerName != value)
                {
                    this.cyclerName = value;
                    this.OnPropertyChanged("CyclerName");
                }
            }
        }

        public string SerialNumber { get; set; }

        public CyclerType CyclerType { get; set; }

        /// <summary>The cycler type's display text.</summary>
        public string EnumCyclerType
        {
            get { return this.CyclerType.ToString(); }
        }

        public int OpticalConfigurationId { get; set; }

        public string OpticalConfiguration { get; set; }

        public int DistributionChannel { get; set; }

        public DateTime? NextVerification
        {
            get
            {
                return this.nextVerification;
            }

            set
            {
                if (this.nextVerification != value)
                {
                    this.nextVerification = value;
                    this.OnPropertyChanged("NextVerification");
                }
            }
        }

        public InstrumentState? CyclerState
        {
            get
            {
                return this.cyclerState;
            }

            set
            {
                if (this.cyclerState != value)
                {
                    this.cyclerState = value;
                    this.OnPropertyChanged("CyclerState");
                }
            }
        }

        /// <summary>Ready for a run: the instrument can act, or its ring is attached.</summary>
        public bool IsSelectable
        {
            get { return this.CyclerState == InstrumentState.ActionPossible || this.CyclerState == InstrumentState.RingAttached; }
        }

        public bool IsPreferred { get; set; }

        public bool Selected { get; set; }

        public bool LoadingConfirmed { get; set; }

        public bool CyclerOpticalConfigurationCompatibility { get; set; }

        public bool CyclerDistributionChannelCompatibility { get; set; }

        public bool CyclerTypeCompatibility { get; set; }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace Ident.Infrastructure.Events
{
    public class InstrumentStateChangedEventArgs
    {
        public InstrumentStateChangedEventArgs(string serialNumber, InstrumentState state)
        {
            this.SerialNumber = serialNumber;
            this.State = state;
        }

        public string SerialNumber { get; private set; }

        public InstrumentState State { get; private set; }
    }

    /// <summary>Published when a cycler reports a new state.</summary>
    public class InstrumentStateChangedEvent : CompositePresentationEvent<InstrumentStateChangedEventArgs>
    {
    }

    /// <summary>Published by the run check when a run was started: the cycler's serial number.</summary>
    public class RunCheckStartRunNotifyEvent : CompositePresentationEvent<string>
    {
    }
}

namespace Ident.ObjectModel.Plugin
{
    /// <summary>The key a plugin is found by (the assay profile's plugin key).</summary>
    public class PluginKey : IEquatable<PluginKey>
    {
        private readonly string key;

        public PluginKey(string key)
        {
            this.key = key ?? string.Empty;
        }

        public static implicit operator PluginKey(string key)
        {
            return new PluginKey(key);
        }

        public static implicit operator string(PluginKey pluginKey)
        {
            return pluginKey == null ? null : pluginKey.key;
        }

        public bool Equals(PluginKey other)
        {
            return other != null && this.key == other.key;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PluginKey);
        }

        public override int GetHashCode()
        {
            return this.key.GetHashCode();
        }

        public override string ToString()
        {
            return this.key;
        }
    }
}

namespace Ident.ObjectModel.Profiles
{
    /// <summary>A cycler's optical configuration: the emitters and detectors it has (name with unit, e.g. "470nm").</summary>
    public class OpticalConfiguration
    {
        public OpticalConfiguration()
        {
            this.Emittors = new List<OpticalElement>();
            this.Detectors = new List<OpticalElement>();
        }

        public int OpticalId { get; set; }

        public List<OpticalElement> Emittors { get; private set; }

        public List<OpticalElement> Detectors { get; private set; }
    }

    public class OpticalElement
    {
        public string Name { get; set; }
    }
}

namespace Ident.ObjectModel.ApplicationSettings
{
    public class CalibrationSystemSettings
    {
        public bool DisableUncalibratedCyclers { get; set; }
    }

    public class SystemSettings
    {
        public SystemSettings()
        {
            this.CalibrationSystemSettings = new CalibrationSystemSettings();
        }

        public CalibrationSystemSettings CalibrationSystemSettings { get; private set; }
    }
}

namespace Ident.Infrastructure.Interfaces.Plugins
{
    /// <summary>A plugin's preference among the connected cyclers.</summary>
    public interface ICyclerSelectionHintService
    {
        IEnumerable<string> GetPreferredCyclers(Worklist worklist, AssayProfileKey assayProfileKey);

        IEnumerable<MessageItem> GetPreferredCyclersMessages(List<CyclerTO> preferredCyclers);
    }

    /// <summary>A plugin's dialog showing an assay's kit information.</summary>
    public interface IPluginAssayKitInformationDialog
    {
        void ShowDialog(WorklistAssaySummaryTO worklistAssay);
    }
}

namespace Ident.Infrastructure.Interfaces
{
    using Ident.ObjectModel.ApplicationSettings;
    using Ident.ObjectModel.Profiles;

    /// <summary>The cyclers connected to the workstation.</summary>
    public interface IConnectedCyclerManagement
    {
        IEnumerable<CyclerTO> GetAllCyclerPositions();

        void ConfirmInstrumentLoading(string serialNumber);

        void RevokeInstrumentLoading(string serialNumber);
    }

    public interface IOpticalConfigurationRepository
    {
        OpticalConfiguration GetOpticalConfigurationByOpticalId(int opticalId);
    }

    public interface ISystemSettingsRepository
    {
        SystemSettings GetSystemSettingsByCalibrationSettingsPrefetched();
    }

    /// <summary>One cycler, ready for a run, with the optical configuration 1 (the six channels of a Rotor-Gene).</summary>
    public class ConnectedCyclerManagement : IConnectedCyclerManagement, IOpticalConfigurationRepository, ISystemSettingsRepository
    {
        private readonly IEventAggregator eventAggregator;
        private readonly Dictionary<string, InstrumentState> states = new Dictionary<string, InstrumentState> { { "R0001", InstrumentState.ActionPossible } };
        private readonly OpticalConfiguration opticalConfiguration;

        public ConnectedCyclerManagement(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            this.opticalConfiguration = new OpticalConfiguration { OpticalId = 1 };
            foreach (var emittor in new[] { "365nm", "470nm", "530nm", "585nm", "625nm", "680nm" })
            {
                this.opticalConfiguration.Emittors.Add(new OpticalElement { Name = emittor });
            }

            foreach (var detector in new[] { "460nm", "510nm", "555nm", "610nm", "660nm", "712nm" })
            {
                this.opticalConfiguration.Detectors.Add(new OpticalElement { Name = detector });
            }
        }

        /// <summary>The cyclers as they are now (new transfer objects each time).</summary>
        public IEnumerable<CyclerTO> GetAllCyclerPositions()
        {
            return this.states.Select(s => new CyclerTO { CyclerName = "Cycler " + s.Key, SerialNumber = s.Key, OpticalConfigurationId = 1, OpticalConfiguration = "6 channels", CyclerState = s.Value }).ToList();
        }

        public void ConfirmInstrumentLoading(string serialNumber)
        {
            this.SetState(serialNumber, InstrumentState.RingAttached);
        }

        public void RevokeInstrumentLoading(string serialNumber)
        {
            this.SetState(serialNumber, InstrumentState.ActionPossible);
        }

        public OpticalConfiguration GetOpticalConfigurationByOpticalId(int opticalId)
        {
            return opticalId == this.opticalConfiguration.OpticalId ? this.opticalConfiguration : null;
        }

        public SystemSettings GetSystemSettingsByCalibrationSettingsPrefetched()
        {
            return new SystemSettings();
        }

        private void SetState(string serialNumber, InstrumentState state)
        {
            if (this.states.ContainsKey(serialNumber) && this.states[serialNumber] != state)
            {
                this.states[serialNumber] = state;
                this.eventAggregator.GetEvent<InstrumentStateChangedEvent>().Publish(new InstrumentStateChangedEventArgs(serialNumber, state));
            }
        }
    }
}
