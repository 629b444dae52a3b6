/*
 * Turns a parsed TalriTro result file into worklist content and checks one output plate against
 * that file's sample preparation data. InitializeWorklist builds a locked, finished, pre-run
 * worklist from shared instance state (_resultFile, _fileTimestamp, _creationTimestamp, _fileName)
 * and copies the file's messages into it through FillMessage; AddSamplePrepInformation then copies
 * sample preparation batches and loaded kits onto it. The plate checks return false at the first
 * failure and add one message under _processSlotName in _plausibilityErrorList. CheckSamples adds
 * a note to _violationList instead, and SetAnalysisResultFromPlugin asks each assay's plugin
 * whether analysis may run and sets CanRunProhibited.
 */
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.Plugins;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Resources;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro;
using Ident.Setup.Services.WorklistImportExport.Events;
using SecondLevel = Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.SecondLevel;
using ThirdLevel = Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel;
using FourthLevel = Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.FourthLevel;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Internationalization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;

namespace Ident.Setup.Services.WorklistImportExport
{
	public partial class TalriTroImportWorker : WorkerThreadBase<TalriTroImportCompletedEvent, TalriTroImportCompletedArgs, AsyncServiceProgressEvent<AsyncServiceProgressArgs>, AsyncServiceProgressArgs>
	{
		/// <summary>
		/// Creation and last-modified dates are the same _creationTimestamp converted to UTC, and
		/// both creator and modifier are the file name. StartOfAssaySetupRun takes _fileTimestamp
		/// as it is, while EndOfAssaySetupRun is parsed from the file's end-of-run text.
		/// </summary>
		private global::Ident.ObjectModel.Worklists.Worklist InitializeWorklist(SecondLevel.OutputPlateTrackNode plate, RalsatraObservableList<FourthLevel.MessageNode> messageList, string rotorType, double reactionVolume, string name)
		{
			var worklist = new global::Ident.ObjectModel.Worklists.Worklist
			{
				Source = WorklistSource.QS,
				WorklistRunStatus = WorklistRunStatus.PreRun,
				ApplicationMode = _applicationMode,
				CreatorName = _fileName,
				CreationDate = _creationTimestamp.ToUniversalTime(),
				LastModifierName = _fileName,
				LastModifiedDate = _creationTimestamp.ToUniversalTime(),
				LastUsedDate = null,
				LastUserName = string.Empty,
				Name = name,
				IsLocked = true,
				IsMarkedAsFinished = true,
				ReactionVolume = reactionVolume,
				RotorTypeName = rotorType,
				AssayRackId = plate.PlateId,
				TalriTroAsResultFile = _filenameForShow,
				SoftwareVersion = _resultFile.SoftwareVersion,
				QSOperatorName = _resultFile.Operator,
				ProcessConfigurationProfile = _resultFile.ProcessConfigurationProfile,
				StartOfAssaySetupRun = _fileTimestamp,
				EndOfAssaySetupRun = ParseDateTime(_resultFile.EndOfRun),
				QSASSerialNumber = _resultFile.QSASSerialNumber
			};
			// The messages go in only after the object initializer has built the worklist, because
			// worklist.Messages is the target list.
			FillMessage(messageList, worklist.Messages);
			return worklist;
		}

		/// <summary>
		/// Appends to the target list without clearing it. Text, command name and timestamp are
		/// always copied, but the id only when it parses.
		/// </summary>
		private void FillMessage(IRalsatraObservableList<FourthLevel.MessageNode> messageList, IRalsatraObservableList<global::Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.FourthLevel.TalriTroMessage> messages)
		{
			foreach (FourthLevel.MessageNode messageNode in messageList)
			{
				var talriTroMessage = new global::Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.FourthLevel.TalriTroMessage();
				talriTroMessage.MessageText = messageNode.MessageText;
				int messageId;
				// The id is parsed with the invariant culture, so "42" becomes 42. Empty or
				// non-integer text such as "4a" leaves MessageId at whatever value a new
				// TalriTroMessage gives it.
				if (int.TryParse(messageNode.MessageId, NumberStyles.Integer, CultureInfo.InvariantCulture, out messageId))
				{
					talriTroMessage.MessageId = messageId;
				}
				talriTroMessage.CommandName = messageNode.CommandName;
				talriTroMessage.Timestamp = ParseDateTime(messageNode.Timestamp);
				messages.Add(talriTroMessage);
			}
		}

