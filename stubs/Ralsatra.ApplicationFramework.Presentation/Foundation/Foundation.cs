// Stand-in for the host framework's foundation: events, exceptions, model bases, security, logging, dispatcher and utilities.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ralsatra.ApplicationFramework.Foundation.Events
{
    public class EventAggregatorEventBase<TPayload> : CompositePresentationEvent<TPayload>
    {
    }

    public class EmptyEventArgument
    {
        public static readonly EmptyEventArgument Empty = new EmptyEventArgument();
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Exceptions
{
    /// <summary>An exception that carries a translatable message.</summary>
    [Serializable]
    public class RalsatraException : Exception
    {
        public RalsatraException(RalsatraMessageBase messageWrapper)
            : this(messageWrapper, null)
        {
        }

        public RalsatraException(RalsatraMessageBase messageWrapper, Exception innerException)
            : base(messageWrapper == null ? null : messageWrapper.ToString(), innerException)
        {
            this.MessageWrapper = messageWrapper;
        }

        public RalsatraMessageBase MessageWrapper { get; private set; }
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Model
{
    /// <summary>
    /// Base of bindable objects: property change notification and validation of their attributes. A change of a property
    /// may change the object's validity: after it, the object also reports a change of IsValid.
    /// </summary>
    [Serializable]
    public abstract class ObjectModelBase : INotifyPropertyChanged
    {
        private const string IsValidPropertyName = "IsValid";

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Whether the object's validation finds nothing.</summary>
        public bool IsValid
        {
            get { return this.Validate().IsValid; }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            // IsValid is the object's own validation: results another object found for it (ExternalValidationResults) leave it
            handler = this.PropertyChanged;
            if (handler != null && propertyName != IsValidPropertyName && propertyName != "ExternalValidationResults")
            {
                handler(this, new PropertyChangedEventArgs(IsValidPropertyName));
            }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public virtual ValidationResults Validate()
        {
            return Validation.Validate(this);
        }
    }

    [Serializable]
    public abstract class TransferObjectBase : ObjectModelBase
    {
        /// <summary>Results another object's validation found for this object (null: none).</summary>
        public Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults ExternalValidationResults { get; private set; }

        public void SetExternalValidationResult(object source, Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults results)
        {
            this.ExternalValidationResults = results;
            this.OnPropertyChanged("ExternalValidationResults");
        }

        /// <summary>The object's own validation and the results another object's validation set on it.</summary>
        public override ValidationResults Validate()
        {
            var results = base.Validate();
            if (this.ExternalValidationResults != null)
            {
                results.AddAllResults(this.ExternalValidationResults);
            }

            return results;
        }
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Logging
{
    public enum RalsatraLogLevel
    {
        Debug,
        Info,
        Information = Info,
        Warning,
        Error
    }

    public enum RalsatraLogCategory
    {
        Application,
        Bootstrapper,
        Communication,
        Device,
        Error,
        ManualCorrection,
        Presentation,
        Service,
        Setup,
        UI,
        Validation,
        Workflow,
        WORKFLOW = Workflow
    }

    public interface IRalsatraLoggerFacade
    {
        void Log(RalsatraLogLevel level, RalsatraLogCategory category, RalsatraMessageBase message);

        void Log(RalsatraLogCategory category, Exception exception);
    }
}

namespace Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers
{
    /// <summary>The UI thread's dispatcher, behind an interface.</summary>
    /// <summary>The thread's component dispatcher (modal dialogs enter and leave thread modality through it).</summary>
    public interface IComponentDispatcher
    {
        void PushModal();

        void PopModal();
    }
}
