/*
 * Plain data classes for a customs declaration: a header (language, version, update time, a
 * dummy-code flag) plus personal details, travel details, yes/no answers, unaccompanied baggage
 * and declared goods. ModelConverter maps them to and from the QRData protobuf message, so a field
 * added here needs a mapping there in both directions.
 */
using System;
using System.Collections.Generic;

namespace RenteVan.Models {
  public class CustomsDeclaration {
    public bool IsDummyCode { get; set; }

    public string Language { get; set; }

    /// <summary>
    /// Decimal text of a single byte, such as "3"; on encoding, text that doesn't parse as 0–255
    /// leaves the version out.
    /// </summary>
    public string Version { get; set; }

    /// <summary>
    /// Converted to UTC in both directions, because it is carried as a protobuf Timestamp.
    /// </summary>
    public DateTime UpdateTime { get; set; }

    public BasicInfo BasicInfo { get; set; }

    public ImmigrationInfo ImmigrationInfo { get; set; }

    public List<YesNoQuestion> YesNoQuestions { get; set; }

    public UnaccompaniedBaggage UnaccompaniedBaggage { get; set; }

    public MainArticle MainArticle { get; set; }

    public List<OtherArticle> OtherArticles { get; set; }
  }

  public class BasicInfo {
    public string Name { get; set; }

    public string Prefecture { get; set; }

    public string City { get; set; }

    public string Address { get; set; }

    public string Telephone { get; set; }

    public string Occupation { get; set; }

    public string PassportNumber { get; set; }
  }

  public class ImmigrationInfo {
    public string FlightNo { get; set; }

    public string DeparturePoint { get; set; }

    /// <summary>
    /// Only the date survives encoding, which stores it as an eight-digit yyyyMMdd number.
    /// </summary>
    public DateTime ImmigrationDate { get; set; }

    public uint FellowPassengerO20 { get; set; }

    public uint FellowPassenger6to19 { get; set; }

    public uint FellowPassengerU6 { get; set; }
  }

  public class YesNoQuestion {
    /// <summary>
    /// Null means unanswered; encoding writes null as false, and decoding always fills in a value.
    /// </summary>
    public bool? Answer;
  }

  public class UnaccompaniedBaggage {
    public bool? Answer { get; set; }
    public string Count { get; set; }
  }

  public class MainArticle {
    public string AlcoholieBeverages { get; set; }
    public string TobaccoCigarettes { get; set; }
    public string TobaccoCigars { get; set; }
    public string TobaccoHeated { get; set; }
    public string TobaccoOthers { get; set; }
    public string Perfume { get; set; }
  }

  public class OtherArticle {
    public string Code { get; set; }
    public string Count { get; set; }
    public string CounterWord { get; set; }
    public string MarketValue { get; set; }
    public string CurrencyUnitCode { get; set; }
  }
}
