// Stand-in for the host framework's internationalization (Ralsatra.ApplicationFramework.Internationalization):
// MessageKey, a key into a resource class's ResourceManager, and the messages built from keys and fixed texts,
// which give their text, formatted in the current culture, through ToString().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace Ralsatra.ApplicationFramework.Internationalization
{
    /// <summary>
    /// A resource key of a resource class: the resource manager, the resource name and the message id.
    /// </summary>
    public class MessageKey
    {
        public MessageKey(ResourceManager resourceManager, string name, int id)
        {
            if (resourceManager == null)
            {
                throw new ArgumentNullException("resourceManager");
            }

            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            this.ResourceManager = resourceManager;
            this.Name = name;
            this.Id = id;
        }

        public int Id { get; private set; }

        internal ResourceManager ResourceManager { get; private set; }

        internal string Name { get; private set; }

        /// <summary>
        /// A key stands for its resource name where a string is expected (e.g. a validation result's tag).
        /// </summary>
        public static implicit operator string(MessageKey key)
        {
            return key == null ? null : key.Name;
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// The resource text in the given UI culture; the key name when the resource has no such entry.
        /// </summary>
        internal string GetText(CultureInfo uiCulture)
        {
            return this.ResourceManager.GetString(this.Name, uiCulture) ?? this.Name;
        }
    }

    /// <summary>
    /// A message whose text is resolved when it is shown, in the current (UI) culture.
    /// </summary>
    public abstract class RalsatraMessageBase
    {
        /// <summary>
        /// The key of the message; null for a message that is not read from a resource.
        /// </summary>
        public abstract MessageKey MessageId { get; }

        public override string ToString()
        {
            return this.GetText(false);
        }

        /// <summary>
        /// The text for the user interface (the current UI culture; the same text as ToString()).
        /// </summary>
        public string ToStringUI()
        {
            return this.GetText(false);
        }

        /// <summary>
        /// The text, preceded by the message id where the message has one.
        /// </summary>
        public string ToStringWithId()
        {
            return this.GetText(true);
        }

        public string ToStringUIWithId()
        {
            return this.GetText(true);
        }

        /// <summary>
        /// The text; resources are looked up in <paramref name="uiCulture"/>, arguments formatted in <paramref name="culture"/>.
        /// </summary>
        internal abstract string GetText(CultureInfo uiCulture, CultureInfo culture, bool withId);

        private string GetText(bool withId)
        {
            return this.GetText(CultureInfo.CurrentUICulture, CultureInfo.CurrentCulture, withId);
        }
    }

    /// <summary>
    /// A message from a resource text and the arguments for its placeholders.
    /// </summary>
    public class RalsatraMessage : RalsatraMessageBase
    {
        private readonly MessageKey messageKey;

        private readonly object[] arguments;

        public RalsatraMessage(MessageKey messageKey, params object[] arguments)
        {
            if (messageKey == null)
            {
                throw new ArgumentNullException("messageKey");
            }

            this.messageKey = messageKey;
            this.arguments = arguments ?? new object[0];
        }

        public override MessageKey MessageId
        {
            get { return this.messageKey; }
        }

        /// <summary>
        /// A message with a text given as it is (not from a resource).
        /// </summary>
        public static RalsatraMessageBase CreateMessageWrapperForFixedValue(string value)
        {
            return new FixedValueRalsatraMessage(value);
        }

        internal override string GetText(CultureInfo uiCulture, CultureInfo culture, bool withId)
        {
            string text = this.messageKey.GetText(uiCulture);
            if (this.arguments.Length > 0)
            {
                object[] values = this.arguments
                    .Select(argument => argument is RalsatraMessageBase ? ((RalsatraMessageBase)argument).GetText(uiCulture, culture, false) : argument)
                    .ToArray();
                text = string.Format(culture, text, values);
            }

            return withId ? string.Format(CultureInfo.InvariantCulture, "{0}: {1}", this.messageKey.Id, text) : text;
        }
    }

    /// <summary>
    /// A message with a text given as it is (not from a resource).
    /// </summary>
    public class FixedValueRalsatraMessage : RalsatraMessageBase
    {
        private readonly string value;

        public FixedValueRalsatraMessage(string value)
        {
            this.value = value;
        }

        public override MessageKey MessageId
        {
            get { return null; }
        }

        internal override string GetText(CultureInfo uiCulture, CultureInfo culture, bool withId)
        {
            return this.value;
        }
    }

    /// <summary>
    /// A message made of other messages, one per line.
    /// </summary>
    public class CompositeRalsatraMessage : RalsatraMessageBase
    {
        private readonly List<RalsatraMessageBase> messages = new List<RalsatraMessageBase>();

        public CompositeRalsatraMessage()
        {
        }

        public CompositeRalsatraMessage(IEnumerable<RalsatraMessageBase> messages)
        {
            if (messages != null)
            {
                this.messages.AddRange(messages.Where(message => message != null));
            }
        }

        public override MessageKey MessageId
        {
            get { return null; }
        }

        public void AppendMessage(RalsatraMessageBase message)
        {
            if (message != null)
            {
                this.messages.Add(message);
            }
        }

        internal override string GetText(CultureInfo uiCulture, CultureInfo culture, bool withId)
        {
            return string.Join(Environment.NewLine, this.messages.Select(message => message.GetText(uiCulture, culture, withId)));
        }
    }
}

namespace Ralsatra.ApplicationFramework.Internationalization
{
    using Microsoft.Practices.EnterpriseLibrary.Validation;

    /// <summary>The translatable message of a validation result.</summary>
    public static class ValidationResultMessageExtensions
    {
        extension(ValidationResult result)
        {
            public RalsatraMessageBase LazyResolvedMessage
            {
                get { return result.MessageObject as RalsatraMessageBase ?? new FixedValueRalsatraMessage(result.Message); }
            }
        }
    }

    /// <summary>
    /// Formats a text with its arguments in the given culture.
    /// </summary>
    public static class StringFormatter
    {
        public static string Format(IFormatProvider provider, string format, params object[] args)
        {
            return string.Format(provider, format, args);
        }
    }
}