		private string CreateWorklistName(SecondLevel.OutputPlateTrackNode plate)
		{
			// Year is an int, but the right operand is a string, so + joins text rather than
			// adding numbers. The year is not padded, while the other parts are padded to two
			// digits. For example, hour 9, minute 5 and second 30 give "-090530".
			string timestamp = _fileTimestamp.Year + _fileTimestamp.Month.ToString("00", CultureInfo.CurrentCulture) + _fileTimestamp.Day.ToString("00", CultureInfo.CurrentCulture) + "-" + _fileTimestamp.Hour.ToString("00", CultureInfo.CurrentCulture) + _fileTimestamp.Minute.ToString("00", CultureInfo.CurrentCulture) + _fileTimestamp.Second.ToString("00", CultureInfo.CurrentCulture);
			// The localized name template receives the batch id, slot name, plate id and the
			// timestamp built above, in that order.
			return StringFormatter.Format(CultureInfo.CurrentUICulture, Labels.TalriTroImport_Worklist_Name, _resultFile.BatchId, plate.SlotName, plate.PlateId, timestamp);
		}

		/// <summary>
		/// The two tracks are handled independently, and either may be null. Batches and loaded
		/// kits are cleared only when SamplePreparationTrack exists. Loaded kits from
		/// SPLoadedReagentTrack are then appended, so they are added to the existing list when no
		/// sample preparation track is present.
		/// </summary>
		private void AddSamplePrepInformation(global::Ident.ObjectModel.Worklists.Worklist worklist)
		{
			if (_resultFile.SamplePreparationTrack != null)
			{
				worklist.SPDeviceSerial = _resultFile.SamplePreparationTrack.SPDeviceSerial;
				worklist.SamplePrepTimeZone = _resultFile.SamplePreparationTrack.TimeZone;
				worklist.SamplePrepBatches.Clear();
				worklist.SamplePrepLoadedKits.Clear();
				foreach (ThirdLevel.SPBatchNode sPBatch in _resultFile.SamplePreparationTrack.SPBatchList)
				{
					var samplePrepBatch = new global::Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.ThirdLevel.SamplePrepBatch();
					samplePrepBatch.BatchId = sPBatch.BatchId;
					samplePrepBatch.KitInformation.Clear();
					samplePrepBatch.Messages.Clear();
					// Each batch carries its own message list, filled the same way as the
					// worklist-level messages.
					FillMessage(sPBatch.MessagesList, samplePrepBatch.Messages);
					foreach (FourthLevel.KitInformationNode kitInformation in sPBatch.KitInformationList)
					{
						var talriTroKitInformation = new global::Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.FourthLevel.TalriTroKitInformation();
						talriTroKitInformation.ExpirationDate = ParseDateTime(kitInformation.ExpirationDate);
						talriTroKitInformation.Homogeneity = kitInformation.Homogeneity;
						talriTroKitInformation.IdentNo = kitInformation.IdentNo;
						talriTroKitInformation.LotNumber = kitInformation.LotNumber;
						talriTroKitInformation.Name = kitInformation.Name;
						samplePrepBatch.KitInformation.Add(talriTroKitInformation);
					}
					samplePrepBatch.StartBatchTime = ParseDateTime(sPBatch.StartBatchTime);
					samplePrepBatch.EndBatchTime = ParseDateTime(sPBatch.EndBatchTime);
					samplePrepBatch.UserNameOrdered = sPBatch.UserNameOrdered;
					samplePrepBatch.UserNameStarted = sPBatch.UserNameStarted;
					// The run mode text is converted to the enum here; unknown values become
					// Normal.
					samplePrepBatch.SPRunMode = MapTalriTroRunMode(sPBatch.SamplePrepRunMode);
					worklist.SamplePrepBatches.Add(samplePrepBatch);
				}
			}
			if (_resultFile.SPLoadedReagentTrack != null)
			{
				foreach (ThirdLevel.SPLoadedKitNode sPLoadedKit in _resultFile.SPLoadedReagentTrack.SPLoadedKitList)
				{
					var samplePrepLoadedKit = new global::Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.ThirdLevel.SamplePrepLoadedKit();
					samplePrepLoadedKit.ExpiryDate = ParseDateTime(sPLoadedKit.ExpiryDate);
					samplePrepLoadedKit.LotNumber = sPLoadedKit.LotNumber;
					samplePrepLoadedKit.MaterialNumber = sPLoadedKit.MaterialNumber;
					samplePrepLoadedKit.ProductName = sPLoadedKit.ProductName;
					samplePrepLoadedKit.KitRef = sPLoadedKit.KitRef;
					samplePrepLoadedKit.KitBarcode = sPLoadedKit.KitBarcode;
					worklist.SamplePrepLoadedKits.Add(samplePrepLoadedKit);
				}
			}
		}

