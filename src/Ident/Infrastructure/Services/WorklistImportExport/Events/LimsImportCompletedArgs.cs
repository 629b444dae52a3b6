using System.Collections.Generic;
using Ident.ObjectModel.Worklists;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Infrastructure.Services.WorklistImportExport.Events
{
    /// <summary>
    /// Holds the results of a async service call that imports Lims worklists
    /// </summary>
    public class LimsImportCompletedArgs : AsyncServiceCompletedArgs
    {
        /// <summary>
        /// Holds the success/failure state of the service call
        /// </summary>
        private readonly bool result;

        /// <summary>
        /// Holds the imported worklist.
        /// </summary>
        private Worklist worklist;
        
        /// <summary>
        /// Holds the genereated warning messages
        /// </summary>
        private List<RalsatraMessageBase> messages;

        /// <summary>
        /// Holds the genereated info messages
        /// </summary>
        private List<RalsatraMessageBase> infoMessages;

        /// <summary>
        /// Marks whether at least one worklist (the imported one) already exists in the database
        /// </summary>
        private bool isDuplicateWorklistPresent;

        /// <summary>
        /// Initializes a new instance of the <see cref="LimsImportCompletedArgs"/> class.
        /// </summary>
        /// <param name="error">Any error that was raised during execution of the service</param>
        /// <param name="canceled">Holds a value indicating whether the service was canceled</param>
        /// <param name="handle">Handle of the completed service request</param>
        /// <param name="result"><c>true</c> if the service succeeded; otherwise <c>false</c></param>
        /// <param name="worklist">The service result</param>
        /// <param name="messages">Any warning messages that were raised during execution of the service</param>
        /// <param name="infoMessages">Any information messages that were raised during execution of the service</param>
        /// <param name="duplicateWorklistPresent"><c>true</c> if at least one existing worklist is a duplication of the imported worklist; otherwise <c>false</c></param>
        public LimsImportCompletedArgs(RalsatraException error, bool canceled, ServiceHandle handle, bool result, Worklist worklist, List<RalsatraMessageBase> messages, List<RalsatraMessageBase> infoMessages, bool duplicateWorklistPresent) :
            base(error, canceled, handle)
        {
            // Result is readonly and fixed here; unlike Worklist and IsDuplicateWorklistPresent,
            // no derived class can change it afterwards.
            this.result = result;
            this.Worklist = worklist;
            // Both lists are kept by reference, not copied, and not checked for null, so a caller
            // that later changes its list changes what subscribers see.
            this.Messages = messages;
            this.IsDuplicateWorklistPresent = duplicateWorklistPresent;
            this.InfoMessages = infoMessages;
        }

        /// <summary>
        /// Gets the success state of the service call
        /// </summary>
        public bool Result
        {
            // Result is independent of the error and canceled flags passed to the base; the
            // constructor derives neither from the other.
            get { return this.result; }
        }

        /// <summary>
        /// Gets the worklist the service returned.
        /// </summary>
        public Worklist Worklist
        {
            get
            {
                return this.worklist;
            }

            // Protected so a derived args class can replace the worklist after construction;
            // nothing checks the value, so it may be null.
            protected set
            {
                this.worklist = value;
            }
        }

        /// <summary>
        /// Holds the genereated warning messages
        /// </summary>
        public List<RalsatraMessageBase> Messages
        {
            get
            {
                return this.messages;
            }
            // Private, so only the constructor sets the list, though callers can still add to or
            // remove from the returned list itself.
            private set
            {
                this.messages = value;
            }
        }

        /// <summary>
        /// Holds the genereated info messages
        /// </summary>
        public List<RalsatraMessageBase> InfoMessages
        {
            get
            {
                return this.infoMessages;
            }
            private set
            {
                this.infoMessages = value;
            }
        }

        /// <summary>
        /// Marks whether at least one worklist is a duplication of the imported worklist
        /// </summary>
        public bool IsDuplicateWorklistPresent
        {
            get
            {
                return this.isDuplicateWorklistPresent;
            }
            // Protected like the Worklist setter, so a subclass may change the flag after
            // construction.
            protected set
            {
                this.isDuplicateWorklistPresent = value;
            }
        }
    }
}
