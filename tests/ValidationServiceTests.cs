/*
 * Checks each ValidationService rule against accepted and refused input, along with the Trim
 * methods that strip what a rule refuses. Every Validate method accepts an empty string and
 * refuses null, and the last argument is the maximum length.
 */
using RenteVan.Mobile.Services;
using Xunit;

namespace RenteVan.Tests
{
    /// <summary>The input rules behind every entry of the declaration (basic info, arrival info, amounts).</summary>
    public class ValidationServiceTests
    {
        private readonly IValidationService v = new ValidationService();

        [Fact]
        public void NumericTakesDigitsUpToMax()
        {
            Assert.True(v.ValidateNumeric("", 0, 5));
            Assert.True(v.ValidateNumeric("01234", 0, 5));
            Assert.False(v.ValidateNumeric("123456", 0, 5));
            Assert.False(v.ValidateNumeric("12a", 0, 5));
            // Full-width digits are refused, so only ASCII 0-9 counts as numeric.
            Assert.False(v.ValidateNumeric("１２", 0, 5));
            Assert.False(v.ValidateNumeric(null, 0, 5));
            // The middle argument acts as a minimum length: one digit against 2 fails, while the
            // empty string passes with 0.
            Assert.False(v.ValidateNumeric("1", 2, 5));
        }

        [Fact]
        public void AlphanumericTakesLatinLettersDigitsAndSpaces()
        {
            Assert.True(v.ValidateAlphanumeric("", null, 9));
            Assert.True(v.ValidateAlphanumeric("TR1234567", null, 9));
            Assert.True(v.ValidateAlphanumeric("TARO YAMADA", null, 30));
            Assert.False(v.ValidateAlphanumeric("TR12345678", null, 9));
            // A hyphen is not allowed, so a flight number written with a symbol is refused.
            Assert.False(v.ValidateAlphanumeric("JL-001", null, 20));
            Assert.False(v.ValidateAlphanumeric("山田", null, 30));
            Assert.False(v.ValidateAlphanumeric(null, null, 30));
        }

        [Fact]
        public void AlphanumericSymbolTakesPrintableAscii()
        {
            Assert.True(v.ValidateAlphanumericSymbol("1-2-3 Main St., #4", null, 35));
            Assert.True(v.ValidateAlphanumericSymbol("", null, 35));
            Assert.False(v.ValidateAlphanumericSymbol("東京", null, 35));
            Assert.False(v.ValidateAlphanumericSymbol(new string('A', 36), null, 35));
            Assert.False(v.ValidateAlphanumericSymbol(null, null, 35));
        }

        [Fact]
        public void JapaneseTakesJapaneseScriptsAndAsciiButNotHangul()
        {
            // The ideographic (full-width) space is accepted alongside kanji.
            Assert.True(v.ValidateJapanese("山田　太郎", null, 30));
            Assert.True(v.ValidateJapanese("やまだ タロウ ｶﾀｶﾅ", null, 30));
            // Full-width Latin letters, ASCII digits and hyphens can be mixed freely in an
            // address.
            Assert.True(v.ValidateJapanese("千代田1-1-1　ＡＢＣビル", null, 75));
            Assert.True(v.ValidateJapanese("", null, 30));
            Assert.False(v.ValidateJapanese("김민수", null, 30));
            // Length is counted in characters: 31 kana against a limit of 30 fails.
            Assert.False(v.ValidateJapanese(new string('あ', 31), null, 30));
            Assert.False(v.ValidateJapanese(null, null, 30));
        }

        [Fact]
        public void TelephoneTakesDigitsOnly()
        {
            Assert.True(v.ValidateTelephone("09012345678", null, 11));
            Assert.True(v.ValidateTelephone("", null, 11));
            Assert.False(v.ValidateTelephone("090-1234-5678", null, 11));
            Assert.False(v.ValidateTelephone("090123456789", null, 11));
            Assert.False(v.ValidateTelephone(null, null, 11));
        }

        [Fact]
        public void TrimDropsWhatTheRuleRefusesAndKeepsNull()
        {
            // Letters outside the rule are removed, not transliterated: ü disappears instead of
            // becoming u.
            Assert.Equal("Jrgen Mller", v.TrimAlphanumeric("Jürgen Müller"));
            // Only refused characters are removed. The space after the kanji stays, so the result
            // keeps a leading space.
            Assert.Equal(" 1-2", v.TrimAlphanumericSymbol("東京 1-2"));
            Assert.Equal("123", v.TrimNumeric("1a2-3"));
            Assert.Null(v.TrimAlphanumeric(null));
            Assert.Null(v.TrimAlphanumericSymbol(null));
        }
    }
}
