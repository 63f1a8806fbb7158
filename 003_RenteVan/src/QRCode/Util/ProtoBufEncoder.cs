/*
 * Turns a CustomsDeclaration into protobuf bytes and back. Both directions go through
 * ModelConverter, with QRData as the message in between. Private helpers compute the largest
 * RSA-OAEP (SHA-1) block for a key, split a byte sequence into pieces of a given size, and read
 * RSA key parameters from an RSAKeyValue XML string.
 */
using RenteVan.Models;
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;

namespace RenteVan.QRCode.Util {
  public static class ProtoBufEncoder {
    /// <summary>
    /// Output size of SHA-1 in bytes, used in the OAEP padding overhead.
    /// </summary>
    private static readonly int SHA1_HASH_SIZE = 20;

    /// <summary>
    /// Builds the QRData message and returns its protobuf wire bytes.
    /// </summary>
    public static byte[] Encode(CustomsDeclaration customsDeclaration, string publickey) {
      var converter = new ModelConverter();
      var data = converter.ToQRData(customsDeclaration);
      byte[] buf;
      using (var memStream = new MemoryStream()) {
        data.WriteTo(memStream);
        buf = memStream.ToArray();
      }
      return buf;
    }

    /// <summary>
    /// Parses protobuf bytes into QRData and converts that to a model; malformed bytes make the
    /// parser throw.
    /// </summary>
    public static CustomsDeclaration Decode(byte[] data, string privatekey) {
      QRData qrData = null;
      using (var memStream = new MemoryStream(data)) {
        qrData = QRData.Parser.ParseFrom(memStream);
      }
      var converter = new ModelConverter();
      return converter.ToCustomsDeclaration(qrData);
    }

    private static int GetChunkSize(RSACryptoServiceProvider rsa) {
      if (rsa == null) {
        throw new ArgumentNullException(nameof(rsa));
      }
      // OAEP with SHA-1 costs 2 + 2×20 bytes per block, so a 2048-bit key allows 256 - 2 - 40 =
      // 214 bytes of plaintext.
      return rsa.KeySize / 8 - 2 - 2 * SHA1_HASH_SIZE;
    }

    private static IEnumerable<IEnumerable<byte>> Chunk(IEnumerable<byte> source, int size) {
      if (source == null) {
        throw new ArgumentNullException(nameof(source));
      }
      if (0 >= size) {
        throw new ArgumentException("Chunk size must be greater than 0.", nameof(size));
      }

      // Cuts the sequence into consecutive pieces, the last one possibly shorter: 500 bytes with
      // size 214 give 214, 214 and 72. Each piece is a deferred Take over what remains.
      while (source.Any()) {
        yield return source.Take(size);
        source = source.Skip(size);
      }
    }

    private static RSAParameters FromXmlString(string xmlString) {
      RSAParameters parameters = new RSAParameters();
      XmlDocument xmlDoc = new XmlDocument();
      // With no resolver, the loader fetches no external resources referenced from the XML.
      xmlDoc.XmlResolver = null;
      xmlDoc.LoadXml(xmlString);
      if (xmlDoc.DocumentElement.Name.Equals("RSAKeyValue")) {
        // Each known element fills its field from Base64, with empty text giving null. Unknown
        // elements are ignored, a missing element leaves its field null, and bad Base64 throws
        // FormatException.
        foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes) {
          switch (node.Name) {
            case "Modulus":
              parameters.Modulus = (string.IsNullOrEmpty(node.InnerText) ? null : Convert.FromBase64String(node.InnerText));
              break;
            case "Exponent":
              parameters.Exponent = (string.IsNullOrEmpty(node.InnerText) ? null : Convert.FromBase64String(node.InnerText));
              break;
            case "P":
              parameters.P = (string.IsNullOrEmpty(node.InnerText) ? null : Convert.FromBase64String(node.InnerText));
              break;
            case "Q":
              parameters.Q = (string.IsNullOrEmpty(node.InnerText) ? null : Convert.FromBase64String(node.InnerText));
              break;
            case "DP":
              parameters.DP = (string.IsNullOrEmpty(node.InnerText) ? null : Convert.FromBase64String(node.InnerText));
              break;
            case "DQ":
              parameters.DQ = (string.IsNullOrEmpty(node.InnerText) ? null : Convert.FromBase64String(node.InnerText));
              break;
            case "InverseQ":
              parameters.InverseQ = (string.IsNullOrEmpty(node.InnerText) ? null : Convert.FromBase64String(node.InnerText));
              break;
            case "D":
              parameters.D = (string.IsNullOrEmpty(node.InnerText) ? null : Convert.FromBase64String(node.InnerText));
              break;
          }
        }
      } else {
        // Raised when the root element is anything other than RSAKeyValue.
        throw new Exception("Invalid XML RSA key.");
      }

      return parameters;
    }
  }
}
