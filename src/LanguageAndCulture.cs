using System;
using System.Globalization;

namespace allalor.localization.driver
{
    /// <summary>
    /// Provides a more strongly typed replacement for tuples of string,
    /// where the first string denotes a language and the second string
    /// implies a culture.
    /// </summary>
    public class LanguageAndCulture
    {
        /// <summary>
        /// Construct a LanguageAndCulture from the specified string of
        /// language and CultureInfo.
        /// </summary>
        /// <param name="language">
        /// is expected to be a two or three letter
        /// ISO 639-1 language code.
        /// </param>
        /// <param name="cultureInfo">
        /// defines the culture in which this object shall live.
        /// </param>
        public LanguageAndCulture(string language, CultureInfo cultureInfo)
        {
            // An empty language is rejected too, reported as ArgumentNullException.
            if (string.IsNullOrEmpty(language))
            {
                throw new ArgumentNullException("language");
            }

            if (cultureInfo == null)
            {
                throw new ArgumentNullException("cultureInfo");
            }

            Language = language;
            CultureInfo = cultureInfo;
        }

        /// <summary>
        /// Accesses the string of language.
        /// </summary>
        public string Language { get; private set; }
        /// <summary>
        /// Accesses the CultureInfo.
        /// </summary>
        public CultureInfo CultureInfo { get; private set; }

        /// <summary>
        /// Equals if they have equal strings and also
        /// the same CultureInfos.
        /// </summary>
        public static bool operator ==(LanguageAndCulture first, LanguageAndCulture second)
        {
            // This also makes two null references equal.
            if (object.ReferenceEquals(first, second))
            {
                return true;
            }

            // The casts to object keep these null checks from calling this operator again, which
            // would recurse without end.
            if ((object)first == null || (object)second == null)
            {
                return false;
            }

            // String == is ordinal and case-sensitive, so "en" and "EN" are different languages.
            return first.Language == second.Language &&
                first.CultureInfo.Equals(second.CultureInfo);
        }

        /// <summary>
        /// Unequals if either the strings are unequal or
        /// the CultureInfos are unequal.
        /// </summary>
        public static bool operator !=(LanguageAndCulture first, LanguageAndCulture second)
        {
            return !(first == second);
        }

        public override bool Equals(object obj)
        {
            var lang = obj as LanguageAndCulture;
            // Cast to object so the overloaded == is not used for the null test.
            if ((object)lang == null)
            {
                return false;
            }

            return this == lang;
        }

        public bool Equals(LanguageAndCulture other)
        {
            return this == other;
        }

        public override int GetHashCode()
        {
            // Both parts are never null after construction, so this cannot throw. Pairs that are
            // equal under == give the same hash.
            return Language.GetHashCode() ^ CultureInfo.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("[LanguageAndCulture Language='{0}', CultureInfo='{1}']",
                                 Language, CultureInfo);
        }
    }
}
