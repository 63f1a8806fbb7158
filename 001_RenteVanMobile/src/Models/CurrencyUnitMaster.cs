/*
 * Currency master row read from JSON, plus a Selected flag that is not serialized. Selected is the
 * only property that raises change notifications.
 */
using Newtonsoft.Json;
using Prism.Mvvm;

namespace RenteVan.Mobile.Models
{
    /// <summary>
    /// 通貨単位マスタ
    /// </summary>
    public class CurrencyUnitMaster : BindableBase
    {
        [JsonProperty("key")]
        public int Key { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// 地域（通貨選択の地域名と一致させる）
        /// </summary>
        [JsonProperty("area")]
        public string Area { get; set; }

        /// <summary>
        /// 主要通貨か
        /// </summary>
        [JsonProperty("isPrimary")]
        public bool IsPrimary { get; set; }

        /// <summary>
        /// The backing field for Selected. SetProperty raises PropertyChanged only when the value
        /// really changes, so a bound check mark updates. Changing the JSON-loaded properties
        /// raises no notification.
        /// </summary>
        private bool _selected;

        /// <summary>
        /// 選択状態（JSONからは読まない）
        /// </summary>
        [JsonIgnore]
        public bool Selected
        { get => _selected; set => SetProperty(ref _selected, value); }
    }
}