		/// <summary>
		/// The comparison is exact and case-sensitive, so "MultiBatch", null or any unknown text
		/// falls through to Normal, the same as "normal".
		/// </summary>
		private static TalriTroRunMode MapTalriTroRunMode(string mode)
		{
			if (mode == "normal")
			{
				return TalriTroRunMode.Normal;
			}
			if (mode == "singlebatch")
			{
				return TalriTroRunMode.SingleBatch;
			}
			if (mode == "multibatch")
			{
				return TalriTroRunMode.MultiBatch;
			}
			return TalriTroRunMode.Normal;
		}

		/// <summary>
		/// Passes only if every non-empty SPBatchId on the plate names a batch in
		/// SamplePreparationTrack. When that track is null, nothing is checked and the result is
		/// true. Nodes with a null or empty id are skipped.
		/// </summary>
		private bool CheckAssayPointTrackSPBatchIdReference(SecondLevel.OutputPlateTrackNode plate)
		{
			List<string> assayPointTrackBatchId = new List<string>();
			if (_resultFile.SamplePreparationTrack != null)
			{
				// The distinct batch ids used on the plate narrow the file's batch list to the
				// batches the plate refers to.
				assayPointTrackBatchId.AddRange((from x in plate.AssayPointTrack
					select x.SPBatchId).Distinct());
				IEnumerable<ThirdLevel.SPBatchNode> referencedBatches = from x in _resultFile.SamplePreparationTrack.SPBatchList
					where assayPointTrackBatchId.Contains(x.BatchId)
					select x;
				foreach (ThirdLevel.AssayPointTrackNode assayPointTrackNode in plate.AssayPointTrack)
				{
					if (string.IsNullOrEmpty(assayPointTrackNode.SPBatchId))
					{
						continue;
					}

					// referencedBatches is a deferred query, re-run on each use. If none of the
					// plate's ids matches any batch, the first node with an id fails at once.
					if (referencedBatches.FirstOrDefault() != null)
					{
						// A non-zero count means this node's own id is among the referenced
						// batches. Otherwise the id and sample type are reported and checking
						// stops.
						if (referencedBatches.Where((ThirdLevel.SPBatchNode symphonyBatchNode) => symphonyBatchNode.BatchId == assayPointTrackNode.SPBatchId).Select((ThirdLevel.SPBatchNode symphonyBatchNode) => symphonyBatchNode.BatchId).Count() != 0)
						{
							continue;
						}
						_plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_SPBatchIdMismatch_msg, assayPointTrackNode.SPBatchId, assayPointTrackNode.SampleType));
						return false;
					}
					_plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_SPBatchIdMismatch_msg, assayPointTrackNode.SPBatchId, assayPointTrackNode.SampleType));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Runs two passes against the KitRef values of SPLoadedKitList. The first checks each
		/// node's KitRef and the second its ICKitRef, and each pass reports under its own message
		/// key. The internal-control pass is reached only if every kit reference passed. A null
		/// SPLoadedReagentTrack gives true with no checks.
		/// </summary>
		private bool CheckAssayPointTrackKitReference(SecondLevel.OutputPlateTrackNode plate)
		{
			List<string> assayPointTrackKitRef = new List<string>();
			List<string> assayPointTrackICKitRef = new List<string>();
			if (_resultFile.SPLoadedReagentTrack != null)
			{
				assayPointTrackKitRef.AddRange((from x in plate.AssayPointTrack
					select x.KitRef).Distinct());
				bool isKitRefLoaded;
				IEnumerable<ThirdLevel.SPLoadedKitNode> referencedKits = from x in _resultFile.SPLoadedReagentTrack.SPLoadedKitList
					where assayPointTrackKitRef.Contains(x.KitRef)
					select x;
				foreach (ThirdLevel.AssayPointTrackNode assayPointTrackNode in plate.AssayPointTrack)
				{
					// The inner loop sets the flag to false on each non-matching kit and to true
					// on a match, then breaks. With referenced kits A, B and node KitRef B, the
					// flag goes false at A and true at B.
					isKitRefLoaded = true;
					if (string.IsNullOrEmpty(assayPointTrackNode.KitRef))
					{
						continue;
					}
					if (referencedKits.FirstOrDefault() != null)
					{
						foreach (ThirdLevel.SPLoadedKitNode loadedKit in referencedKits)
						{
							if (assayPointTrackNode.KitRef != loadedKit.KitRef)
							{
								isKitRefLoaded = false;
								continue;
							}
							isKitRefLoaded = true;
							break;
						}
						if (!isKitRefLoaded)
						{
							_plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_KitRefMismatch_msg, assayPointTrackNode.KitRef, assayPointTrackNode.SampleType));
							return false;
						}
						continue;
					}
					_plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_KitRefMismatch_msg, assayPointTrackNode.KitRef, assayPointTrackNode.SampleType));
					return false;
				}
				// Same procedure as the first pass, but internal-control references are looked up
				// in the same loaded-kit list.
				assayPointTrackICKitRef.AddRange((from x in plate.AssayPointTrack
					select x.ICKitRef).Distinct());
				IEnumerable<ThirdLevel.SPLoadedKitNode> referencedInternalControlKits = from x in _resultFile.SPLoadedReagentTrack.SPLoadedKitList
					where assayPointTrackICKitRef.Contains(x.KitRef)
					select x;
				foreach (ThirdLevel.AssayPointTrackNode assayPointTrackNode in plate.AssayPointTrack)
				{
					isKitRefLoaded = true;
					if (string.IsNullOrEmpty(assayPointTrackNode.ICKitRef))
					{
						continue;
					}
					if (referencedInternalControlKits.FirstOrDefault() != null)
					{
						foreach (ThirdLevel.SPLoadedKitNode loadedKit in referencedInternalControlKits)
						{
							if (assayPointTrackNode.ICKitRef != loadedKit.KitRef)
							{
								isKitRefLoaded = false;
								continue;
							}
							isKitRefLoaded = true;
							break;
						}
						if (!isKitRefLoaded)
						{
							_plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_ICKitRefMismatch_msg, assayPointTrackNode.ICKitRef, assayPointTrackNode.SampleType));
							return false;
						}
						continue;
					}
					_plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_ICKitRefMismatch_msg, assayPointTrackNode.ICKitRef, assayPointTrackNode.SampleType));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// An empty assay list leaves CanRunProhibited false. At the first assay whose plugin
		/// rejects analysis, the flag is set and the loop stops, so later assays never get
		/// SetPluginSpecificWorklistData.
		/// </summary>
		private void SetAnalysisResultFromPlugin(global::Ident.ObjectModel.Worklists.Worklist worklist)
		{
			bool canRunProhibited = false;
			foreach (WorklistAssay worklistAssay in worklist.WorklistAssays)
			{
				AssayProfile assayProfile = null;
				// The unit of work is only kept open for the profile lookup and is disposed before
				// the plugin is used.
				using (_unityContainer.Resolve<IUnitOfWorkFactory>().Create())
				{
					assayProfile = _assayProfileRepository.GetByNameVersionAndMode(worklistAssay.AssayProfileKey);
				}
				// The plugin is chosen by the PluginKey of the loaded profile, so each assay may
				// be handled by a different plugin.
				IPluginWorklistImportService pluginWorklistImportService = _unityContainer.Resolve<IPluginManager>().Resolve<IPluginWorklistImportService>(assayProfile.PluginKey);
				pluginWorklistImportService.SetPluginSpecificWorklistData(worklistAssay);
				List<RalsatraMessage> analysisMessages = new List<RalsatraMessage>();
				if (!pluginWorklistImportService.CanAnalysisValid(assayProfile, worklistAssay, out analysisMessages))
				{
					canRunProhibited = true;
					break;
				}
			}
			worklist.CanRunProhibited = canRunProhibited;
		}

		/// <summary>
		/// Each rotor position must be exactly one more than the one before it, in list order. For
		/// example, 5, 6, 7 passes, while 5, 7 or 6, 5 fails. The first value is not checked, and
		/// fewer than two nodes always pass.
		/// </summary>
		private bool AreRotorPositionsOK(SecondLevel.OutputPlateTrackNode plate)
		{
			for (int i = 1; i < plate.AssayPointTrack.Count; i++)
			{
				if (plate.AssayPointTrack[i - 1].RotorPosition != plate.AssayPointTrack[i].RotorPosition - 1)
				{
					// No parameters are passed because the message does not name the offending
					// positions.
					_plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_PositionsInvalid_msg, new string[0]));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Adds at most one message per call, as soon as any sample in any assay is rejected by the
		/// customer or the operator. It does not stop the import.
		/// </summary>
		private void CheckSamples(IRalsatraObservableList<WorklistAssay> worklistAssays)
		{
			bool hasRejectedSamples = false;
			foreach (WorklistAssay worklistAssay in worklistAssays)
			{
				if (worklistAssay.WorklistSamples.Any((WorklistSample sample) => sample.UpstreamStatus == UpstreamStatus.RejectedCustomer || sample.UpstreamStatus == UpstreamStatus.RejectedOperator))
				{
					hasRejectedSamples = true;
					break;
				}
			}
			if (hasRejectedSamples)
			{
				_violationList[_processSlotName].Add(new RalsatraMessage(Messages.MessageKeys.TalriTroWorklistImport_Success_TextAddition_UnclearOrInvalidSamples_msg));
			}
		}
	}
}
