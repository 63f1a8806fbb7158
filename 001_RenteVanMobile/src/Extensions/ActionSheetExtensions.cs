/*
 * Builds action-sheet arguments, broadcasts them through MessagingCenter under
 * DisplayActionSheetExSignal, and returns the Task exposed by the arguments' Result, so the
 * caller's chosen text arrives only through that task.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenteVan.Mobile.Extensions
{
    public static class ActionSheetExtensions
    {
        public static Task<string> DisplayActionSheetEx(this Page page, string title, string cancel, string destruction, params ActionSheetButton[] buttons)
        {
            var args = new ActionSheetArgumentsEx(title, cancel, destruction, buttons);
            MessagingCenter.Send(page, DisplayActionSheetExSignal, args);
            return args.Result.Task;
        }

        public static string DisplayActionSheetExSignal { get; } = "DisplayActionSheetExSignal";
    }
}
