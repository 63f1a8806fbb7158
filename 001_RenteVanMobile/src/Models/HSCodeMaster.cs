/*
 * Deserialized master row whose JSON keys key, code and name map to Key, Code and Name.
 */
using Newtonsoft.Json;

namespace RenteVan.Mobile.Models
{
    /// <summary>
    /// 品目マスタ（Key 1 は「なし」）
    /// </summary>
    public class HSCodeMaster
    {
        [JsonProperty("key")]
        public int Key { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
