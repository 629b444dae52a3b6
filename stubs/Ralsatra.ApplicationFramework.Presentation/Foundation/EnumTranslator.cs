// Stand-in for the host framework's enum translation: the text shown for an enumeration value.
using System;
using System.Linq;

namespace Ralsatra.ApplicationFramework.Internationalization
{
    public class EnumTranslation<T>
    {
        public EnumTranslation(T value, RalsatraMessageBase translation)
        {
            this.Value = value;
            this.Translation = translation;
        }

        public T Value { get; private set; }

        public RalsatraMessageBase Translation { get; private set; }

        /// <summary>The short form of the text (here: the capitals of the value's name, e.g. NTC).</summary>
        public RalsatraMessageBase AcronymTranslation
        {
            get { return new FixedValueRalsatraMessage(new string(this.Value.ToString().Where(char.IsUpper).ToArray())); }
        }
    }

    /// <summary>Translates an enumeration value into its display text (here: its name).</summary>
    public class EnumTranslator<T> where T : struct
    {
        public EnumTranslation<T> Translate(T value)
        {
            return new EnumTranslation<T>(value, new FixedValueRalsatraMessage(value.ToString()));
        }
    }
}
