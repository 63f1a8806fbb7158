/*
 * Gives EGDatePicker a placeholder. While the date equals a fixed sentinel, the native field shows
 * Placeholder in the PaleTextColor resource. After a date is chosen, it shows the short date in
 * black. The handlers are kept in fields so they can be removed from the old element on each
 * element change, and a reused renderer then stops updating a detached picker.
 */
using System;
using Android.Content;
using RenteVan.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using DatePickerRenderer = Xamarin.Forms.Platform.Android.DatePickerRenderer;

[assembly: ExportRenderer(typeof(EGDatePicker), typeof(RenteVan.Mobile.Droid.Controls.EGDatePickerRenderer))]

namespace RenteVan.Mobile.Droid.Controls
{
    public class EGDatePickerRenderer : DatePickerRenderer
    {
        public EGDatePickerRenderer(Context context) : base(context) { }

        EventHandler<DateChangedEventArgs> dateSelected;
        EventHandler<FocusEventArgs> focused;

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);

            // The element left behind keeps no handler of this renderer.
            if (e.OldElement != null)
            {
                e.OldElement.DateSelected -= dateSelected;
                e.OldElement.Focused -= focused;
            }

            var element = Element as EGDatePicker;

            if (Control == null || element == null) return;

            // Both conditions are needed: an empty placeholder or any real date falls through to
            // plain black text.
            if (!string.IsNullOrWhiteSpace(element.Placeholder) && element.Date == DateTime.Parse("1900/1/1"))
            {
                Control.Text = element.Placeholder;
                Control.SetTextColor(((Color)Application.Current.Resources["PaleTextColor"]).ToAndroid());
            }
            else
            {
                Control.SetTextColor(Android.Graphics.Color.Black);
            }

            // Attached to each new element and removed from it when the element changes.
            element.DateSelected += dateSelected = (sender, arg) => {
                DateTime date = arg.NewDate;
                Control.SetTextColor(Android.Graphics.Color.Black);
                if (date.ToShortDateString() != element.Placeholder) // 値が変わっているか判定
                {
                    Control.Text = element.Date.ToShortDateString();
                }

            };

            element.Focused += focused = (sender, arg) => {
                if (Control.Text == element.Placeholder)
                {
                    // Setting Date raises DateSelected when the value changes, and that handler
                    // swaps the placeholder for the date text. The custom limits are reapplied on
                    // every focus.
                    element.Date = element.InitDate;
                }
                element.MinimumDate = element.CustomMinimumDate;
                element.MaximumDate = element.CustomMaximumDate;
            };
        }
    }
}
