/*
 * Deserialized master row: JSON keys key, code and name map to these properties, and lookups match
 * on Code.
 */
using Newtonsoft.Json;

namespace RenteVan.Mobile.Models
{
    /// <summary>
    /// 単位マスタ（Key 1 は全言語に必要）
    /// </summary>
    public class CounterWordMaster
    {
        [JsonProperty("key")]
        public int Key { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
