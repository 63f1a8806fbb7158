/*
 * Defines three JSON-mapped decision tables, each pairing an array of question answers with
 * boolean flags. The flags either enable follow-up pages or say whether zero, null or extended
 * values are allowed for the article entries.
 */
using Newtonsoft.Json;

namespace RenteVan.Mobile.Models
{
    [JsonObject]
    public class PageTransitionDecisionTable
    {
        /// <summary>
        /// Each answer is a nullable bool, so a table entry can hold true, false or null rather
        /// than a plain yes or no.
        /// </summary>
        [JsonProperty("questions")]
        public bool?[] Questions { get; set; }

        /// <summary>
        /// The JSON names EGPZ001S12 and EGPZ001S14 map to the two page-enable flags as they stand.
        /// </summary>
        [JsonProperty("EGPZ001S12")]
        public bool EnableMainArticlePage { get; set; }

        [JsonProperty("EGPZ001S14")]
        public bool EnableOtherArticlePage { get; set; }

    }

    [JsonObject]
    public class MainArticleDecisionTable
    {
        [JsonProperty("questions")]
        public bool?[] Questions { get; set; }

        [JsonProperty("zeroAllowed")]
        public bool ZeroAllowed { get; set; }

        [JsonProperty("nullAllowed")]
        public bool NullAllowed { get; set; }

        [JsonProperty("extendAllowed")]
        public bool ExtendAllowed { get; set; }
    }

    [JsonObject]
    public class OtherArticleDecisionTable
    {

        /// <summary>
        /// Unlike the main article table, this table sets allowance flags separately for the code,
        /// the count and the market value.
        /// </summary>
        [JsonProperty("questions")]
        public bool?[] Questions { get; set; }

        [JsonProperty("codeNullAllowed")]
        public bool CodeNullAllowed { get; set; }

        [JsonProperty("countZeroAllowed")]
        public bool CountZeroAllowed { get; set; }

        [JsonProperty("countNullAllowed")]
        public bool CountNullAllowed { get; set; }

        [JsonProperty("marketValueZeroAllowed")]
        public bool MarketValueZeroAllowed { get; set; }

        [JsonProperty("marketValueNullAllowed")]
        public bool MarketValueNullAllowed { get; set; }

        [JsonProperty("extendAllowed")]
        public bool ExtendAllowed { get; set; }
    }
}
