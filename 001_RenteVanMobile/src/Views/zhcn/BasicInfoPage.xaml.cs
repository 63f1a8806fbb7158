/*
 * Builds a personal-information entry form in code as one SettingsView section whose rows bind by
 * path to the page's binding context: passport number, name, an occupation picker, telephone, a
 * prefecture picker, and city and address editors, with note labels between them. A toolbar item
 * runs the bound NavigationCommand with "ImmigrationInfoPage" as its parameter. Static helpers
 * build the repeated rows, icons, pickers and editors, reading sizes and styles from application
 * resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Prism.Autofac;
using AiForms.Renderers;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Effects;

namespace RenteVan.Mobile.Views.zhcn {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicInfoPage
        : ContentPage {
        /// <summary>
        /// Assigned in InitializeComponent, so each field holds the same picker instance that its
        /// row passes as the tap command parameter.
        /// </summary>
        private PickerEx Occupations;
        private PickerEx Prefectures;

        public BasicInfoPage() {
            this.InitializeComponent();
        }

        private void InitializeComponent() {
            var occupations = new PickerEx();
            occupations.StyleId = "Occupations";
            var prefectures = new PickerEx();
            prefectures.StyleId = "Prefectures";
            this.Occupations = occupations;
            this.Prefectures = prefectures;

            NavigationPage.SetBackButtonTitle(this, "");
            this.Title = "基本信息";

            var nextItem = new ToolbarItem();
            nextItem.Name = "Next";
            nextItem.SetBinding(MenuItem.TextProperty, "LabelNext");
            nextItem.SetBinding(MenuItem.CommandProperty, "NavigationCommand");
            nextItem.CommandParameter = "ImmigrationInfoPage";
            this.ToolbarItems.Add(nextItem);

            var settingsView = new SettingsView();
            settingsView.SetValue(TableView.RowHeightProperty, 44);
            settingsView.SetValue(SettingsView.HeaderHeightProperty, 0.0);
            settingsView.SetValue(TableView.HasUnevenRowsProperty, true);
            settingsView.SetValue(SettingsView.BackgroundColorProperty, Color.White);
            settingsView.SetValue(SettingsView.CellBackgroundColorProperty, Color.White);
            settingsView.SetValue(SettingsView.CellTitleColorProperty, Color.Black);

            var section = new Section();
            section.Title = "";

            // Introduction
            var introLayout = new StackLayout();
            introLayout.Padding = new Thickness(16, 20, 16, 14);
            introLayout.BackgroundColor = Color.White;
            var introLabel = new Label();
            introLabel.Style = Resource<Style>("LabelBase");
            introLabel.Text = "请输入各个项目。";
            introLayout.Children.Add(introLabel);
            section.Add(new ViewCell { View = introLayout });

            // Passport number
            var passportLayout = CreateRowLayout("IconSpacing");
            passportLayout.Children.Add(CreateIcon("ico_passport.png"));
            var passportEntry = new Entry();
            passportEntry.Style = Resource<Style>("InfoEntry");
            passportEntry.Placeholder = "护照号码";
            passportEntry.SetBinding(Entry.TextProperty, "PassportNumber");
            passportEntry.Keyboard = Keyboard.Url;
            passportEntry.Effects.Add(new TextFieldBorderLessEffect());
            passportEntry.Effects.Add(new EntryNoFullscreenEffect());
            passportLayout.Children.Add(passportEntry);
            section.Add(new ViewCell { View = passportLayout });

            // Name
            var nameLayout = CreateRowLayout("IconSpacing");
            nameLayout.Children.Add(CreateIcon("ico_name.png"));
            var nameEntry = new Entry();
            nameEntry.Style = Resource<Style>("InfoEntry");
            nameEntry.Placeholder = "姓名（输入示例：Zeikan Taro）";
            nameEntry.SetBinding(Entry.TextProperty, "Name");
            nameEntry.Effects.Add(new TextFieldBorderLessEffect());
            nameEntry.Effects.Add(new EntryNoFullscreenEffect());
            nameLayout.Children.Add(nameEntry);
            section.Add(new ViewCell { View = nameLayout });

            // Occupation
            var occupationLayout = CreatePickerRowLayout(occupations);
            occupationLayout.Children.Add(CreateIcon("ico_job.png"));
            ConfigurePicker(occupations, "Occupations", "SelectedOccupation", "从列表中选择职业");
            occupationLayout.Children.Add(occupations);
            section.Add(new ViewCell { View = occupationLayout });

            // Address header
            var addressHeader = new ContentView();
            addressHeader.BackgroundColor = Resource<Color>("SecondaryBack");
            addressHeader.Padding = new Thickness(16, 18, 16, 6);
            var addressHeaderLabel = new Label();
            addressHeaderLabel.Style = Resource<Style>("LabelSection");
            addressHeaderLabel.Text = "日本的地址(逗留地)";
            addressHeader.Content = addressHeaderLabel;
            section.Add(new ViewCell { View = addressHeader });

            // Telephone
            var telephoneLayout = CreateRowLayout("IconSpacing");
            telephoneLayout.Children.Add(CreateIcon("ico_tell.png"));
            var telephoneEntry = new Entry();
            telephoneEntry.Style = Resource<Style>("InfoEntry");
            telephoneEntry.Placeholder = "电话（输入示例：0312340000）";
            telephoneEntry.SetBinding(Entry.TextProperty, "Telephone");
            telephoneEntry.Keyboard = Keyboard.Numeric;
            telephoneEntry.Effects.Add(new TextFieldBorderLessEffect());
            telephoneEntry.Effects.Add(new EntryNoFullscreenEffect());
            telephoneLayout.Children.Add(telephoneEntry);
            section.Add(new ViewCell { View = telephoneLayout });

            // Telephone note
            var telephoneNoteLayout = CreateRowLayout("IconSpacing");
            var telephoneNoteSpacer = new ContentView();
            telephoneNoteSpacer.WidthRequest = Resource<double>("CellIconSize");
            telephoneNoteLayout.Children.Add(telephoneNoteSpacer);
            var telephoneNoteLabel = new Label();
            telephoneNoteLabel.Style = Resource<Style>("LabelDescription");
            telephoneNoteLabel.Text = "※无需输入国际电话区号（81）及－（连字符）。";
            telephoneNoteLayout.Children.Add(telephoneNoteLabel);
            section.Add(new ViewCell { View = telephoneNoteLayout });

            // Prefecture
            var prefectureLayout = CreatePickerRowLayout(prefectures);
            prefectureLayout.Children.Add(CreateIcon("ico_address.png"));
            ConfigurePicker(prefectures, "Prefectures", "SelectedPref", "从列表中选择都道府县");
            prefectureLayout.Children.Add(prefectures);
            section.Add(new ViewCell { View = prefectureLayout });

            // City
            var cityLayout = CreateRowLayout("IconSpacingCityAddress");
            cityLayout.Children.Add(CreateEditorSpacer());
            cityLayout.Children.Add(CreateEditor("郡、市区町村", "City"));
            var cityCell = new ViewCell { View = cityLayout };
            cityCell.Height = 90;
            section.Add(cityCell);

            // Address
            var addressLayout = CreateRowLayout("IconSpacingCityAddress");
            addressLayout.Children.Add(CreateEditorSpacer());
            addressLayout.Children.Add(CreateEditor("以下的地址", "Address"));
            var addressCell = new ViewCell { View = addressLayout };
            addressCell.Height = 110;
            section.Add(addressCell);

            // Address note
            var addressNoteLayout = CreateRowLayout("IconSpacing");
            var addressNoteSpacer = new ContentView();
            addressNoteSpacer.WidthRequest = Resource<double>("CellIconSize");
            addressNoteLayout.Children.Add(addressNoteSpacer);
            var addressNoteLabel = new Label();
            addressNoteLabel.Style = Resource<Style>("LabelDescription");
            addressNoteLabel.Text = "※如有多处住所，则请输入主要住所。住所不明的人士，请填写预定住宿的酒店的名称等。";
            addressNoteLayout.Children.Add(addressNoteLabel);
            section.Add(new ViewCell { View = addressNoteLayout });

            settingsView.Root.Add(section);
            this.Content = settingsView;
        }

        /// <summary>
        /// A key missing from Application.Current.Resources, or a value of another type, throws at
        /// runtime, so every key used on this page must exist there.
        /// </summary>
        private static T Resource<T>(string key) {
            return (T)Application.Current.Resources[key];
        }

        private static StackLayout CreateRowLayout(string spacingKey) {
            var layout = new StackLayout();
            layout.Padding = new Thickness(16, 10, 16, 10);
            layout.Orientation = StackOrientation.Horizontal;
            layout.Spacing = Resource<double>(spacingKey);
            return layout;
        }

        /// <summary>
        /// A tap anywhere on the row runs the bound ShowPickerCommand with this picker as its
        /// parameter.
        /// </summary>
        private static StackLayout CreatePickerRowLayout(PickerEx picker) {
            var layout = CreateRowLayout("IconSpacing");
            layout.SetValue(global::AiForms.Effects.Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowPickerCommand");
            tap.CommandParameter = picker;
            layout.GestureRecognizers.Add(tap);
            return layout;
        }

        private static Image CreateIcon(string source) {
            var image = new Image();
            image.Source = ImageSource.FromFile(source);
            image.WidthRequest = Resource<double>("CellIconSize");
            image.HeightRequest = Resource<double>("CellIconSize");
            return image;
        }

        private static void ConfigurePicker(PickerEx picker, string itemsPath, string selectedPath, string title) {
            picker.Style = Resource<Style>("InfoPicker");
            picker.SetBinding(Picker.ItemsSourceProperty, itemsPath);
            picker.ItemDisplayBinding = new Binding("Name");
            picker.SetBinding(Picker.SelectedItemProperty, selectedPath);
            picker.Title = title;
            picker.Effects.Add(new TextFieldBorderLessEffect());
            var styleEffect = new EntryStyleEffect();
            styleEffect.TextColor = Color.Black;
            picker.Effects.Add(styleEffect);
            // On Android the picker is disabled, which leaves the row's tap command to open it. On
            // iOS it is enabled, and other platforms keep the default.
            if (Device.RuntimePlatform == Device.iOS)
                picker.IsEnabled = true;
            else if (Device.RuntimePlatform == Device.Android)
                picker.IsEnabled = false;
        }

        private static ContentView CreateEditorSpacer() {
            var spacer = new ContentView();
            spacer.WidthRequest = Resource<double>("CellIconSize");
            spacer.MinimumWidthRequest = Resource<double>("CellIconSize");
            return spacer;
        }

        private static Editor CreateEditor(string placeholder, string textPath) {
            var editor = new Editor();
            editor.Style = Resource<Style>("InfoEditor");
            editor.Placeholder = placeholder;
            editor.SetBinding(Editor.TextProperty, textPath);
            editor.MinimumWidthRequest = 10.0;
            // The editor grows as its text changes. The settings view allows uneven rows, and the
            // city and address cells set their heights to 90 and 110.
            editor.AutoSize = EditorAutoSizeOption.TextChanges;
            editor.Effects.Add(new TextFieldBorderLessEffect());
            editor.Effects.Add(new EntryNoFullscreenEffect());
            return editor;
        }
    }
}
