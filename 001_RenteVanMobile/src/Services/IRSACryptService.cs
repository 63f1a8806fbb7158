/*
 * Contract with a single call that returns a public key as a string.
 */
namespace RenteVan.Mobile.Services
{
    public interface IRSACryptService
    {
        string GetPublicKey();
    }
}
