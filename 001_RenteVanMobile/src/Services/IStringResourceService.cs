/*
 * Contract that looks up a string resource by key and language.
 */
namespace RenteVan.Mobile.Services
{
    public interface IStringResourceService
    {
        string GetStringResource(string key, string language);
    }
}
