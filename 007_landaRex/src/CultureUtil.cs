/*
 * Builds the neutral languages and the countries from .NET's culture data, wraps each in a
 * Language or Country object and keeps both lists in static fields after the first use.
 * LanguagesSorted and CountriesSorted fill these caches and return a new copy of the list on each
 * call, so a caller can reorder or shorten its list without changing the cache, while the objects
 * inside are shared. CurrentLanguage and GetCountryByIsoId look their result up in those lists, so
 * a match is the cached object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace landaRex
{
    /// <summary>
    /// Languages and countries known to the system, for the language and country choices.
    /// </summary>
    public static class CultureUtil
    {
        // Built once, so that the same language or country is always the same object.
        private static List<Language> mLanguages;
        private static List<Country> mCountries;

        public class Language
        {
            public Language(CultureInfo culture)
            {
                DisplayName = culture.NativeName;
                EnglishName = culture.EnglishName;
                LanguageId = culture.TwoLetterISOLanguageName;
            }

            public string DisplayName { get; private set; }
            public string EnglishName { get; private set; }
            public string LanguageId { get; private set; }

            public override string ToString()
            {
                return DisplayName;
            }
        }

        public class Country
        {
            public Country(RegionInfo region)
            {
                CountryId = region.TwoLetterISORegionName;
                DisplayName = region.DisplayName;
                EnglishName = region.EnglishName;
            }

            /// <summary>The ISO 3166 two-letter id.</summary>
            public string CountryId { get; private set; }
            public string DisplayName { get; private set; }
            public string EnglishName { get; private set; }

            public override string ToString()
            {
                return DisplayName;
            }
        }

        /// <summary>
        /// The neutral language of the current UI culture.
        /// </summary>
        public static Language CurrentLanguage
        {
            get
            {
                CultureInfo ci = CultureInfo.CurrentUICulture;
                // Climbs from a specific culture to its neutral parent, e.g. de-CH to de, and
                // stops before the invariant culture, which is the root of every parent chain.
                while (!ci.IsNeutralCulture && ci.Parent != null && ci.Parent != CultureInfo.InvariantCulture)
                    ci = ci.Parent;
                // An invariant UI culture has no language of its own, so English is used in its
                // place.
                if (ci == CultureInfo.InvariantCulture || string.IsNullOrEmpty(ci.Name))
                    ci = CultureInfo.GetCultureInfo("en");
                // A language left out of the list at build time, such as one without a two-letter
                // code, still gets a Language, but a new object that is not cached.
                return LanguagesSorted.Find(l => l.LanguageId == ci.TwoLetterISOLanguageName) ?? new Language(ci);
            }
        }

        /// <summary>
        /// The neutral languages, sorted by their English name.
        /// </summary>
        public static List<Language> LanguagesSorted
        {
            get
            {
                if (mLanguages != null)
                    return new List<Language>(mLanguages);
                List<Language> list = new List<Language>();
                foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
                {
                    // Drops the invariant culture, whose name is empty, and languages whose code
                    // is not two letters long.
                    if (!string.IsNullOrEmpty(ci.Name) && ci.TwoLetterISOLanguageName.Length == 2)
                        list.Add(new Language(ci));
                }
                // Ordinal comparison keeps the language order the same whatever the current
                // culture is.
                list.Sort((a, b) => string.Compare(a.EnglishName, b.EnglishName, StringComparison.OrdinalIgnoreCase));
                mLanguages = list;
                return new List<Language>(list);
            }
        }

        /// <summary>
        /// The countries of the specific cultures, one each, sorted by their display name.
        /// </summary>
        public static List<Country> CountriesSorted
        {
            get
            {
                if (mCountries != null)
                    return new List<Country>(mCountries);
                Dictionary<string, Country> byId = new Dictionary<string, Country>();
                foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
                {
                    RegionInfo region;
                    // RegionInfo rejects some culture names with an ArgumentException; those
                    // cultures are skipped.
                    try { region = new RegionInfo(ci.Name); }
                    catch (ArgumentException) { continue; }
                    // Several cultures name the same region (en-CA and fr-CA both give CA); only
                    // the first one met is kept. Region codes that are not two letters long are
                    // left out.
                    if (region.TwoLetterISORegionName.Length == 2 && !byId.ContainsKey(region.TwoLetterISORegionName))
                        byId.Add(region.TwoLetterISORegionName, new Country(region));
                }
                List<Country> list = new List<Country>(byId.Values);
                // The order follows the current culture as it is on the first call; the cache
                // keeps that order afterwards.
                list.Sort((a, b) => string.Compare(a.DisplayName, b.DisplayName, StringComparison.CurrentCultureIgnoreCase));
                mCountries = list;
                return new List<Country>(list);
            }
        }

        /// <summary>
        /// The country of an ISO id (any case), or null.
        /// </summary>
        public static Country GetCountryByIsoId(string isoId)
        {
            if (string.IsNullOrEmpty(isoId))
                return null;
            // Searches linearly, ignoring case, so both "de" and "DE" find the same cached
            // Country.
            return CountriesSorted.Find(c => string.Equals(c.CountryId, isoId, StringComparison.OrdinalIgnoreCase));
        }
    }
}
