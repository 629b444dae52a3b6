/*
 * Imports a result file on a worker thread: it takes a path from the payload, deserializes the XML
 * into a ResultFile, verifies the file's signature through a signer service resolved from the
 * container, checks that it holds at least one sample, then copies each sample's SamplePosition
 * into Position and sorts the list. The outcome is reported through a completed event carrying
 * either the parsed file or a RalsatraException with a localized message and a null file. The
 * path, file name and parsed file live in fields so that CreateExceptionArguments, called from the
 * catch, can name the file in its message. The ShouldStop result is passed as the canceled flag.
 */
using Ident.ObjectModel.TalriTroSPImport;
using Ident.ObjectModel.TalriTroSPImport.ThirdLevel;
using Ident.Setup.Services.TalriTroSPImport.Events;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;
using static Ident.Setup.Resources.ErrorMessages;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace Ident.Setup.Services.TalriTroSPImport
{
    public class TalriTroSPImportWorker : WorkerThreadBase<TalriTroSPImportCompletedEvent,
                                                     TalriTroSPImportCompletedArgs,
                                                     AsyncServiceProgressEvent<AsyncServiceProgressArgs>,
                                                     AsyncServiceProgressArgs>
    {
        /// <summary>
        /// Used only to resolve the signer service during the checksum step.
        /// </summary>
        private readonly IUnityContainer _container;
        /// <summary>
        /// Full path from the payload, copied into every completion argument, failures included.
        /// </summary>
        private string _resultFilePath;
        /// <summary>
        /// Holds just the file name part of the path, for example C:\in\run.xml gives run.xml, and
        /// is what the user-facing messages show.
        /// </summary>
        private string _talritroSPFile;
        /// <summary>
        /// Deserialized file; not reset between runs, only overwritten when deserialization runs.
        /// </summary>
        private ResultFile _nextSampleFile;

        public TalriTroSPImportWorker(string name, ServiceHandle handle, IEventAggregator eventAggregator, IDispatcher dispatcher, IRalsatraLoggerFacade logger, IUnityContainer container)
            : base(name, handle, eventAggregator, dispatcher, logger)
        {
            this._container = container;
        }

        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "RB: All occuring exceptions are intended to be handled the same way.")]
        public override void DoWork(object data)
        {
            // Anything that is not a TalriTroSPImportPayload becomes null through the cast and is
            // rejected below.
            var payLoad = data as TalriTroSPImportPayload;

            // A missing payload and a blank path are both reported as ArgumentNullException, which
            // CreateExceptionArguments wraps into the generic exception-occurred message.
            if (payLoad == null || string.IsNullOrWhiteSpace(payLoad.PathToImportFile))
            {
                this.SendCompletedEvent(this.CreateExceptionArguments(new ArgumentNullException(nameof(payLoad))));

                return;
            }

            _resultFilePath = payLoad.PathToImportFile;
            _talritroSPFile = Path.GetFileName(_resultFilePath);

            try
            {
                var serializer = new XmlSerializer(typeof(ResultFile));

                // The reader is disposed before the checks; later steps use the parsed object, and
                // the signature check works from the path instead.
                using (var reader = XmlReader.Create(_resultFilePath))
                {
                    // A root element that does not match ResultFile is reported with the same
                    // invalid-content message as the content check further down.
                    if (!serializer.CanDeserialize(reader))
                    {
                        var message =
                            new RalsatraMessage(MessageKeys.TalriTroSPImport_InvalidContent_msg, _talritroSPFile);
                        this.SendCompletedEvent(new TalriTroSPImportCompletedArgs(
                                                    new RalsatraException(message),
                                                    this.ShouldStop(),
                                                    this.Handle,
                                                    _resultFilePath,
                                                    null));
                        return;
                    }

                    // Parsing runs before the signature check, so malformed XML surfaces as an
                    // exception caught below, not as a checksum failure.
                    _nextSampleFile = serializer.Deserialize(reader) as ResultFile;
                }

                // The signature is verified against the file on disk by path, not against the
                // parsed object.
                if (!this.CheckTalriTroFileChecksum())
                {
                    var message =
                        new RalsatraMessage(MessageKeys.TalriTroSPImport_InvalidChecksum_msg, _talritroSPFile);
                    this.SendCompletedEvent(new TalriTroSPImportCompletedArgs(
                                                new RalsatraException(message),
                                                this.ShouldStop(),
                                                this.Handle,
                                                _resultFilePath,
                                                null));
                    return;
                }

                if (!this.CheckTalriTroFileContent())
                {
                    var message =
                        new RalsatraMessage(MessageKeys.TalriTroSPImport_InvalidContent_msg, _talritroSPFile);
                    this.SendCompletedEvent(new TalriTroSPImportCompletedArgs(
                                                new RalsatraException(message),
                                                this.ShouldStop(),
                                                this.Handle,
                                                _resultFilePath,
                                                null));
                    return;
                }

                // Sorting happens in place on the deserialized list, so the file sent back carries
                // the reordered samples.
                var sampleList = _nextSampleFile.BatchTrack.SampleTrack;

                SortSamplePosition(sampleList);

                // Indicate that the import was successful.
                // Send result back to view.
                this.SendCompletedEvent(
                    new TalriTroSPImportCompletedArgs(
                        null,
                        this.ShouldStop(),
                        this.Handle,
                        _resultFilePath,
                        _nextSampleFile));
            }
            catch (Exception exception)
            {
                // Exceptions from reading, parsing, the signer service or sorting all end here; a
                // completed event is still sent, with a null file.
                this.SendCompletedEvent(this.CreateExceptionArguments(exception));
            }
        }

        /// <summary>
        /// A non-Ralsatra exception is wrapped in a new RalsatraException whose message holds the
        /// file name and the original text, with the original kept as inner exception; a
        /// RalsatraException passes through as is. Both branches log an error and return a null
        /// file.
        /// </summary>
        protected override TalriTroSPImportCompletedArgs CreateExceptionArguments(Exception ex)
        {
            var exception = ex as RalsatraException;
            if (exception == null)
            {
                // Caused file not found, read ect. -> Exception occurred
                var msg = new RalsatraMessage(MessageKeys.TalriTroSPImport_ExceptionOccurred_msg, _talritroSPFile, ex.Message);
                this.Log(RalsatraLogLevel.Error, RalsatraLogCategory.Service, msg);

                return new TalriTroSPImportCompletedArgs(new RalsatraException(msg, ex),
                    this.ShouldStop(),
                    this.Handle,
                    _resultFilePath,
                    null);
            }

            this.Log(RalsatraLogLevel.Error, RalsatraLogCategory.Service, exception.MessageWrapper);

            return new TalriTroSPImportCompletedArgs(
                exception,
                this.ShouldStop(),
                this.Handle,
                _resultFilePath,
                null);
        }

        /// <summary>
        /// The service is resolved from the container on each call rather than stored.
        /// </summary>
        private bool CheckTalriTroFileChecksum()
        {
            // File checksum was valid?
            var signerService = _container.Resolve<ITalritroSignerService>();

            // A false result leads to the invalid-checksum message; an exception thrown by the
            // service reaches the catch in DoWork.
            return signerService.VerifySignature(_resultFilePath);
        }

        /// <summary>
        /// Returns false for a missing BatchTrack or an empty sample list; a null SampleTrack would
        /// throw on Count and be handled by the catch in DoWork.
        /// </summary>
        private bool CheckTalriTroFileContent()
        {
            if (_nextSampleFile.BatchTrack == null)
            {
                return false;
            }

            if (_nextSampleFile.BatchTrack.SampleTrack.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// List.Sort uses the default comparison of SampleTrackNode, which must exist or Sort
        /// throws InvalidOperationException and the import fails through the catch.
        /// </summary>
        private void SortSamplePosition(List<SampleTrackNode> sampleList)
        {
            foreach (var sampleTrackNode in sampleList)
            {
                // Each Position is overwritten from SamplePosition before the sort runs over the
                // list.
                sampleTrackNode.Position = sampleTrackNode.SamplePosition;
            }

            // The resultfile isn't in order, sort it for the import algorithm.
            sampleList.Sort();
        }
    }
}
