/*
 * Translates between the CustomsDeclaration model and the QRData protobuf message in both
 * directions. Free-text fields travel as byte strings holding UTF-16LE text framed by a byte order
 * mark and a trailing null, made by ToUTF16BomByteString and undone by ToCSString. Plain string
 * fields pass through, with nulls turned into empty strings on the way out. A null nested section
 * is skipped on either side, while repeated sections always come back as lists, empty rather than
 * null. Text therefore round-trips through ToQRData and ToCustomsDeclaration, except that null
 * comes back as an empty string.
 */
using RenteVan.Models;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using System;
using System.Collections.Generic;
using System.Text;

namespace RenteVan.QRCode.Util {
  internal class ModelConverter {
    /// <summary>
    /// Throws ArgumentNullException for null input. A missing Header, BasicInfo, ImmigrationInfo,
    /// UnaccompaniedBaggage or MainArticle leaves the matching model property null.
    /// </summary>
    public CustomsDeclaration ToCustomsDeclaration(QRData qrCodeData) {
      if (qrCodeData == null) {
        throw new ArgumentNullException(nameof(qrCodeData));
      }
      var customsDeclaration = new CustomsDeclaration();

      if (qrCodeData.Header != null) {
        // The version is one raw byte shown as decimal text, so 0x03 becomes "3"; any other
        // length, including empty, leaves Version null.
        var bytes = qrCodeData.Header.Version.ToByteArray();
        if (bytes != null && bytes.Length == 1) {
          customsDeclaration.Version = bytes[0].ToString();
        }
        customsDeclaration.IsDummyCode = qrCodeData.Header.DummyFlg;
        customsDeclaration.Language = ToCSString(qrCodeData.Header.Language);
        // ToDateTime already yields a UTC value, so ToUniversalTime keeps it unchanged with Kind
        // Utc.
        customsDeclaration.UpdateTime = qrCodeData.Header.UpdateTime.ToDateTime().ToUniversalTime();
      }

      if (qrCodeData.BasicInfo != null) {
        customsDeclaration.BasicInfo = new BasicInfo() {
          Name = ToCSString(qrCodeData.BasicInfo.Name),
          Prefecture = qrCodeData.BasicInfo.Prefecture,
          City = ToCSString(qrCodeData.BasicInfo.City),
          Address = ToCSString(qrCodeData.BasicInfo.Address),
          Telephone = ToCSString(qrCodeData.BasicInfo.Telephone),
          Occupation = qrCodeData.BasicInfo.Occupation,
          PassportNumber = ToCSString(qrCodeData.BasicInfo.PassportNumber)
        };
      }
      if (qrCodeData.ImmigrationInfo != null) {
        // The date is stored as a yyyyMMdd number, and D8 pads it with leading zeros so ParseExact
        // sees eight digits. A stored 0 becomes "00000000", which ParseExact rejects with a
        // FormatException.
        customsDeclaration.ImmigrationInfo = new ImmigrationInfo() {
          FlightNo = ToCSString(qrCodeData.ImmigrationInfo.FlightNo),
          DeparturePoint = ToCSString(qrCodeData.ImmigrationInfo.DeparturePoint),
          ImmigrationDate = DateTime.ParseExact($"{qrCodeData.ImmigrationInfo.ImmigrationDate:D8}", "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture),
          FellowPassengerO20 = qrCodeData.ImmigrationInfo.FellowPassengerO20,
          FellowPassenger6to19 = qrCodeData.ImmigrationInfo.FellowPassenger6To19,
          FellowPassengerU6 = qrCodeData.ImmigrationInfo.FellowPassengerU6
        };
      }

      // Answers are copied in message order, so each list index keeps its meaning; the list is
      // empty, not null, when the message has no questions.
      customsDeclaration.YesNoQuestions = new List<YesNoQuestion>();
      foreach (var question in qrCodeData.Questions) {
        customsDeclaration.YesNoQuestions.Add(new YesNoQuestion() { Answer = question.Answer });
      }

      if (qrCodeData.UnaccompaniedBaggage != null) {
        customsDeclaration.UnaccompaniedBaggage = new UnaccompaniedBaggage() {
          Answer = qrCodeData.UnaccompaniedBaggage.Answer,
          Count = ToCSString(qrCodeData.UnaccompaniedBaggage.Count)
        };
      }

      if (qrCodeData.MainArticle != null) {
        customsDeclaration.MainArticle = new MainArticle() {
          AlcoholieBeverages = ToCSString(qrCodeData.MainArticle.AlcoholieBeverages),
          TobaccoCigarettes = ToCSString(qrCodeData.MainArticle.TobaccoCigarettes),
          TobaccoCigars = ToCSString(qrCodeData.MainArticle.TobaccoCigars),
          TobaccoHeated = ToCSString(qrCodeData.MainArticle.TobaccoHeated),
          TobaccoOthers = ToCSString(qrCodeData.MainArticle.TobaccoOthers),
          Perfume = ToCSString(qrCodeData.MainArticle.Perfume)
        };
      }

      customsDeclaration.OtherArticles = new List<OtherArticle>();
      foreach (var article in qrCodeData.OtherArticles) {
        customsDeclaration.OtherArticles.Add(new OtherArticle() {
          Code = article.Code,
          Count = ToCSString(article.Count),
          CounterWord = article.CounterWord,
          MarketValue = ToCSString(article.MarketValue),
          CurrencyUnitCode = article.CurrencyUnitCode
        });
      }
      return customsDeclaration;
    }

    /// <summary>
    /// Throws ArgumentNullException for null input. The header is always written; other sections
    /// and list entries are written only when the model has them.
    /// </summary>
    public QRData ToQRData(CustomsDeclaration customsDeclaration) {
      if (customsDeclaration == null) {
        throw new ArgumentNullException(nameof(customsDeclaration));
      }

      var qrCodeData = new QRData();

      // Timestamp.FromDateTime accepts only UTC values, so UpdateTime is converted first; an
      // Unspecified value is treated as local time.
      qrCodeData.Header = new QRData.Types.Header() {
        DummyFlg = customsDeclaration.IsDummyCode,
        Language = ToUTF16BomByteString(customsDeclaration.Language),
        UpdateTime = Timestamp.FromDateTime(customsDeclaration.UpdateTime.ToUniversalTime())
      };
      // "3" parses to byte 3 and is stored as the one-byte string 0x03. Null, empty or
      // out-of-range text leaves the version empty, and decoding then returns a null Version.
      if (byte.TryParse(customsDeclaration.Version, out byte version)) {
        qrCodeData.Header.Version = ByteString.CopyFrom(version);
      }

      if (customsDeclaration.BasicInfo != null) {
        qrCodeData.BasicInfo = new QRData.Types.BasicInfo() {
          Name = ToUTF16BomByteString(customsDeclaration.BasicInfo.Name),
          Prefecture = ToEmptyString(customsDeclaration.BasicInfo.Prefecture),
          City = ToUTF16BomByteString(customsDeclaration.BasicInfo.City),
          Address = ToUTF16BomByteString(customsDeclaration.BasicInfo.Address),
          Telephone = ToUTF16BomByteString(customsDeclaration.BasicInfo.Telephone),
          Occupation = ToEmptyString(customsDeclaration.BasicInfo.Occupation),
          PassportNumber = ToUTF16BomByteString(customsDeclaration.BasicInfo.PassportNumber)
        };
      }

      if (customsDeclaration.ImmigrationInfo != null) {
        // ToString("yyyyMMdd") gives eight digits that uint.Parse reads as a number, so the time
        // of day is dropped.
        qrCodeData.ImmigrationInfo = new QRData.Types.ImmigrationInfo() {
          FlightNo = ToUTF16BomByteString(customsDeclaration.ImmigrationInfo.FlightNo),
          DeparturePoint = ToUTF16BomByteString(customsDeclaration.ImmigrationInfo.DeparturePoint),
          ImmigrationDate = uint.Parse(customsDeclaration.ImmigrationInfo.ImmigrationDate.ToString("yyyyMMdd")),
          FellowPassengerO20 = customsDeclaration.ImmigrationInfo.FellowPassengerO20,
          FellowPassenger6To19 = customsDeclaration.ImmigrationInfo.FellowPassenger6to19,
          FellowPassengerU6 = customsDeclaration.ImmigrationInfo.FellowPassengerU6
        };
      }

      if (customsDeclaration.YesNoQuestions != null) {
        foreach (var question in customsDeclaration.YesNoQuestions) {
          // A null answer is written as false, so unanswered and "no" look the same once encoded.
          qrCodeData.Questions.Add(new QRData.Types.YesNoQuestion() {
            Answer = question.Answer.HasValue && question.Answer.Value
          });
        }
      }

      if (customsDeclaration.UnaccompaniedBaggage != null) {
        // A null answer becomes false here as well.
        qrCodeData.UnaccompaniedBaggage = new QRData.Types.UnaccompaniedBaggage() {
          Answer = customsDeclaration.UnaccompaniedBaggage.Answer.HasValue && customsDeclaration.UnaccompaniedBaggage.Answer.Value,
          Count = ToUTF16BomByteString(customsDeclaration.UnaccompaniedBaggage.Count)
        };
      }

      if (customsDeclaration.MainArticle != null) {
        qrCodeData.MainArticle = new QRData.Types.MainArticle() {
          AlcoholieBeverages = ToUTF16BomByteString(customsDeclaration.MainArticle.AlcoholieBeverages),
          TobaccoCigarettes = ToUTF16BomByteString(customsDeclaration.MainArticle.TobaccoCigarettes),
          TobaccoCigars = ToUTF16BomByteString(customsDeclaration.MainArticle.TobaccoCigars),
          TobaccoHeated = ToUTF16BomByteString(customsDeclaration.MainArticle.TobaccoHeated),
          TobaccoOthers = ToUTF16BomByteString(customsDeclaration.MainArticle.TobaccoOthers),
          Perfume = ToUTF16BomByteString(customsDeclaration.MainArticle.Perfume)
        };
      }

      if (customsDeclaration.OtherArticles != null) {
        foreach (var article in customsDeclaration.OtherArticles) {
          qrCodeData.OtherArticles.Add(new QRData.Types.OtherArticle() {
            Code = ToEmptyString(article.Code),
            Count = ToUTF16BomByteString(article.Count),
            CounterWord = ToEmptyString(article.CounterWord),
            MarketValue = ToUTF16BomByteString(article.MarketValue),
            CurrencyUnitCode = ToEmptyString(article.CurrencyUnitCode)
          });
        }
      }
      return qrCodeData;
    }

    /// <summary>
    /// Returns string.Empty for null or empty input and the input otherwise, so a null model value
    /// is never handed to the message.
    /// </summary>
    private string ToEmptyString(string str) {
      if (!string.IsNullOrEmpty(str)) {
        return str;
      }
      return string.Empty;
    }

    /// <summary>
    /// Frames the text as BOM, text, null and encodes it as UTF-16LE: "AB" gives FF FE 41 00 42 00
    /// 00 00 (8 bytes), and null or empty gives FF FE 00 00.
    /// </summary>
    public byte[] ToUTF16BomByteArray(string str) {
      string strUnicode = $"\uFEFF{ToEmptyString(str)}\0";
      return UnicodeEncoding.Unicode.GetBytes(strUnicode);
    }

    public ByteString ToUTF16BomByteString(string str) {
      return ByteString.CopyFrom(ToUTF16BomByteArray(str));
    }

    /// <summary>
    /// Reverses ToUTF16BomByteArray. It decodes UTF-16LE, trims U+FEFF from both ends, then trims
    /// nulls from both ends, so FF FE 41 00 42 00 00 00 yields "AB" and an empty array yields "".
    /// </summary>
    public string ToCSString(byte[] data) {
      return Encoding.Unicode.GetString(data).Trim('\uFEFF').Trim('\0');
    }

    /// <summary>
    /// Throws ArgumentNullException on null, then defers to the byte-array overload.
    /// </summary>
    public string ToCSString(ByteString data) {
      if (data == null) {
        throw new ArgumentNullException(nameof(data));
      }
      return ToCSString(data.ToByteArray());
    }
  }
}
