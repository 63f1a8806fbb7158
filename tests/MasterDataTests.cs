using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RenteVan.Mobile;
using RenteVan.Mobile.Services;
using RenteVan.Models;
using Xunit;

namespace RenteVan.Tests
{
    /// <summary>The embedded data files, read through the services that load them.</summary>
    public class MasterDataTests
    {
        private static readonly string[] Languages = { "ja", "en", "zh-cn", "zh-tw", "ko" };

        // Every list exists for every app language; keys name the same item in every language
        // (they are stored in declarations and restored after a language switch).
        [Fact]
        public void EveryListLoadsForEveryLanguageWithTheSameKeys()
        {
            var m = new MasterService();
            foreach (var lang in Languages)
            {
                var keys = new List<int[]>
                {
                    m.GetCounterWordData(lang).Select(x => x.Key).ToArray(),
                    m.GetCurrencyUnitData(lang).Select(x => x.Key).ToArray(),
                    m.GetHSCodeData(lang).Select(x => x.Key).ToArray(),
                    m.GetOccupationData(lang).Select(x => x.Key).ToArray(),
                    m.GetPrefectureData(lang).Select(x => x.Key).OrderBy(k => k).ToArray(),
                    m.GetLanguageData(lang).Select(x => x.Key).ToArray(),
                };
                var ja = new List<int[]>
                {
                    m.GetCounterWordData("ja").Select(x => x.Key).ToArray(),
                    m.GetCurrencyUnitData("ja").Select(x => x.Key).ToArray(),
                    m.GetHSCodeData("ja").Select(x => x.Key).ToArray(),
                    m.GetOccupationData("ja").Select(x => x.Key).ToArray(),
                    m.GetPrefectureData("ja").Select(x => x.Key).OrderBy(k => k).ToArray(),
                    m.GetLanguageData("ja").Select(x => x.Key).ToArray(),
                };
                Assert.Equal(ja, keys);
                // key 1 of HS and counter word is wired into the other-article page
                Assert.Contains(m.GetHSCodeData(lang), x => x.Key == 1);
                Assert.Contains(m.GetCounterWordData(lang), x => x.Key == 1);
                Assert.Contains(m.GetCurrencyUnitData(lang), x => x.IsPrimary && x.Code == "JPY");
                // the QR page stamps the code of the current language's own entry
                Assert.Equal(Languages, m.GetLanguageData(lang).Select(x => x.LangCode).ToArray());
                var points = m.GetDeparturePoint(lang);
                Assert.NotEmpty(points);
                if (lang != "ja")
                {
                    Assert.All(points, p => Assert.Equal(p.ToUpperInvariant(), p));
                }
            }

            Assert.Equal("zh-tw", m.GetCultureMap().Single(c => c.Code == "zh-TW").Language);
            // address search finds the prefecture by its Japanese name
            var address = m.GetAddress().Single(a => a.PostalCode == "1000001");
            Assert.Equal("東京都 千代田区 千代田 ", address.ToString());
            Assert.All(m.GetAddress(), a => Assert.Contains(m.GetPrefectureData("ja"), p => p.Name == a.AddressPrefectures));
        }

        // Japanese prefectures come in code order, the other languages in name order.
        [Fact]
        public void PrefecturesAreOrderedByCodeInJapaneseAndByNameOtherwise()
        {
            var m = new MasterService();
            var ja = m.GetPrefectureData("ja");
            Assert.Equal("01", ja[0].Code);
            Assert.Equal(ja.Select(p => p.Code).OrderBy(c => c, StringComparer.Ordinal), ja.Select(p => p.Code));
            var en = m.GetPrefectureData("en");
            Assert.Equal("Aichi", en[0].Name);
            Assert.Equal(en.Select(p => p.Name).OrderBy(n => n), en.Select(p => p.Name));
            Assert.Null(m.GetPrefectureData("fr"));
        }

        // Answers (questions 1-7, then unaccompanied baggage) pick a row only on an exact match;
        // anything else gets the defaults (both article pages, everything allowed).
        [Fact]
        public void DecisionTablesMatchExactAnswersElseDefaults()
        {
            var t = new DecisionTableService();

            var none = Declaration(false, false, false, false, false, false, false, false);
            Assert.False(t.GetPageTransitionDecisionTable(none).EnableMainArticlePage);
            Assert.False(t.GetPageTransitionDecisionTable(none).EnableOtherArticlePage);

            var overAllowance = Declaration(false, true, false, false, false, false, false, false);
            Assert.True(t.GetPageTransitionDecisionTable(overAllowance).EnableMainArticlePage);
            var main = t.GetMainArticleDecisionTable(overAllowance);
            Assert.False(main.ZeroAllowed);
            Assert.False(main.NullAllowed);
            Assert.True(main.ExtendAllowed);

            var commercial = t.GetOtherArticleDecisionTable(Declaration(false, false, true, false, false, false, false, false));
            Assert.False(commercial.CodeNullAllowed);
            Assert.False(commercial.ExtendAllowed);

            var baggageOnly = t.GetPageTransitionDecisionTable(Declaration(false, false, false, false, false, false, false, true));
            Assert.True(baggageOnly.EnableMainArticlePage);
            Assert.False(baggageOnly.EnableOtherArticlePage);

            // unanswered (null) is no wildcard: no row matches
            var open = Declaration(false, true, false, false, false, false, false, null);
            Assert.True(t.GetPageTransitionDecisionTable(open).EnableOtherArticlePage);
            Assert.True(t.GetMainArticleDecisionTable(open).NullAllowed);
            Assert.True(t.GetOtherArticleDecisionTable(open).CountZeroAllowed);
        }

        // Every text key the code asks for exists in every language; the privacy policy URL opens.
        [Fact]
        public void EveryResourceKeyHasATextInEveryLanguage()
        {
            var s = new StringResourceService();
            var keys = typeof(Constants.ResourceKey).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => (string)f.GetValue(null)).ToList();
            Assert.NotEmpty(keys);
            foreach (var lang in Languages)
            {
                Assert.All(keys, k => Assert.False(string.IsNullOrEmpty(s.GetStringResource(k, lang)), lang + " " + k));
                Assert.Equal("https", new Uri(s.GetStringResource(Constants.ResourceKey.PrivacyPolicyUrl, lang)).Scheme);
                // the declaration list tells the sheet's answers apart by their text
                var sheet = new[] { Constants.ResourceKey.ActionSheetCancel, Constants.ResourceKey.ActionSheetDelete,
                    Constants.ResourceKey.ActionSheetCorrection, Constants.ResourceKey.ActionSheetCopy,
                    Constants.ResourceKey.ActionSheetFamily, Constants.ResourceKey.ActionSheetIssue }
                    .Select(k => s.GetStringResource(k, lang));
                Assert.Equal(6, sheet.Distinct().Count());
            }
        }

        private static CustomsDeclaration Declaration(params bool?[] answers) => new CustomsDeclaration
        {
            YesNoQuestions = answers.Take(7).Select(a => new YesNoQuestion { Answer = a }).ToList(),
            UnaccompaniedBaggage = new UnaccompaniedBaggage { Answer = answers[7] },
        };
    }
}
