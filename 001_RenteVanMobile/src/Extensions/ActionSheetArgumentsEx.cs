/*
 * Request object for an action sheet. The sender fills in the texts and buttons and then awaits
 * Result.Task, which the showing side completes with the chosen button's text.
 */
using System.Threading.Tasks;

namespace RenteVan.Mobile.Extensions
{
    /// <summary>
    /// DisplayActionSheetExSignalで送るアクションシートの引数（ボタンごとに有効/無効を持つ）
    /// </summary>
    public class ActionSheetArgumentsEx
    {
        /// <summary>
        /// Stores the values as given without checks. The buttons array is kept by reference, not
        /// copied.
        /// </summary>
        public ActionSheetArgumentsEx(string title, string cancel, string destruction, ActionSheetButton[] buttons)
        {
            Title = title;
            Cancel = cancel;
            Destruction = destruction;
            Buttons = buttons;
        }

        public string Title { get; }

        public string Cancel { get; }

        public string Destruction { get; }

        public ActionSheetButton[] Buttons { get; }

        /// <summary>
        /// 選ばれたボタンの文字列を受け取る
        /// </summary>
        public TaskCompletionSource<string> Result { get; } = new TaskCompletionSource<string>();
    }
}
