// Stand-in for the host theme's message items: a message shown in a message list, with its kind.
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ralsatra.Theme.Utility
{
    public enum MessageItemType
    {
        Info,
        Warning,
        Error
    }

    /// <summary>The priority a message is listed with.</summary>
    public enum MessagePriority
    {
        Info,
        Warning,
        Error
    }

    /// <summary>A message shown in a list of messages.</summary>
    [Serializable]
    public class MessageItem
    {
        public MessageItem(RalsatraMessageBase message, MessageItemType type)
        {
            this.Message = message;
            this.Type = type;
        }

        public RalsatraMessageBase Message { get; private set; }

        public MessageItemType Type { get; private set; }

        public MessagePriority Priority
        {
            get { return (MessagePriority)this.Type; }
        }

        /// <summary>The message text; identical messages have identical texts.</summary>
        public string MessageWithId
        {
            get { return this.Message == null ? string.Empty : this.Message.ToString(); }
        }
    }

    [Serializable]
    public class InfoMessageItem : MessageItem
    {
        public InfoMessageItem(RalsatraMessageBase message)
            : base(message, MessageItemType.Info)
        {
        }
    }

    [Serializable]
    public class WarningMessageItem : MessageItem
    {
        public WarningMessageItem(RalsatraMessageBase message)
            : base(message, MessageItemType.Warning)
        {
        }
    }

    [Serializable]
    public class ValidationErrorMessageItem : MessageItem
    {
        public ValidationErrorMessageItem(RalsatraMessageBase message)
            : base(message, MessageItemType.Error)
        {
        }
    }

    /// <summary>Turns a validation result into a message item.</summary>
    public static class ValidationResultConverter
    {
        public static MessageItem ConvertToMessageItem(this ValidationResult result)
        {
            return new ValidationErrorMessageItem(new FixedValueRalsatraMessage(result.Message));
        }
    }
}
