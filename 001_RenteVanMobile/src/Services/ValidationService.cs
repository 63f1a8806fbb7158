/*
 * Checks or filters text against fixed character sets. Each public method passes one set to
 * Validate or Trim, which build the regular expression from it as a character class.
 */
using System.Text.RegularExpressions;

namespace RenteVan.Mobile.Services
{
    /// <summary>
    /// 入力チェック
    /// null は不可、空文字は可（入力途中で全部消せるように）。文字数の上限・下限は null なら見ない。
    /// </summary>
    public class ValidationService : IValidationService
    {
        /// <summary>
        /// 半角数字
        /// </summary>
        private const string Numeric = "0-9";

        /// <summary>
        /// 半角英数字と空白（氏名の区切り）
        /// </summary>
        private const string Alphanumeric = "A-Za-z0-9 ";

        /// <summary>
        /// 半角英数字・記号・空白（ASCIIの表示文字）
        /// </summary>
        private const string AlphanumericSymbol = "\\x20-\\x7E";

        /// <summary>
        /// 日本語で書かれる文字：ASCII、ひらがな、カタカナ、漢字、全角・半角形、和文記号
        /// </summary>
        private const string Japanese = "\\x20-\\x7E\\u3000-\\u30FF\\u31F0-\\u31FF\\u3400-\\u4DBF\\u4E00-\\u9FFF\\uF900-\\uFAFF\\uFF01-\\uFF9F";

        public bool ValidateNumeric(string text, uint? minLength = null, uint? maxLength = null)
            => Validate(text, Numeric, minLength, maxLength);

        public string TrimNumeric(string text) => Trim(text, Numeric);

        public bool ValidateAlphanumeric(string text, uint? minLength = null, uint? maxLength = null)
            => Validate(text, Alphanumeric, minLength, maxLength);

        public string TrimAlphanumeric(string text) => Trim(text, Alphanumeric);

        public bool ValidateAlphanumericSymbol(string text, uint? minLength = null, uint? maxLength = null)
            => Validate(text, AlphanumericSymbol, minLength, maxLength);

        public string TrimAlphanumericSymbol(string text) => Trim(text, AlphanumericSymbol);

        public bool ValidateJapanese(string text, uint? minLength = null, uint? maxLength = null)
            => Validate(text, Japanese, minLength, maxLength);

        /// <summary>
        /// Uses the same digit-only set as ValidateNumeric, so a number written with "-" or "+"
        /// fails.
        /// </summary>
        public bool ValidateTelephone(string telephoneNumber, uint? minLength = null, uint? maxLength = null)
            => Validate(telephoneNumber, Numeric, minLength, maxLength);

        /// <summary>
        /// Checks run in order: null fails, then the length limits, then the characters. Length
        /// counts UTF-16 code units. For example, "123" with minLength 4 fails, and "" with no
        /// limits passes because * also matches zero characters.
        /// </summary>
        private static bool Validate(string text, string characters, uint? minLength, uint? maxLength)
        {
            if (text == null)
            {
                return false;
            }
            if (minLength.HasValue && text.Length < minLength.Value)
            {
                return false;
            }
            if (maxLength.HasValue && text.Length > maxLength.Value)
            {
                return false;
            }
            // The set is placed inside [...] with ^ and $, so every character must belong to it.
            return Regex.IsMatch(text, $"^[{characters}]*$");
        }

        /// <summary>
        /// 使えない文字を取り除く（null はそのまま返す）
        /// </summary>
        private static string Trim(string text, string characters)
            => text == null ? null : Regex.Replace(text, $"[^{characters}]", string.Empty);
    }
}
