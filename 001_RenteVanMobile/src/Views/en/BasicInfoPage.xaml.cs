/*
 * Builds the English "Basic information" form in code as a settings-style list of rows with text
 * entries, editors and two pickers. Every field is bound by property path to whatever
 * BindingContext the page is given. InitializeComponent assembles each row from small static
 * helpers, which read styles, sizes and colors from the application resource dictionary, so those
 * keys must exist before the page is constructed. Tapping a picker row sends the picker to a bound
 * ShowPickerCommand, and the Next toolbar item passes "ImmigrationInfoPage" to a bound
 * NavigationCommand.
 */
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Effects;
using RenteVan.Mobile.Extensions;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicInfoPage : ContentPage
    {
        /// <summary>
        /// Assigned at the start of InitializeComponent, before CreatePickerRow and SetupPicker
        /// receive them.
        /// </summary>
        private PickerEx Occupations;
        private PickerEx Prefectures;

        public BasicInfoPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Occupations = new PickerEx { StyleId = "Occupations" };
            Prefectures = new PickerEx { StyleId = "Prefectures" };

            NavigationPage.SetBackButtonTitle(this, "");
            Title = "Basic information";

            var nextItem = new ToolbarItem { Name = "Next" };
            nextItem.SetBinding(MenuItem.TextProperty, "LabelNext");
            nextItem.SetBinding(MenuItem.CommandProperty, "NavigationCommand");
            nextItem.CommandParameter = "ImmigrationInfoPage";
            ToolbarItems.Add(nextItem);

            var section = new AiForms.Renderers.Section { Title = "" };

            // Introduction
            var introLayout = new StackLayout
            {
                Padding = new Thickness(16, 20, 16, 14),
                BackgroundColor = Color.White
            };
            introLayout.Children.Add(new Label
            {
                Style = GetResource<Style>("LabelBase"),
                Text = "Please enter each item."
            });
            section.Add(new ViewCell { View = introLayout });

            // Passport number
            var passportLayout = CreateRow("IconSpacing");
            passportLayout.Children.Add(CreateIcon("ico_passport.png"));
            passportLayout.Children.Add(CreateEntry("Passport No.", "PassportNumber", Keyboard.Url));
            section.Add(new ViewCell { View = passportLayout });

            // Name
            var nameLayout = CreateRow("IconSpacing");
            nameLayout.Children.Add(CreateIcon("ico_name.png"));
            nameLayout.Children.Add(CreateEntry("Name (e.g. Zeikan Taro)", "Name", null));
            section.Add(new ViewCell { View = nameLayout });

            // Occupation
            var occupationLayout = CreatePickerRow(Occupations);
            occupationLayout.Children.Add(CreateIcon("ico_job.png"));
            SetupPicker(Occupations, "Occupations", "SelectedOccupation", "Please select occupation from the list");
            occupationLayout.Children.Add(Occupations);
            section.Add(new ViewCell { View = occupationLayout });

            // Address section header
            var headerView = new ContentView
            {
                BackgroundColor = GetResource<Color>("SecondaryBack"),
                Padding = new Thickness(16, 18, 16, 6),
                Content = new Label
                {
                    Style = GetResource<Style>("LabelSection"),
                    Text = "Address in Japan (Accommodation)"
                }
            };
            section.Add(new ViewCell { View = headerView });

            // Telephone
            var telephoneLayout = CreateRow("IconSpacing");
            telephoneLayout.Children.Add(CreateIcon("ico_tell.png"));
            telephoneLayout.Children.Add(CreateEntry("Tel (e.g. 0312340000)", "Telephone", Keyboard.Numeric));
            section.Add(new ViewCell { View = telephoneLayout });

            // Telephone note
            var telephoneNoteLayout = CreateRow("IconSpacing");
            telephoneNoteLayout.Children.Add(new ContentView { WidthRequest = GetResource<double>("CellIconSize") });
            telephoneNoteLayout.Children.Add(new Label
            {
                Style = GetResource<Style>("LabelDescription"),
                Text = "* The country code (81) and hyphen (-) are not required."
            });
            section.Add(new ViewCell { View = telephoneNoteLayout });

            // Address
            var addressLayout = CreateRow("IconSpacingCityAddress");
            addressLayout.Children.Add(new Image
            {
                Source = "ico_address.png",
                WidthRequest = GetResource<double>("CellIconSize"),
                MinimumWidthRequest = GetResource<double>("CellIconSize"),
                Margin = new Thickness(0, 12, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand
            });
            addressLayout.Children.Add(CreateEditor("Subsequent address", "Address"));
            section.Add(new ViewCell { Height = 110, View = addressLayout });

            // City
            var cityLayout = CreateRow("IconSpacingCityAddress");
            cityLayout.Children.Add(new ContentView
            {
                WidthRequest = GetResource<double>("CellIconSize"),
                MinimumWidthRequest = GetResource<double>("CellIconSize")
            });
            cityLayout.Children.Add(CreateEditor("Municipality (city, ward, etc.)", "City"));
            section.Add(new ViewCell { Height = 90, View = cityLayout });

            // Prefecture
            var prefectureLayout = CreatePickerRow(Prefectures);
            prefectureLayout.Children.Add(new ContentView
            {
                WidthRequest = GetResource<double>("CellIconSize"),
                HeightRequest = GetResource<double>("CellIconSize")
            });
            SetupPicker(Prefectures, "Prefectures", "SelectedPref", "Please select prefecture from the list");
            prefectureLayout.Children.Add(Prefectures);
            section.Add(new ViewCell { View = prefectureLayout });

            // Address note
            var addressNoteLayout = CreateRow("IconSpacing");
            addressNoteLayout.Children.Add(new ContentView { WidthRequest = GetResource<double>("CellIconSize") });
            addressNoteLayout.Children.Add(new Label
            {
                Style = GetResource<Style>("LabelDescription"),
                Text = "* Please enter the primary address if you have two or more address. If you do not have any address, please enter the name of your hotel in Japan."
            });
            section.Add(new ViewCell { View = addressNoteLayout });

            var settingsView = new AiForms.Renderers.SettingsView
            {
                RowHeight = 44,
                HeaderHeight = 0d,
                HasUnevenRows = true,
                BackgroundColor = Color.White,
                CellBackgroundColor = Color.White,
                CellTitleColor = Color.Black
            };
            settingsView.Root.Add(section);

            Content = settingsView;
        }

        private static T GetResource<T>(string key)
        {
            // The cast unboxes value resources, so a size stored as an int rather than a double
            // fails here.
            return (T)Application.Current.Resources[key];
        }

        private static StackLayout CreateRow(string spacingKey)
        {
            return new StackLayout
            {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = GetResource<double>(spacingKey)
            };
        }

        private static StackLayout CreatePickerRow(PickerEx picker)
        {
            var layout = CreateRow("IconSpacing");
            // Sets the color of the touch feedback shown when the row is tapped.
            layout.SetValue(AiForms.Effects.Feedback.EffectColorProperty, GetResource<Color>("BorderColor"));

            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowPickerCommand");
            // Passes the picker itself, so the bound command knows which picker to open.
            tap.CommandParameter = picker;
            layout.GestureRecognizers.Add(tap);

            return layout;
        }

        private static Image CreateIcon(string source)
        {
            var size = GetResource<double>("CellIconSize");
            return new Image
            {
                Source = source,
                WidthRequest = size,
                HeightRequest = size
            };
        }

        private static Entry CreateEntry(string placeholder, string textPath, Keyboard keyboard)
        {
            var entry = new Entry
            {
                Style = GetResource<Style>("InfoEntry"),
                Placeholder = placeholder
            };
            entry.SetBinding(Entry.TextProperty, textPath);
            // A null keyboard keeps whatever the InfoEntry style or the default provides.
            if (keyboard != null)
            {
                entry.Keyboard = keyboard;
            }
            entry.Effects.Add(new TextFieldBorderLessEffect());
            entry.Effects.Add(new EntryNoFullscreenEffect());
            return entry;
        }

        private static Editor CreateEditor(string placeholder, string textPath)
        {
            var editor = new Editor
            {
                Style = GetResource<Style>("InfoEditor"),
                Placeholder = placeholder
            };
            editor.SetBinding(Editor.TextProperty, textPath);
            editor.MinimumWidthRequest = 10;
            // Lets the editor grow as text is added.
            editor.AutoSize = EditorAutoSizeOption.TextChanges;
            editor.Effects.Add(new TextFieldBorderLessEffect());
            editor.Effects.Add(new EntryNoFullscreenEffect());
            return editor;
        }

        private static void SetupPicker(PickerEx picker, string itemsPath, string selectedPath, string title)
        {
            picker.Style = GetResource<Style>("InfoPicker");
            picker.SetBinding(Picker.ItemsSourceProperty, itemsPath);
            // Each item must expose a Name property, which is shown as its text.
            picker.ItemDisplayBinding = new Binding("Name");
            picker.SetBinding(Picker.SelectedItemProperty, selectedPath);
            picker.Title = title;
            picker.Effects.Add(new TextFieldBorderLessEffect());
            picker.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
            // The picker is disabled on every platform but iOS, so there it opens only through the
            // row's tap command.
            picker.IsEnabled = Device.RuntimePlatform == Device.iOS;
        }
    }
}
