using RenteVan.Models;
using System;

namespace RenteVan.Mobile
{
    /// <summary>   
    /// テストデータクラス
    /// </summary>
    public static class TestData
    {
        /// <summary>
        /// テスト用のデータを生成する
        /// </summary>
        public static CustomsDeclaration GetDummyData()
        {
            // 申告データ生成
            // 物品リストは0件
            return new CustomsDeclaration
            {
                Version = "1",
                IsDummyCode = false,
                Language = "001",
                UpdateTime = DateTime.Parse("2019/04/01 12:00:00"),
                BasicInfo = new BasicInfo
                {
                    PassportNumber = "123456789",
                    Name = "山田花子",
                    Occupation = "1000",
                    Telephone = "0312345678",
                    Prefecture = "13",
                    City = "架空区",
                    Address = "架空町1-2-3",
                },
                ImmigrationInfo = new ImmigrationInfo
                {
                    ImmigrationDate = DateTime.Parse("2019/04/01"),
                    FlightNo = "JF001",
                    DeparturePoint = "ワシントンDC",
                    FellowPassengerO20 = 0,
                    FellowPassenger6to19 = 0,
                    FellowPassengerU6 = 0
                },
                YesNoQuestions = new System.Collections.Generic.List<YesNoQuestion>()
                {
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                },
                UnaccompaniedBaggage = new UnaccompaniedBaggage
                {
                    Answer = false,
                    Count = string.Empty,
                },
                MainArticle = new MainArticle()
                {
                    AlcoholieBeverages = null,
                    TobaccoCigarettes = null,
                    TobaccoCigars = null,
                    TobaccoHeated = null,
                    TobaccoOthers = null,
                    Perfume = null,
                },
                OtherArticles = new System.Collections.Generic.List<OtherArticle>(),
            };
        }

        /// <summary>
        /// テスト用の最大のデータを生成する
        /// </summary>
        public static CustomsDeclaration GetDummyMaxData()
        {
            // 申告データ生成
            // 問1-1、1-2回答あり、問2回答あり、問3回答あり、物品リストに8件
            return new CustomsDeclaration
            {
                Version = "1",
                IsDummyCode = false,
                Language = "001",
                UpdateTime = DateTime.Parse("2019/04/01 12:00:00"),
                BasicInfo = new BasicInfo
                {
                    PassportNumber = "123456789",
                    Name = "山田一二三四五六七八九一二三四五六七八九一二三四五六七八九郎",
                    Occupation = "9900",
                    Telephone = "01234567890",
                    Prefecture = "13",
                    City = "一二三四五六七八九零一二三四五六七八九零一二三四五六七八九零一二三四市",
                    Address = "一二三四五六七八九零一二三四五六七八九零一二三四五六七八九零一二三四五六七八九零一二三四五六七八九零一二三四五六七八九零一二三四五六七八九零1-1-1",
                },
                ImmigrationInfo = new ImmigrationInfo
                {
                    ImmigrationDate = DateTime.Parse("2019/04/01"),
                    FlightNo = "J1234567890123456789",
                    DeparturePoint = "一二三四五六七八九零一二三四五六七八九零一二三四五六七八九零一二三四五六七八九零",
                    FellowPassengerO20 = 99,
                    FellowPassenger6to19 = 99,
                    FellowPassengerU6 = 99
                },
                YesNoQuestions = new System.Collections.Generic.List<YesNoQuestion>()
                {
                    new YesNoQuestion(){Answer = true},
                    new YesNoQuestion(){Answer = true},
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                },
                UnaccompaniedBaggage = new UnaccompaniedBaggage
                {
                    Answer = true,
                    Count = "9999",
                },
                MainArticle = new MainArticle()
                {
                    AlcoholieBeverages = "99999",
                    TobaccoCigarettes = "99999",
                    TobaccoCigars = "99999",
                    TobaccoHeated = "99999",
                    TobaccoOthers = "99999",
                    Perfume = "99999",
                },
                OtherArticles = new System.Collections.Generic.List<OtherArticle>()
                {
                    new OtherArticle{Code = "015000", Count = "12345", CounterWord = "9", MarketValue = "123456789012", CurrencyUnitCode = "JPY" },
                    new OtherArticle{Code = "015000", Count = "12345", CounterWord = "9", MarketValue = "123456789012", CurrencyUnitCode = "JPY" },
                    new OtherArticle{Code = "015000", Count = "12345", CounterWord = "9", MarketValue = "123456789012", CurrencyUnitCode = "JPY" },
                    new OtherArticle{Code = "015000", Count = "12345", CounterWord = "9", MarketValue = "123456789012", CurrencyUnitCode = "JPY" },
                    new OtherArticle{Code = "015000", Count = "12345", CounterWord = "9", MarketValue = "123456789012", CurrencyUnitCode = "JPY" },
                    new OtherArticle{Code = "015000", Count = "12345", CounterWord = "9", MarketValue = "123456789012", CurrencyUnitCode = "JPY" },
                    new OtherArticle{Code = "015000", Count = "12345", CounterWord = "9", MarketValue = "123456789012", CurrencyUnitCode = "JPY" },
                    new OtherArticle{Code = "015000", Count = "12345", CounterWord = "9", MarketValue = "123456789012", CurrencyUnitCode = "JPY" },
                },
            };
        }

        /// <summary>
        /// ダミーコード取得：はい（開発用テストデータ）
        /// </summary>
        public static CustomsDeclaration GetDummyCodeTrueData()
        {
            // 申告データ生成
            // 物品リストは0件
            return new CustomsDeclaration
            {
                Version = "1",
                IsDummyCode = true,
                Language = "001",
                UpdateTime = DateTime.Today,
                BasicInfo = new BasicInfo
                {
                    PassportNumber = " ",
                    Name = " ",
                    Occupation = "0990",
                    Telephone = "0470000000",
                    Prefecture = " ",
                    City = " ",
                    Address = " "
                },
                ImmigrationInfo = new ImmigrationInfo
                {
                    ImmigrationDate = DateTime.Parse("9999/12/31"),
                    FlightNo = " ",
                    DeparturePoint = " ",
                    FellowPassengerO20 = 0,
                    FellowPassenger6to19 = 0,
                    FellowPassengerU6 = 0
                },
                YesNoQuestions = new System.Collections.Generic.List<YesNoQuestion>()
                {
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                    new YesNoQuestion(){Answer = false},
                },
                UnaccompaniedBaggage = new UnaccompaniedBaggage
                {
                    Answer = false,
                    Count = null,
                },
                MainArticle = new MainArticle()
                {
                    AlcoholieBeverages = null,
                    TobaccoCigarettes = null,
                    TobaccoCigars = null,
                    TobaccoHeated = null,
                    TobaccoOthers = null,
                    Perfume = null,
                },
                OtherArticles = new System.Collections.Generic.List<OtherArticle>(),
            };
        }
    }
}
