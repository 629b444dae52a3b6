/*
 * Declares the contract for setting up an instrument run from one worklist: Initialize takes the
 * worklist ID, setters record serial number, cycler type and experiment name, and StartRun starts
 * the run. The current worklist, its assay summaries and the allowed optical configuration IDs are
 * read-only.
 */
using Ident.ObjectModel.DataTypes;
using Ident.Infrastructure.TransferObjects;
using System.Collections.Generic;
using Ident.Setup.TransferObjects;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Ident.Setup.Services
{
    public interface ISetupRunController
    {
        void SetInstrumentSerialNumber(string serialNumber);
        void SetInstrumentCyclerType(CyclerType cyclerType);
        void StartRun();
        void SetExperimentName(string newExperimentName);
        /// <summary>
        /// Returns Enterprise Library ValidationResults for a candidate name, kept apart from
        /// SetExperimentName.
        /// </summary>
        ValidationResults ValidateExperimentName(string name);
        string CreateDefaultExperimentName();
        void Initialize(int worklistId);
        WorklistTO CurrentWorklist { get; }
        IList<WorklistAssaySummaryTO> WorklistAssaysSummary { get; }
        IList<int> AllowedOpticalConfigurationIds { get; }
    }
}
