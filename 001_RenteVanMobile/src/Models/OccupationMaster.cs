/*
 * Occupation master row: JSON key, code and name map to properties, and Code is what is matched.
 */
using Newtonsoft.Json;

namespace RenteVan.Mobile.Models
{
    /// <summary>
    /// 職業マスタ
    /// </summary>
    public class OccupationMaster
    {
        [JsonProperty("key")]
        public int Key { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
