/*
 * Round-trips a fully populated customs declaration through ProtoBufEncoder's Encode and Decode
 * and checks that each field comes back. It then checks the failure cases: a null declaration,
 * truncated bytes, and a Version the encoder cannot carry. Full builds the shared sample, and each
 * test calls it again, so changes made in one case never reach another.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;
using RenteVan.Models;
using RenteVan.QRCode.Util;
using Xunit;

namespace RenteVan.Tests {
  // Job 18: the QR payload library (003) encodes a declaration and decodes it back.
  public class QRPayloadTests {
    /// <summary>
    /// Sets every field the payload carries, with edge values: a 12-digit market value, a
    /// local-time timestamp, a null answer among the questions, and two other articles in different
    /// currencies so that order and per-item values can be checked.
    /// </summary>
    static CustomsDeclaration Full() => new CustomsDeclaration {
      Version = "1", IsDummyCode = true, Language = "001",
      UpdateTime = new DateTime(2019, 4, 1, 12, 0, 0, DateTimeKind.Local),
      BasicInfo = new BasicInfo { Name = "山田太郎", Prefecture = "13", City = "千代田区", Address = "霞が関3-1-1",
        Telephone = "01234567890", Occupation = "9900", PassportNumber = "TK1234567" },
      ImmigrationInfo = new ImmigrationInfo { FlightNo = "JL123", DeparturePoint = "SEOUL", ImmigrationDate = new DateTime(2019, 4, 1),
        FellowPassengerO20 = 2, FellowPassenger6to19 = 3, FellowPassengerU6 = 4 },
      YesNoQuestions = new List<YesNoQuestion> { new YesNoQuestion { Answer = true }, new YesNoQuestion { Answer = false }, new YesNoQuestion { Answer = null } },
      UnaccompaniedBaggage = new UnaccompaniedBaggage { Answer = true, Count = "2" },
      MainArticle = new MainArticle { AlcoholieBeverages = "1", TobaccoCigarettes = "2", TobaccoCigars = "3", TobaccoHeated = "4", TobaccoOthers = "5", Perfume = "6" },
      OtherArticles = new List<OtherArticle> {
        new OtherArticle { Code = "015000", Count = "12", CounterWord = "9", MarketValue = "123456789012", CurrencyUnitCode = "JPY" },
        new OtherArticle { Code = "020000", Count = "1", CounterWord = "1", MarketValue = "50", CurrencyUnitCode = "USD" } }
    };

    [Fact]
    public void EncodeThenDecodeGivesBackEveryField() {
      var src = Full();
      // Both calls pass null as their second argument, and the round trip still succeeds.
      var back = ProtoBufEncoder.Decode(ProtoBufEncoder.Encode(src, null), null);

      Assert.Equal("1", back.Version);
      Assert.True(back.IsDummyCode);
      Assert.Equal("001", back.Language);
      // The time comes back in UTC, so the expected value is the local sample converted with
      // ToUniversalTime. Comparing against the local value directly would fail whenever the
      // machine's zone is not UTC.
      Assert.Equal(DateTimeKind.Utc, back.UpdateTime.Kind);
      Assert.Equal(src.UpdateTime.ToUniversalTime(), back.UpdateTime);
      var b = back.BasicInfo;
      Assert.Equal(new[] { "山田太郎", "13", "千代田区", "霞が関3-1-1", "01234567890", "9900", "TK1234567" },
        new[] { b.Name, b.Prefecture, b.City, b.Address, b.Telephone, b.Occupation, b.PassportNumber });
      var i = back.ImmigrationInfo;
      Assert.Equal(("JL123", "SEOUL", new DateTime(2019, 4, 1), 2u, 3u, 4u),
        (i.FlightNo, i.DeparturePoint, i.ImmigrationDate, i.FellowPassengerO20, i.FellowPassenger6to19, i.FellowPassengerU6));
      // An unanswered question travels as false.
      Assert.Equal(new bool?[] { true, false, false }, back.YesNoQuestions.ConvertAll(q => q.Answer));
      Assert.Equal((true, "2"), (back.UnaccompaniedBaggage.Answer, back.UnaccompaniedBaggage.Count));
      var m = back.MainArticle;
      Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" },
        new[] { m.AlcoholieBeverages, m.TobaccoCigarettes, m.TobaccoCigars, m.TobaccoHeated, m.TobaccoOthers, m.Perfume });
      // Articles come back in the order they were added, and each pair is compared field by field
      // as a tuple.
      Assert.Equal(2, back.OtherArticles.Count);
      for (int n = 0; n < 2; n++) {
        OtherArticle e = src.OtherArticles[n], a = back.OtherArticles[n];
        Assert.Equal((e.Code, e.Count, e.CounterWord, e.MarketValue, e.CurrencyUnitCode), (a.Code, a.Count, a.CounterWord, a.MarketValue, a.CurrencyUnitCode));
      }
    }

    [Fact]
    public void ErrorPaths() {
      // No declaration: the converter refuses it.
      Assert.Throws<ArgumentNullException>(() => ProtoBufEncoder.Encode(null, null));
      // Malformed bytes (field 1 claims 5 bytes, only 1 follows): the parser throws.
      Assert.Throws<InvalidProtocolBufferException>(() => ProtoBufEncoder.Decode(new byte[] { 0x0A, 0x05, 0x01 }, null));
      // A Version that does not fit one byte is dropped without an error; the rest still travels.
      foreach (var v in new[] { "256", "abc", null }) {
        // A fresh sample for each value keeps one iteration's Version out of the next. "256" is
        // one past the byte maximum of 255, "abc" is not a number, and null is absent.
        var src = Full();
        src.Version = v;
        var back = ProtoBufEncoder.Decode(ProtoBufEncoder.Encode(src, null), null);
        Assert.Null(back.Version);
        // Language still round-tripping shows that the rest of the payload survives the dropped
        // Version.
        Assert.Equal("001", back.Language);
      }
    }
  }
}
