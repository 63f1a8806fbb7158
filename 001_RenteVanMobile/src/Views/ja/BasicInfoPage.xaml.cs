/*
 * Builds the basic-information form in code: a SettingsView with one section whose cells hold, in
 * display order, passport and name entries, an occupation picker, a phone entry, a postal-code
 * search button, a prefecture picker, and city and address editors. Every input binds by property
 * path to the page's binding context. The toolbar's Next item passes "ImmigrationInfoPage" to the
 * bound NavigationCommand. Styles and sizes come from FindResource, so their keys must exist in
 * page or application resources.
 */
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Effects;
using RenteVan.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicInfoPage : ContentPage
    {
        /// <summary>
        /// The two pickers are registered in the page's name scope under these names, and their
        /// StyleId defaults to the same string.
        /// </summary>
        private PickerEx Occupations;
        private PickerEx Prefectures;

        public BasicInfoPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent() {
            Occupations = new PickerEx();
            Prefectures = new PickerEx();

            var nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("Occupations", Occupations);
            if (Occupations.StyleId == null) {
                Occupations.StyleId = "Occupations";
            }
            nameScope.RegisterName("Prefectures", Prefectures);
            if (Prefectures.StyleId == null) {
                Prefectures.StyleId = "Prefectures";
            }

            NavigationPage.SetBackButtonTitle(this, "");
            Title = "基本情報";

            var next = new ToolbarItem {
                Name = "Next",
                CommandParameter = "ImmigrationInfoPage"
            };
            next.SetBinding(MenuItem.TextProperty, "LabelNext");
            next.SetBinding(MenuItem.CommandProperty, "NavigationCommand");
            ToolbarItems.Add(next);

            var settingsView = new global::AiForms.Renderers.SettingsView();
            settingsView.SetValue(TableView.RowHeightProperty, 44);
            settingsView.SetValue(global::AiForms.Renderers.SettingsView.HeaderHeightProperty, 0d);
            settingsView.SetValue(TableView.HasUnevenRowsProperty, true);
            settingsView.SetValue(global::AiForms.Renderers.SettingsView.BackgroundColorProperty, Color.White);
            settingsView.SetValue(global::AiForms.Renderers.SettingsView.CellBackgroundColorProperty, Color.White);
            settingsView.SetValue(global::AiForms.Renderers.SettingsView.CellTitleColorProperty, Color.Black);

            var section = new global::AiForms.Renderers.Section();
            section.SetValue(TableSectionBase.TitleProperty, "");

            // Introduction
            var introLayout = new StackLayout {
                Padding = new Thickness(16, 20, 16, 14),
                BackgroundColor = Color.White
            };
            introLayout.Children.Add(new Label {
                Style = FindResource<Style>("LabelBase"),
                Text = "各項目に入力してください。"
            });
            section.Add(new ViewCell { View = introLayout });

            // Passport number
            var passportRow = CreateRow("IconSpacing");
            passportRow.Children.Add(CreateIcon("ico_passport.png"));
            var passportEntry = CreateEntry("旅券番号", "PassportNumber");
            passportEntry.Keyboard = Keyboard.Url;
            passportEntry.Effects.Add(new TextFieldBorderLessEffect());
            passportEntry.Effects.Add(new EntryNoFullscreenEffect());
            passportRow.Children.Add(passportEntry);
            section.Add(new ViewCell { View = passportRow });

            // Name
            var nameRow = CreateRow("IconSpacing");
            nameRow.Children.Add(CreateIcon("ico_name.png"));
            var nameEntry = CreateEntry("氏名（入力例：税関\u3000太郎）", "Name");
            nameEntry.Effects.Add(new TextFieldBorderLessEffect());
            nameEntry.Effects.Add(new EntryNoFullscreenEffect());
            nameRow.Children.Add(nameEntry);
            section.Add(new ViewCell { View = nameRow });

            // Occupation
            var occupationRow = CreatePickerRow(Occupations);
            occupationRow.Children.Add(CreateIcon("ico_job.png"));
            SetUpPicker(Occupations, "Occupations", "SelectedOccupation", "職業をリストから選択");
            occupationRow.Children.Add(Occupations);
            section.Add(new ViewCell { View = occupationRow });

            // Address heading
            var addressHeader = new ContentView {
                BackgroundColor = FindResource<Color>("SecondaryBack"),
                Padding = new Thickness(16, 18, 16, 6),
                Content = new Label {
                    Style = FindResource<Style>("LabelSection"),
                    Text = "現住所（日本での滞在先）"
                }
            };
            section.Add(new ViewCell { View = addressHeader });

            // Telephone
            var telephoneRow = CreateRow("IconSpacing");
            telephoneRow.Children.Add(CreateIcon("ico_tell.png"));
            var telephoneEntry = CreateEntry("電話番号（入力例：0312340000）", "Telephone");
            telephoneEntry.Keyboard = Keyboard.Numeric;
            telephoneEntry.Effects.Add(new TextFieldBorderLessEffect());
            telephoneEntry.Effects.Add(new EntryNoFullscreenEffect());
            telephoneRow.Children.Add(telephoneEntry);
            section.Add(new ViewCell { View = telephoneRow });

            // Telephone note
            var telephoneNoteRow = CreateRow("IconSpacing");
            telephoneNoteRow.Children.Add(new ContentView {
                WidthRequest = FindResource<double>("CellIconSize")
            });
            telephoneNoteRow.Children.Add(new Label {
                Style = FindResource<Style>("LabelDescription"),
                Text = "※国番号（81）、－（ハイフン）の入力は不要"
            });
            section.Add(new ViewCell { View = telephoneNoteRow });

            // Postal code search
            var searchRow = CreateRow("IconSpacing");
            searchRow.Children.Add(CreateIcon("ico_address.png"));
            var searchButton = new Button {
                Style = FindResource<Style>("ButtonBase"),
                Text = "郵便番号による住所検索",
                Padding = new Thickness(16, 10, 16, 10),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            searchButton.SetBinding(Button.CommandProperty, "ToAddressSearchPageCommand");
            searchRow.Children.Add(searchButton);
            section.Add(new ViewCell { View = searchRow });

            // Prefecture
            var prefectureRow = CreatePickerRow(Prefectures);
            prefectureRow.Children.Add(new ContentView {
                WidthRequest = FindResource<double>("CellIconSize")
            });
            SetUpPicker(Prefectures, "Prefectures", "SelectedPref", "都道府県を選択リストから選択");
            prefectureRow.Children.Add(Prefectures);
            section.Add(new ViewCell { View = prefectureRow });

            // City
            var cityRow = CreateRow("IconSpacingCityAddress");
            cityRow.Children.Add(new ContentView {
                WidthRequest = FindResource<double>("CellIconSize"),
                MinimumWidthRequest = FindResource<double>("CellIconSize")
            });
            cityRow.Children.Add(CreateEditor("郡・市区町村", "City"));
            section.Add(new ViewCell { Height = 100d, View = cityRow });

            // Remaining address
            var addressRow = CreateRow("IconSpacingCityAddress");
            addressRow.Children.Add(new ContentView {
                WidthRequest = FindResource<double>("CellIconSize"),
                MinimumWidthRequest = FindResource<double>("CellIconSize")
            });
            addressRow.Children.Add(CreateEditor("以降の住所", "Address"));
            section.Add(new ViewCell { Height = 160d, View = addressRow });

            // Address note
            var addressNoteRow = CreateRow("IconSpacing");
            addressNoteRow.Children.Add(new ContentView {
                WidthRequest = FindResource<double>("CellIconSize")
            });
            addressNoteRow.Children.Add(new Label {
                Style = FindResource<Style>("LabelDescription"),
                Text = "※複数ある場合は、主たる住所を入力してください。"
            });
            section.Add(new ViewCell { View = addressNoteRow });

            settingsView.Root.Add(section);
            Content = settingsView;
        }

        /// <summary>
        /// Looks in the page's own resources first, then in the application's; a key missing from
        /// both, or a value of another type, makes this throw.
        /// </summary>
        private T FindResource<T>(string key) {
            if (Resources.TryGetValue(key, out var value)) {
                return (T)value;
            }
            return (T)Application.Current.Resources[key];
        }

        private StackLayout CreateRow(string spacingKey) {
            return new StackLayout {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = FindResource<double>(spacingKey)
            };
        }

        /// <summary>
        /// Tapping anywhere in the row runs the bound ShowPickerCommand with the picker itself as
        /// parameter.
        /// </summary>
        private StackLayout CreatePickerRow(PickerEx picker) {
            var row = CreateRow("IconSpacing");
            row.SetValue(global::AiForms.Effects.Feedback.EffectColorProperty, FindResource<Color>("BorderColor"));
            var tap = new TapGestureRecognizer { CommandParameter = picker };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowPickerCommand");
            row.GestureRecognizers.Add(tap);
            return row;
        }

        private Image CreateIcon(string file) {
            return new Image {
                Source = file,
                WidthRequest = FindResource<double>("CellIconSize"),
                HeightRequest = FindResource<double>("CellIconSize")
            };
        }

        private Entry CreateEntry(string placeholder, string textPath) {
            var entry = new Entry {
                Style = FindResource<Style>("InfoEntry"),
                Placeholder = placeholder
            };
            entry.SetBinding(Entry.TextProperty, textPath);
            return entry;
        }

        private Editor CreateEditor(string placeholder, string textPath) {
            var editor = new Editor {
                Style = FindResource<Style>("InfoEditor"),
                Placeholder = placeholder,
                MinimumWidthRequest = 10d,
                AutoSize = EditorAutoSizeOption.TextChanges
            };
            editor.SetBinding(Editor.TextProperty, textPath);
            editor.Effects.Add(new TextFieldBorderLessEffect());
            editor.Effects.Add(new EntryNoFullscreenEffect());
            return editor;
        }

        private void SetUpPicker(PickerEx picker, string itemsPath, string selectedPath, string title) {
            picker.Style = FindResource<Style>("InfoPicker");
            picker.SetBinding(Picker.ItemsSourceProperty, itemsPath);
            // Each item in the bound list is shown by its Name property.
            picker.ItemDisplayBinding = new Binding("Name");
            picker.SetBinding(Picker.SelectedItemProperty, selectedPath);
            picker.Title = title;
            picker.Effects.Add(new TextFieldBorderLessEffect());
            picker.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
            // On Android the picker is disabled and does not take taps itself, leaving the row tap
            // from CreatePickerRow to pass it to ShowPickerCommand.
            picker.IsEnabled = Device.RuntimePlatform != Device.Android;
        }
    }
}
