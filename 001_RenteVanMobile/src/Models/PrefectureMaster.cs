/*
 * Prefecture master row: JSON key, code and name map to properties, and Code is what is matched.
 */
using Newtonsoft.Json;

namespace RenteVan.Mobile.Models
{
    /// <summary>
    /// 都道府県マスタ
    /// </summary>
    public class PrefectureMaster
    {
        [JsonProperty("key")]
        public int Key { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
