/*
 * Declares the controller behind the worklist editor wizard. Initialize takes an editor action and
 * a worklist ID. The controller holds the worklist's properties and its assay, sample and kit
 * information lists, and edit methods change assays, sample counts and barcode parts. Events
 * report sample list, worklist content, validation and reset-and-save changes. Validation results
 * are gathered into caller-supplied ValidationResults, edits are saved or cancelled, and the
 * controller is IDisposable.
 */
using System;
using Ident.Setup.TransferObjects;
using Ident.Infrastructure.TransferObjects;
using Ident.ObjectModel.DataTypes;
using Ident.Setup.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Ident.Setup.Services
{
    public interface IWorklistEditorController : IDisposable
    {
        event EventHandler SampleListContentChanged;
        /// <summary>
        /// Forms a changing/changed pair with SampleListContentChanged around sample list updates.
        /// </summary>
        event EventHandler SampleListContentChanging;
        event EventHandler WorklistContentChangedEvent;
        event EventHandler WorklistValidationChanged;
        event EventHandler ResetAndSaveEventTriggered;

        WorklistEditorAction CurrentAction { get; }
        int WorklistId { get; }
        string WorklistName { get; set; }
        string WorklistDuplicateName { get; set; }
        int NumberOfFreePositions { get; }
        string SelectedRotorType { get; set; }
        double ReactionVolume { get; set; }
        bool IsWorklistEditable { get; set; }
        bool IsConfirmationDialogAcceptedOnce { get; set; }
        bool IsWorklistReadyToBeExecuted { get; set; }
        bool IsCurrentWorklistValid { get; }
        bool IsAssayKitInformationValid { get; set; }
        bool IsKitInformationModified { get; set; }
        int NumberOfAssayViolations { get; set; }
        bool AreUnsavedChangesPresent { get; }
        bool IsResetButtonEnabled { get; }
        string WorklistCreated { get; }
        string WorklistModified { get; }
        string WorklistLastUsed { get; }
        string ExternalOrderId { get; set; }

        /// <summary>
        /// Observable lists, so bound views can follow changes to rotor types, assay profiles,
        /// assays, samples and kit information.
        /// </summary>
        IRalsatraObservableList<string> RotorTypeList { get; }
        IRalsatraObservableList<AssayProfileTO> AssayProfileList { get; }
        IRalsatraObservableList<WorklistAssayTO> WorklistAssayList { get; }
        IRalsatraObservableList<WorklistSampleTO> WorklistSampleList { get; }
        IRalsatraObservableList<WorklistAssayKitInformationTO> WorklistAssayKitInformationList { get; }

        /// <summary>
        /// Assays are addressed by AssayProfileKey for adding, removing and reordering.
        /// </summary>
        void AddAssayToWorklist(AssayProfileKey assayProfileKey);
        void RemoveAssayFromWorklist(AssayProfileKey assayProfileKey);
        void MoveAssayUp(AssayProfileKey key);
        void MoveAssayDown(AssayProfileKey key);

        /// <summary>
        /// The count is nullable, so an empty entry can be passed as null rather than as zero.
        /// </summary>
        void ChangeNumberOfTestSamples(AssayProfileKey assayProfileKey, int? changedNumberOfTestSamples);
        void UpdateAssayStripTube(WorklistAssayTO worklistAssayTO);
        void ChangeBarcodeParts(AssayProfileKey assayProfileKey, DateTime? expiryDate,
            string lotNumber, string materialNumber);
        void ResetChanges();

        void SaveChangedWorklist();
        void CancelEditingWorklist();

        /// <summary>
        /// Each method adds to a ValidationResults the caller supplies rather than returning one,
        /// so one instance can gather properties, assays and samples results together.
        /// </summary>
        void GetAssaysValidationResults(ValidationResults validationResults);
        void GetSamplesValidationResults(ValidationResults validationResults);
        void GetPropertiesValidationResults(ValidationResults validationResults);

        string CreateDefaultWorklistName();
        void Initialize(WorklistEditorAction worklistEditorAction, int worklistId);
        bool IsNewNameUnique();
        void NotifyWorklistValidationChanged();
        void ValidateWorklist();
    }
}
