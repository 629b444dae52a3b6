/*
 * Holds the parts of one worklist import or export result: a target path, an experiment, an assay
 * profile, and lists of samples and audit trail messages. The two lists are created once in the
 * constructor and have no setters, so callers fill them in place. The other three values start
 * null until assigned.
 */
using Ident.ObjectModel.Experiments;
using System.Collections.Generic;
using Ident.ObjectModel.AuditTrail;
using Ident.ObjectModel.Profiles.Assay;

namespace Ident.Setup.Services.WorklistImportExport
{
    public class ResultPayload
    {
		#region ResultPayload, private members.

        /// <summary>
        /// Readonly and set in the constructor, so this list is never null and never replaced.
        /// </summary>
        private readonly List<Sample> _samples;

        private readonly List<AuditTrailMessage> _auditTrailMessages;

        private string _targetPath;
	    
        private Experiment _experiment;

        private AssayProfile _assayProfile;

		#endregion

        #region ResultPayload, constructors.

        public ResultPayload()
        {
            _samples = new List<Sample>();
            _auditTrailMessages = new List<AuditTrailMessage>();
        }

        #endregion
	    
	    #region ResultPayload, public properties.

        /// <summary>
        /// Null until set; the setter does no checking of the path.
        /// </summary>
        public string TargetPath
        {
            get { return _targetPath; }
            set { _targetPath = value; }
        }

        public Experiment Experiment
	    {
	        get { return _experiment; }
            set { _experiment = value; }
	    }

        public AssayProfile AssayProfile
        {
            get { return _assayProfile; }
            set { _assayProfile = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so items added by one caller are seen by every holder
        /// of this payload.
        /// </summary>
        public List<Sample> Samples
        {
            get { return _samples; }
        }

        public List<AuditTrailMessage> AuditTrailMessages
        {
            get { return _auditTrailMessages; }
        }

        #endregion
    }
}
