/*
 * Row data for the declaration list: id, caption text, detail.
 */
namespace RenteVan.Mobile.ViewModels
{
    internal class ListItem
    {
        public string DeclarationId { get; set; }
        public string Text { get; set; }
        public string Detail { get; set; }
    }
}
