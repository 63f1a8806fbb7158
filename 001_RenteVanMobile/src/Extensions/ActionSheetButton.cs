namespace RenteVan.Mobile.Extensions
{
    /// <summary>
    /// アクションシートに表示されるボタンの定義
    /// </summary>
    public class ActionSheetButton
    {
        /// <summary>
        /// Enabled stays false here, unlike the other constructor, whose default is true.
        /// </summary>
        public ActionSheetButton()
        {
        }

        public ActionSheetButton(string text, bool enabled = true)
        {
            Text = text;
            Enabled = enabled;
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; set; }

        /// <summary>
        /// Gets whether the button is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled { get; set; }
    }
}
