/*
 * Picks per-declaration display and validation rules by matching the declaration's yes/no answers
 * against three decision tables read from embedded JSON resources. The constructor loads all three
 * tables once. Each Get method then builds the same eight-slot answer vector from the declaration
 * and returns the first row whose Questions sequence equals it element by element. When no row
 * matches, it falls back to a permissive default. Because matching is exact, a row fits only when
 * every slot is the same, including null for an unanswered question.
 */
using RenteVan.Models;
using RenteVan.Mobile.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace RenteVan.Mobile.Services
{
    public class DecisionTableService : IDecisionTableService
    {
        /// <summary>
        /// Rows are kept in file order, and the first matching row wins, so an earlier row hides
        /// any later row with the same Questions.
        /// </summary>
        private List<PageTransitionDecisionTable> pageDecisionTable;
        private List<MainArticleDecisionTable> mainArticleDecisionTable;
        private List<OtherArticleDecisionTable> otherArticleDecisionTable;

        /// <summary>
        /// Returned when no row matches. Both article pages are enabled, so the baggage page's
        /// navigation goes on to the main articles page.
        /// </summary>
        private readonly PageTransitionDecisionTable defaultPageTable
            = new PageTransitionDecisionTable()
            {
                EnableMainArticlePage = true,
                EnableOtherArticlePage = true,
            };

        /// <summary>
        /// Fallback that allows null, zero and extension, so article checks driven by this table
        /// reject nothing when no row matches.
        /// </summary>
        private readonly MainArticleDecisionTable defaultMainArticleTable
            = new MainArticleDecisionTable()
            {
                NullAllowed = true,
                ZeroAllowed = true,
                ExtendAllowed = true,
            };

        /// <summary>
        /// Fallback with every flag allowed, so no other-article entry is rejected when no row
        /// matches.
        /// </summary>
        private readonly OtherArticleDecisionTable defaultOtherArticleTable
            = new OtherArticleDecisionTable()
            {
                CodeNullAllowed = true,
                CountZeroAllowed = true,
                CountNullAllowed = true,
                MarketValueZeroAllowed = true,
                MarketValueNullAllowed = true,
                ExtendAllowed = true,
            };

        /// <summary>
        /// Loading happens eagerly here, so any failure to read or parse one of the three resources
        /// surfaces when the service is created, not on a later lookup.
        /// </summary>
        public DecisionTableService()
        {
            pageDecisionTable = LoadDecisionTable<List<PageTransitionDecisionTable>>("RenteVan.Mobile.Resources.article_display_decision_table.json");
            mainArticleDecisionTable = LoadDecisionTable<List<MainArticleDecisionTable>>("RenteVan.Mobile.Resources.main_article_count_decision_table.json");
            otherArticleDecisionTable = LoadDecisionTable<List<OtherArticleDecisionTable>>("RenteVan.Mobile.Resources.other_article_decision_table.json");
        }

        /// <summary>
        /// Reads the named embedded resource from this type's assembly and parses it as a JSON
        /// object. Only its top-level "conditions" array is converted into T; other top-level
        /// properties are ignored.
        /// </summary>
        T LoadDecisionTable<T>(string filename)
        {
            T ret;
            using (var st = new StreamReader(GetType().GetTypeInfo().Assembly.GetManifestResourceStream(filename)))
            {
                var txt = st.ReadToEnd();
                var root = JsonConvert.DeserializeObject<JObject>(txt);
                ret = root["conditions"].Value<JArray>().ToObject<T>();
            }
            return ret;
        }

        /// <summary>
        /// Builds the match key. Slots 0 to 6 take the yes/no answers by position, and slot 7 takes
        /// the unaccompanied-baggage answer. Any slot without a question or answer stays null, as
        /// does every slot for a null declaration. Example: Yes, No, five unanswered questions and
        /// baggage Yes give [true, false, null, null, null, null, null, true].
        /// </summary>
        private bool?[] GetAnswers(CustomsDeclaration declaration)
        {
            var ret = new bool?[8];
            if (declaration?.YesNoQuestions != null)
            {
                for (int i = 0; i < declaration.YesNoQuestions.Count; i++)
                {
                    var q = declaration.YesNoQuestions.ElementAtOrDefault(i);
                    if (q != null)
                        ret[i] = q.Answer;
                }
            }
            ret[7] = declaration?.UnaccompaniedBaggage?.Answer;
            return ret;
        }

        public PageTransitionDecisionTable GetPageTransitionDecisionTable(CustomsDeclaration declaration)
        {
            var answer = GetAnswers(declaration);

            if (answer != null)
            {
                foreach (var table in pageDecisionTable)
                {
                    // SequenceEqual compares nullable booleans slot by slot and also requires
                    // equal lengths, so a row's null only matches an unanswered slot and a row
                    // with a different number of entries never matches.
                    if (table.Questions.SequenceEqual(answer))
                    {
                        return table;
                    }
                }
            }
            return defaultPageTable;
        }

        public MainArticleDecisionTable GetMainArticleDecisionTable(CustomsDeclaration declaration)
        {
            var answer = GetAnswers(declaration);

            if (answer != null)
            {
                foreach (var table in mainArticleDecisionTable)
                {
                    if (table.Questions.SequenceEqual(answer))
                    {
                        return table;
                    }
                }
            }
            return defaultMainArticleTable;
        }

        public OtherArticleDecisionTable GetOtherArticleDecisionTable(CustomsDeclaration declaration)
        {
            var answer = GetAnswers(declaration);

            if (answer != null)
            {
                foreach (var table in otherArticleDecisionTable)
                {
                    if (table.Questions.SequenceEqual(answer))
                    {
                        return table;
                    }
                }
            }
            return defaultOtherArticleTable;
        }
    }
}
