// Stand-in for the host's TalriTro sample-preparation result file model (Ident.ObjectModel.TalriTroSPImport): the file
// the sample-preparation instrument writes for a batch, <ResultFile> with its <BatchTrack> of <SampleTrack>s.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using Ident.ObjectModel.TalriTroSPImport.ThirdLevel;

namespace Ident.ObjectModel.TalriTroSPImport
{
    [XmlRoot("ResultFile")]
    public class ResultFile
    {
        public string FileName { get; set; }

        public BatchTrack BatchTrack { get; set; }
    }

    /// <summary>A batch: the eluate rack and the samples prepared in it.</summary>
    public class BatchTrack
    {
        public BatchTrack()
        {
            this.SampleTrack = new List<SampleTrackNode>();
        }

        [XmlElement("EluateRackID")]
        public string EluateRackId { get; set; }

        [XmlElement("SampleTrack")]
        public List<SampleTrackNode> SampleTrack { get; set; }
    }
}

namespace Ident.ObjectModel.TalriTroSPImport.ThirdLevel
{
    /// <summary>One sample of a batch; sorts by <see cref="Position"/> (numerically when both are numbers).</summary>
    public class SampleTrackNode : IComparable<SampleTrackNode>
    {
        public string SampleIdentifier { get; set; }

        public string SamplePosition { get; set; }

        /// <summary>Valid, Invalid, Unclear or TestSample.</summary>
        public string SampleState { get; set; }

        public string AssayControlSet { get; set; }

        [XmlIgnore]
        public string Position { get; set; }

        public int CompareTo(SampleTrackNode other)
        {
            int a, b;
            if (other != null && int.TryParse(this.Position, NumberStyles.Integer, CultureInfo.InvariantCulture, out a)
                && int.TryParse(other.Position, NumberStyles.Integer, CultureInfo.InvariantCulture, out b))
            {
                return a.CompareTo(b);
            }

            return string.CompareOrdinal(this.Position, other == null ? null : other.Position);
        }
    }
}
