// Stand-in for the host's object model: an assay profile's run profile (cycling steps and optical channels), Ident.ObjectModel.Profiles.Assay.Run.
using System;
using System.Collections.Generic;

namespace Ident.ObjectModel.Profiles.Assay.Run
{
    /// <summary>The thermal cycling and the optical channels an assay needs in a run.</summary>
    [Serializable]
    public class RunProfile
    {
        public RunProfile()
        {
            this.CyclingSteps = new List<CyclingStep>();
            this.ChannelSetups = new List<ChannelSetup>();
        }

        public List<CyclingStep> CyclingSteps { get; private set; }

        public List<ChannelSetup> ChannelSetups { get; private set; }
    }

    /// <summary>One step of the thermal cycling: a temperature held for a time, repeated.</summary>
    [Serializable]
    public class CyclingStep : IEquatable<CyclingStep>
    {
        public double Temperature { get; set; }

        public int HoldTimeSeconds { get; set; }

        public int Repeats { get; set; }

        public bool Equals(CyclingStep other)
        {
            return other != null && this.Temperature == other.Temperature && this.HoldTimeSeconds == other.HoldTimeSeconds && this.Repeats == other.Repeats;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as CyclingStep);
        }

        public override int GetHashCode()
        {
            return this.Temperature.GetHashCode() ^ this.HoldTimeSeconds ^ this.Repeats;
        }
    }

    /// <summary>An optical channel: the emitter (source) and the detector it reads with.</summary>
    [Serializable]
    public class ChannelSetup
    {
        public string Name { get; set; }

        public string Source { get; set; }

        public string SourceUnit { get; set; }

        public string Detector { get; set; }

        public string DetectorUnit { get; set; }
    }
}
