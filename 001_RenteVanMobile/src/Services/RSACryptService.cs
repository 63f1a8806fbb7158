/*
 * Reads the public key text from an embedded XML resource on first request and hands back the same
 * cached string on later calls.
 */
using System.IO;
using System.Reflection;

namespace RenteVan.Mobile.Services
{
    public class RSACryptService : IRSACryptService
    {
        private string publicKey;
        private static readonly string PublicKeyResourceFile = "RenteVan.Mobile.Resources.publickey.xml";

        public string GetPublicKey()
        {
            // Null means the key has not been loaded yet, so the resource is read only once per
            // instance.
            if(publicKey == null)
            {
                using (
                StreamReader sr = new StreamReader(GetType().GetTypeInfo().Assembly.GetManifestResourceStream(PublicKeyResourceFile))
                )
                {
                    publicKey = sr.ReadToEnd();
                }
            }

            return publicKey;
        }
    }
}
