/*
 * Looks up localized strings in an embedded JSON resource whose "string" property maps language
 * codes to key-to-text tables. The whole table is parsed on the first lookup and kept for the life
 * of the instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RenteVan.Mobile.Services
{
    public class StringResourceService : IStringResourceService
    {
        private Dictionary<string, Dictionary<string, string>> resources;

        public string GetStringResource(string key, string language)
        {
            string value = null;

            Dictionary<string, string> innerValue;
            if (resources == null)
            {
                using (StreamReader sr = new StreamReader(GetType().GetTypeInfo().Assembly.GetManifestResourceStream("RenteVan.Mobile.Resources.string_resource.json")))
                {
                    var data = JsonConvert.DeserializeObject<JObject>(sr.ReadToEnd());
                    var resourters = data["string"].Value<JObject>();
                    resources = resourters.ToObject<Dictionary<string, Dictionary<string, string>>>();
                }
            }

            // A null key or language, an unknown language or a missing key all yield null instead
            // of an exception.
            if(key != null && language != null)
            {
                if(resources.TryGetValue(language, out innerValue))
                {
                    innerValue.TryGetValue(key, out value);
                }
            }

            return value;
        }
    }
}
