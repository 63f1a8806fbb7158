/*
 * Represents a selectable language row loaded from JSON and maps its three-digit Code to an app
 * language code. Its static helpers read the language stored in the application properties and
 * fall back to Japanese when none is set.
 */
using Newtonsoft.Json;
using Prism.Mvvm;
using Xamarin.Forms;


namespace RenteVan.Mobile.Models
{
    public class LanguageMaster : BindableBase
    {
        /// <summary>
        /// 日本語
        /// </summary>
        public static string LANG_CODE_JAPANESE = "ja";

        [JsonProperty("key")]
        public int Key { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        private bool _selected;

        /// <summary>
        /// SetProperty raises a change notification only when the value actually changes, so bound
        /// views can refresh the selection.
        /// </summary>
        public bool Selected
        { get => _selected; set => SetProperty(ref _selected, value); }

        public string GetAppLangCode()
        {
            var result = "ja"; // 日本語
            // For example, Code "003" gives "zh-cn". Any code not listed, including null, keeps
            // the initial "ja".
            switch (Code)
            {
                // 日本語
                case "001":
                    result = "ja";
                    break;
                // 英語
                case "002":
                    result = "en";
                    break;
                // 中国語（簡体）
                case "003":
                    result = "zh-cn";
                    break;
                // 中国語（繁体）
                case "004":
                    result = "zh-tw";
                    break;
                // 韓国語
                case "005":
                    result = "ko";
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// 言語コードを返す
        /// </summary>
        public string LangCode => GetAppLangCode();

        /// <summary>
        /// 現在の言語コードを取得する
        /// </summary>
        public static string GetCurrentLanguageString()
        {
            // Japanese is the fallback when no language has been stored under the language key.
            var retStr = LANG_CODE_JAPANESE;
            // アプリ設定項目取得
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var id))
            {
                // The stored property is cast directly to string, so a value of any other type
                // throws here.
                retStr = (string)id;
            }

            return retStr;
        }

        /// <summary>
        /// 言語設定が日本語かを確認する
        /// </summary>
        public static bool IsLanguageSettingJapanese()
        {
            var retStr = GetCurrentLanguageString();

            // This is an exact string comparison with "ja", so the result is true only when the
            // stored code is exactly "ja" or no language was stored.
            return LANG_CODE_JAPANESE == retStr;
        }

    }
}
