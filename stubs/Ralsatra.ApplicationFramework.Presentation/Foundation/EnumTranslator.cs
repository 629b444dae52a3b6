// Stand-in for the host framework's enum translation: the text shown for an enumeration value.
using System;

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
