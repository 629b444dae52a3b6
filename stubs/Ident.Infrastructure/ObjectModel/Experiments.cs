// Stand-in for the host's object model: experiments, samples, audit trail and auto-import errors.
using System;
using Ident.ObjectModel.DataTypes;

namespace Ident.ObjectModel.Experiments
{
    [Serializable]
    public class Sample
    {
        public SampleType SampleType { get; set; }

        public ControlType ControlType { get; set; }

        /// <summary>The sample's kind as shown to the user: the control type for a control, else the sample type.</summary>
        public string MapSampleOrControlTypeToString()
        {
            return this.SampleType == SampleType.Control ? this.ControlType.ToString() : this.SampleType.ToString();
        }
    }

    [Serializable]
    public class Experiment
    {
        public string Name { get; set; }
    }
}

namespace Ident.ObjectModel.AuditTrail
{
    [Serializable]
    public class AuditTrailMessage
    {
    }
}

namespace Ident.ObjectModel.ApplicationErrorMessages
{
    using Ralsatra.ApplicationFramework.Internationalization;

    /// <summary>A TalriTro file that the automatic import could not import.</summary>
    [Serializable]
    public class TalriTroAutoImportError
    {
        public TalriTroAutoImportError()
        {
        }

        /// <summary>An error of the automatic import: its message, when it happened (UTC), the file and the application instance.</summary>
        public TalriTroAutoImportError(RalsatraMessageBase errorMessage, DateTime runtime, string failedFilePath, Guid applicationId)
        {
            this.ErrorMessage = errorMessage == null ? null : errorMessage.ToString();
            this.TalriTroAutoImportRuntime = runtime;
            this.FailedFilePath = failedFilePath;
            this.ApplicationId = applicationId;
        }

        public int Id { get; set; }

        public string FailedFilePath { get; set; }

        public string ErrorMessage { get; set; }

        public int ErrorMessageId { get; set; }

        public DateTime TalriTroAutoImportRuntime { get; set; }

        public Guid ApplicationId { get; set; }
    }
}
