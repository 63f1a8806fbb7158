/*
 * Serves lookup lists read from JSON and CSV resources embedded in the assembly. Each per-language
 * getter reads its whole file on first call into a dictionary keyed by language code, keeps that
 * dictionary in a field for later calls, then returns the list stored under the requested
 * language. The parameterless overloads pass the default language. JSON files go through two
 * helpers that pick one top-level property of the document and convert it, as an object or as an
 * array. Address data is parsed again from CSV on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenteVan.Mobile.Models;

namespace RenteVan.Mobile.Services
{
    public class MasterService : IMasterService
    {
        /// <summary>
        /// Default language key passed by every parameterless overload; it has to match a top-level
        /// language key inside each language-keyed resource for those overloads to return data.
        /// </summary>
        private static readonly string LANGUAGE = "ja";
        /// <summary>
        /// Each dictionary below caches one whole resource file, keyed by language code; null means
        /// that file has not been read yet.
        /// </summary>
        private Dictionary<string, List<CounterWordMaster>> counterWords;
        private Dictionary<string, List<CurrencyUnitMaster>> currencyUnits;
        private Dictionary<string, List<HSCodeMaster>> hsCodes;
        private Dictionary<string, List<OccupationMaster>> occupations;
        private Dictionary<string, List<PrefectureMaster>> prefectures;
        private Dictionary<string, List<LanguageMaster>> languages;
        private Dictionary<string, List<string>> departurePoints;
        private List<CultureMap> cultureMaps;

        public List<CounterWordMaster> GetCounterWordData(string language)
        {
            List<CounterWordMaster> masters = null;
            // The file is read only once per instance; later calls reuse the cached dictionary and
            // return the same list objects, so changes a caller makes to a returned list are seen
            // by later callers.
            if (counterWords == null)
            {
                counterWords = LoadDataFromFile<Dictionary<string, List<CounterWordMaster>>>("RenteVan.Mobile.Resources.counter_word_master.json", "counterWord");
            }

            // An unknown language leaves masters null, and that null is returned; a null language
            // makes TryGetValue throw ArgumentNullException.
            counterWords.TryGetValue(language, out masters);

            return masters;
        }

        public List<CounterWordMaster> GetCounterWordData()
        {
            return GetCounterWordData(LANGUAGE);
        }

        public List<CurrencyUnitMaster> GetCurrencyUnitData(string language)
        {
            List<CurrencyUnitMaster> masters = null;
            if (currencyUnits == null)
            {
                currencyUnits = LoadDataFromFile<Dictionary<string, List<CurrencyUnitMaster>>>("RenteVan.Mobile.Resources.currency_unit_master.json", "currencyUnit");
            }
            currencyUnits.TryGetValue(language, out masters);
            
            return masters;
        }

        public List<CurrencyUnitMaster> GetCurrencyUnitData()
        {
            return GetCurrencyUnitData(LANGUAGE);
        }

        public List<HSCodeMaster> GetHSCodeData(string language)
        {
            List<HSCodeMaster> masters = null;
            if (hsCodes == null)
            {
                // This file's top-level property is "HS", unlike the lower-camel names the other
                // master files use.
                hsCodes = LoadDataFromFile<Dictionary<string, List<HSCodeMaster>>>("RenteVan.Mobile.Resources.hs_master.json", "HS");
            }
            hsCodes.TryGetValue(language, out masters);

            return masters;
        }

        public List<HSCodeMaster> GetHSCodeData()
        {
            return GetHSCodeData(LANGUAGE);
        }

        public List<OccupationMaster> GetOccupationData(string language)
        {
            List<OccupationMaster> masters = null;
            if (occupations == null)
            {
                occupations = LoadDataFromFile<Dictionary<string, List<OccupationMaster>>>("RenteVan.Mobile.Resources.occupation_master.json", "occupation");
            }
            occupations.TryGetValue(language, out masters);

            return masters;
        }

        public List<OccupationMaster> GetOccupationData()
        {
            return GetOccupationData(LANGUAGE);
        }

        public List<PrefectureMaster> GetPrefectureData(string language)
        {
            List<PrefectureMaster> masters = null;
            if (prefectures == null)
            {
                prefectures = LoadDataFromFile<Dictionary<string, List<PrefectureMaster>>>("RenteVan.Mobile.Resources.prefecture_master.json", "prefecture");
            }
            prefectures.TryGetValue(language, out masters);

            // Returning early keeps OrderBy from being called on null, which would throw.
            if (masters == null)
            {
                return null;
            }

            // Data for "ja" is ordered by Code and every other language by Name. In both cases a
            // new sorted list is returned, so the cached list keeps its file order and callers
            // cannot reorder it.
            if (language == "ja")
            {
                return masters.OrderBy(prefecture => prefecture.Code).ToList();
            }
            else
            {
                return masters.OrderBy(prefecture => prefecture.Name).ToList();
            }
        }

        public List<PrefectureMaster> GetPrefectureData()
        {
            return GetPrefectureData(LANGUAGE);
        }

        public List<LanguageMaster> GetLanguageData()
        {
            return GetLanguageData(LANGUAGE);
        }

        public List<LanguageMaster> GetLanguageData(string language)
        {
            List<LanguageMaster> masters = null;
            if (languages == null)
            {
                languages = LoadDataFromFile<Dictionary<string, List<LanguageMaster>>>("RenteVan.Mobile.Resources.language_master.json", "language");
            }
            languages.TryGetValue(language, out masters);

            return masters;
        }

        /// <summary>
        /// Reads the embedded resource named by filename, parses it as a JSON object and converts
        /// the property named masterType, which must itself be an object, into T. If the resource
        /// name is wrong, GetManifestResourceStream returns null and the StreamReader constructor
        /// throws ArgumentNullException.
        /// </summary>
        private T LoadDataFromFile<T>(string filename, string masterType)
        {
            T loadedData;
            using (StreamReader sr = new StreamReader(GetType().GetTypeInfo().Assembly.GetManifestResourceStream(filename)))
            {
                var masterData = JsonConvert.DeserializeObject<JObject>(sr.ReadToEnd());
                loadedData = masterData[masterType].Value<JObject>().ToObject<T>();
            }

            return loadedData;
        }

        /// <summary>
        /// Works like LoadDataFromFile, but the selected property must be a JSON array, which suits
        /// list-shaped targets such as the culture mappings.
        /// </summary>
        private T LoadDataFromFileArray<T>(string filename, string masterType)
        {
            T loadedData;
            using (StreamReader sr = new StreamReader(GetType().GetTypeInfo().Assembly.GetManifestResourceStream(filename)))
            {
                var masterData = JsonConvert.DeserializeObject<JObject>(sr.ReadToEnd());
                loadedData = masterData[masterType].Value<JArray>().ToObject<T>();
            }

            return loadedData;
        }

        public List<string> GetDeparturePoint()
        {
            return GetDeparturePoint(LANGUAGE);
        }

        public List<string> GetDeparturePoint(string language)
        {
            List<string> departures = null;
            if (departurePoints == null)
            {
                departurePoints = LoadDataFromFile<Dictionary<string, List<string>>>("RenteVan.Mobile.Resources.departure_point_master.json", "departurePoint");
            }
            // As with the other masters, an unknown language yields null rather than an empty
            // list.
            departurePoints.TryGetValue(language, out departures);

            return departures;
        }

        public List<CultureMap> GetCultureMap()
        {
            if (cultureMaps == null)
            {
                // Culture mappings are not split by language, so the whole array is cached as one
                // list and shared by every caller.
                cultureMaps = LoadDataFromFileArray<List<CultureMap>>("RenteVan.Mobile.Resources.culture_mapping.json", "culture_mapping");
            }

            return cultureMaps;
        }

        private readonly string localResourceDir = System.IO.Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
            "Resources");

        /// <summary>
        /// 住所情報を取得
        /// </summary>
        public List<AddressMaster> GetAddress()
        {
            // A fresh list is built on each call, so the CSV is parsed again every time and each
            // caller gets an independent list.
            List<AddressMaster> masters = new List<AddressMaster>();

            if(masters.Count <= 0)
            {
                using (StreamReader sr = new StreamReader(GetType().GetTypeInfo().Assembly.GetManifestResourceStream("RenteVan.Mobile.Resources.address_master.csv")))
                {
                    // Every line, including any header line, becomes one AddressMaster.
                    while (!sr.EndOfStream)
                    {
                        var line = sr.ReadLine();
                        // Lines are split on every comma with no quote handling, so a field
                        // holding a comma becomes two pieces. For the line "a,b,c" AddressMaster
                        // receives the three strings a, b and c in column order.
                        var pieces = line.Split(',');

                        List<string> temp = new List<string>();
                        temp.AddRange(pieces);

                        AddressMaster master = new AddressMaster(temp);

                        masters.Add(master);
                    }
                }
            }
            return masters;
        }
    }
}
