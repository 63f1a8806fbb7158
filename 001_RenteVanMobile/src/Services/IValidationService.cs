namespace RenteVan.Mobile.Services
{
    public interface IValidationService
    {
        /// <summary>
        /// Length bounds are uint?, so neither bound can be negative and either may be null.
        /// </summary>
        bool ValidateNumeric(string text, uint? minLength, uint? maxLength);

        string TrimNumeric(string text);

        bool ValidateAlphanumeric(string text, uint? minLength, uint? maxLength);

        string TrimAlphanumeric(string text);

        bool ValidateAlphanumericSymbol(string text, uint? minLength, uint? maxLength);

        string TrimAlphanumericSymbol(string text);

        bool ValidateJapanese(string text, uint? minLength, uint? maxLength);

        bool ValidateTelephone(string telephoneNumber, uint? minLength, uint? maxLength);
    }
}
