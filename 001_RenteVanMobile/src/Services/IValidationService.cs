/*
 * Contract for checking text against character classes: numeric, alphanumeric, alphanumeric with
 * symbols, Japanese and telephone. Each check takes optional minimum and maximum lengths that
 * default to null. The first three classes also have a Trim method that returns a string.
 */
namespace RenteVan.Mobile.Services
{
    public interface IValidationService
    {
        bool ValidateNumeric(string text, uint? minLength = null, uint? maxLength = null);

        string TrimNumeric(string text);

        bool ValidateAlphanumeric(string text, uint? minLength = null, uint? maxLength = null);

        string TrimAlphanumeric(string text);

        bool ValidateAlphanumericSymbol(string text, uint? minLength = null, uint? maxLength = null);

        string TrimAlphanumericSymbol(string text);

        bool ValidateJapanese(string text, uint? minLength = null, uint? maxLength = null);

        bool ValidateTelephone(string telephoneNumber, uint? minLength = null, uint? maxLength = null);
    }
}
