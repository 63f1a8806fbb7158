/*
 * Pairs a culture code with a language name read from the JSON keys "code" and "language".
 */
using Newtonsoft.Json;


namespace RenteVan.Mobile.Models
{
    public class CultureMap
    {

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }
    }
}
