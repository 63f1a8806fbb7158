#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace RenteVan.QRCode.Util {

  /// <summary>Holder for reflection information generated from QRCode.proto</summary>
  public static class QRCodeReflection {

    #region Descriptor
    /// <summary>File descriptor for QRCode.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this triggers the static constructor first, so the value is never observed before
      // it is built.
      get { return descriptor; }
    }
    /// <summary>
    /// Set once, in the static constructor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first use of the class, and builds the descriptor that the message
    /// types rely on for reflection.
    /// </summary>
    static QRCodeReflection() {
      // Base64 of the serialized descriptor for QRCode.proto. Changing a message means replacing
      // this data and the type table below together.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgxRUkNvZGUucHJvdG8SEUVHYXRlLlFSQ29kZS5VdGlsGh9nb29nbGUvcHJv",
            "dG9idWYvdGltZXN0YW1wLnByb3RvIsoJCgZRUkRhdGESMAoGaGVhZGVyGAEg",
            "ASgLMiAuRUdhdGUuUVJDb2RlLlV0aWwuUVJEYXRhLkhlYWRlchI2CgliYXNp",
            "Y0luZm8YAiABKAsyIy5FR2F0ZS5RUkNvZGUuVXRpbC5RUkRhdGEuQmFzaWNJ",
            "bmZvEkIKD2ltbWlncmF0aW9uSW5mbxgDIAEoCzIpLkVHYXRlLlFSQ29kZS5V",
            "dGlsLlFSRGF0YS5JbW1pZ3JhdGlvbkluZm8SOgoJcXVlc3Rpb25zGAQgAygL",
            "MicuRUdhdGUuUVJDb2RlLlV0aWwuUVJEYXRhLlllc05vUXVlc3Rpb24STAoU",
            "dW5hY2NvbXBhbmllZEJhZ2dhZ2UYBSABKAsyLi5FR2F0ZS5RUkNvZGUuVXRp",
            "bC5RUkRhdGEuVW5hY2NvbXBhbmllZEJhZ2dhZ2USOgoLbWFpbkFydGljbGUY",
            "BiABKAsyJS5FR2F0ZS5RUkNvZGUuVXRpbC5RUkRhdGEuTWFpbkFydGljbGUS",
            "PQoNb3RoZXJBcnRpY2xlcxgHIAMoCzImLkVHYXRlLlFSQ29kZS5VdGlsLlFS",
            "RGF0YS5PdGhlckFydGljbGUabQoGSGVhZGVyEg8KB3ZlcnNpb24YASABKAwS",
            "EAoIZHVtbXlGbGcYAiABKAgSEAoIbGFuZ3VhZ2UYAyABKAwSLgoKdXBkYXRl",
            "VGltZRgEIAEoCzIaLmdvb2dsZS5wcm90b2J1Zi5UaW1lc3RhbXAaiwEKCUJh",
            "c2ljSW5mbxIMCgRuYW1lGAEgASgMEhIKCnByZWZlY3R1cmUYAiABKAkSDAoE",
            "Y2l0eRgDIAEoDBIPCgdhZGRyZXNzGAQgASgMEhEKCXRlbGVwaG9uZRgFIAEo",
            "DBISCgpvY2N1cGF0aW9uGAYgASgJEhYKDnBhc3Nwb3J0TnVtYmVyGAcgASgM",
            "GqkBCg9JbW1pZ3JhdGlvbkluZm8SEAoIZmxpZ2h0Tm8YASABKAwSFgoOZGVw",
            "YXJ0dXJlUG9pbnQYAiABKAwSFwoPaW1taWdyYXRpb25EYXRlGAMgASgNEhoK",
            "EmZlbGxvd1Bhc3Nlbmdlck8yMBgEIAEoDRIcChRmZWxsb3dQYXNzZW5nZXI2",
            "dG8xORgFIAEoDRIZChFmZWxsb3dQYXNzZW5nZXJVNhgGIAEoDRqaAQoLTWFp",
            "bkFydGljbGUSGgoSYWxjb2hvbGllQmV2ZXJhZ2VzGAEgASgMEhkKEXRvYmFj",
            "Y29DaWdhcmV0dGVzGAIgASgMEhUKDXRvYmFjY29DaWdhcnMYAyABKAwSFQoN",
            "dG9iYWNjb0hlYXRlZBgEIAEoDBIVCg10b2JhY2NvT3RoZXJzGAUgASgMEg8K",
            "B3BlcmZ1bWUYBiABKAwabwoMT3RoZXJBcnRpY2xlEgwKBGNvZGUYASABKAkS",
            "DQoFY291bnQYAiABKAwSEwoLY291bnRlcldvcmQYAyABKAkSEwoLbWFya2V0",
            "VmFsdWUYBCABKAwSGAoQY3VycmVuY3lVbml0Q29kZRgFIAEoCRofCg1ZZXNO",
            "b1F1ZXN0aW9uEg4KBmFuc3dlchgBIAEoCBo1ChRVbmFjY29tcGFuaWVkQmFn",
            "Z2FnZRIOCgZhbnN3ZXIYASABKAgSDQoFY291bnQYAiABKAxiBnByb3RvMw=="));
      // The Timestamp descriptor is passed as a dependency because the header's update time uses
      // that type. Each GeneratedClrTypeInfo pairs a C# type and its parser with property names,
      // and these are matched to the descriptor's fields by position. QRData's seven properties
      // are followed by its seven nested message types, each listed with its own properties.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::RenteVan.QRCode.Util.QRData), global::RenteVan.QRCode.Util.QRData.Parser, new[]{ "Header", "BasicInfo", "ImmigrationInfo", "Questions", "UnaccompaniedBaggage", "MainArticle", "OtherArticles" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::RenteVan.QRCode.Util.QRData.Types.Header), global::RenteVan.QRCode.Util.QRData.Types.Header.Parser, new[]{ "Version", "DummyFlg", "Language", "UpdateTime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::RenteVan.QRCode.Util.QRData.Types.BasicInfo), global::RenteVan.QRCode.Util.QRData.Types.BasicInfo.Parser, new[]{ "Name", "Prefecture", "City", "Address", "Telephone", "Occupation", "PassportNumber" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::RenteVan.QRCode.Util.QRData.Types.ImmigrationInfo), global::RenteVan.QRCode.Util.QRData.Types.ImmigrationInfo.Parser, new[]{ "FlightNo", "DeparturePoint", "ImmigrationDate", "FellowPassengerO20", "FellowPassenger6To19", "FellowPassengerU6" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::RenteVan.QRCode.Util.QRData.Types.MainArticle), global::RenteVan.QRCode.Util.QRData.Types.MainArticle.Parser, new[]{ "AlcoholieBeverages", "TobaccoCigarettes", "TobaccoCigars", "TobaccoHeated", "TobaccoOthers", "Perfume" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::RenteVan.QRCode.Util.QRData.Types.OtherArticle), global::RenteVan.QRCode.Util.QRData.Types.OtherArticle.Parser, new[]{ "Code", "Count", "CounterWord", "MarketValue", "CurrencyUnitCode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::RenteVan.QRCode.Util.QRData.Types.YesNoQuestion), global::RenteVan.QRCode.Util.QRData.Types.YesNoQuestion.Parser, new[]{ "Answer" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::RenteVan.QRCode.Util.QRData.Types.UnaccompaniedBaggage), global::RenteVan.QRCode.Util.QRData.Types.UnaccompaniedBaggage.Parser, new[]{ "Answer", "Count" }, null, null, null)})
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
