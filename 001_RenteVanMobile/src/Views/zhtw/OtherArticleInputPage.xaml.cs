/*
 * Builds a Traditional Chinese page, entirely in code, for entering a carried-in item: a name
 * picker, a quantity entry with a unit picker, a price entry with a currency row, and delete, add
 * and confirm buttons. Every value and command is bound by path to the page's BindingContext,
 * which is not set here.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Effects;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherArticleInputPage : ContentPage
    {
        /// <summary>
        /// Given as its row's tap CommandParameter, so ShowCodePickerCommand receives the picker
        /// itself.
        /// </summary>
        private PickerEx HSCodes;
        private PickerEx CounterWords;

        public OtherArticleInputPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates both pickers and registers them in the page's name scope before configuring them
        /// and adding them to rows.
        /// </summary>
        private void InitializeComponent() {
            HSCodes = new PickerEx();
            CounterWords = new PickerEx();

            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("HSCodes", HSCodes);
            if (HSCodes.StyleId == null) {
                HSCodes.StyleId = "HSCodes";
            }
            nameScope.RegisterName("CounterWords", CounterWords);
            if (CounterWords.StyleId == null) {
                CounterWords.StyleId = "CounterWords";
            }

            On<iOS>().SetUseSafeArea(true);
            Xamarin.Forms.NavigationPage.SetBackButtonTitle(this, "");
            this.SetBinding(TitleProperty, "PageTitle");
            BackgroundColor = Resource<Color>("ButtonAreaBack");

            var next = new ToolbarItem { Name = "Next" };
            next.SetBinding(MenuItem.TextProperty, "LabelNext");
            next.SetBinding(MenuItem.CommandProperty, "NavigationCommand");
            ToolbarItems.Add(next);

            var section = new AiForms.Renderers.Section { Title = "" };

            // Introduction
            var intro = new Label {
                Style = Resource<Style>("LabelBase"),
                Text = "關於入境時攜入之物品，請輸入在下方。\r\n（註）僅限於供個人使用之購入品等，每個項目的海外市價合計金額低於1萬日圓以下者無須輸入。另外，後送物品也無須輸入。"
            };
            section.Add(new ViewCell {
                View = new StackLayout { Padding = new Thickness(16, 20, 16, 30), Children = { intro } }
            });

            // Item name
            section.Add(new ViewCell {
                View = new ContentView {
                    BackgroundColor = Resource<Color>("SecondaryBack"),
                    Padding = new Thickness(16, 18, 16, 6),
                    Content = new Label { Style = Resource<Style>("LabelSection"), Text = "品名" }
                }
            });

            var codeRow = new StackLayout { Padding = new Thickness(16, 10, 16, 10), Orientation = StackOrientation.Horizontal };
            codeRow.SetValue(AiForms.Effects.Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            var codeTap = new TapGestureRecognizer();
            codeTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowCodePickerCommand");
            codeTap.CommandParameter = HSCodes;
            codeRow.GestureRecognizers.Add(codeTap);
            HSCodes.Style = Resource<Style>("InfoPicker");
            HSCodes.SetBinding(Xamarin.Forms.Picker.ItemsSourceProperty, "HSCodes");
            HSCodes.ItemDisplayBinding = new Binding("Name");
            HSCodes.SetBinding(Xamarin.Forms.Picker.SelectedItemProperty, "SelectedHSCode");
            HSCodes.Title = "從清單中選擇品名";
            HSCodes.Effects.Add(new TextFieldBorderLessEffect());
            HSCodes.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
            HSCodes.IsEnabled = Device.RuntimePlatform == Device.iOS;
            codeRow.Children.Add(HSCodes);
            section.Add(new ViewCell { View = codeRow });

            // Quantity
            section.Add(new ViewCell { View = SectionHeader("number.png", "數量") });
            section.Add(new ViewCell { View = InputRow("輸入數量", "Count") });

            var unitRow = new StackLayout {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = Resource<double>("IconSpacing")
            };
            unitRow.SetValue(AiForms.Effects.Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            var unitTap = new TapGestureRecognizer();
            unitTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowCounterWordPickerCommand");
            unitTap.CommandParameter = CounterWords;
            unitRow.GestureRecognizers.Add(unitTap);
            unitRow.Children.Add(CreateIcon("setting.png"));
            CounterWords.Style = Resource<Style>("InfoPicker");
            CounterWords.SetBinding(Xamarin.Forms.Picker.ItemsSourceProperty, "CounterWords");
            CounterWords.ItemDisplayBinding = new Binding("Name");
            CounterWords.SetBinding(Xamarin.Forms.Picker.SelectedItemProperty, "SelectedCounterWord");
            CounterWords.SetBinding(IsEnabledProperty, "IsEnableEdit");
            CounterWords.Title = "從清單中選擇單位";
            CounterWords.Effects.Add(new TextFieldBorderLessEffect());
            CounterWords.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
            // On iOS the unit picker keeps following IsEnableEdit.
            if (Device.RuntimePlatform != Device.iOS)
            {
                CounterWords.IsEnabled = false;
            }
            unitRow.Children.Add(CounterWords);
            section.Add(new ViewCell { View = unitRow });

            // Price
            section.Add(new ViewCell { View = SectionHeader("ico_unit.png", "價格") });
            section.Add(new ViewCell { View = InputRow("輸入價格", "MarketValue") });

            var currencyRow = new StackLayout {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = Resource<double>("IconSpacing")
            };
            currencyRow.SetValue(AiForms.Effects.Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            var currencyTap = new TapGestureRecognizer();
            currencyTap.SetBinding(TapGestureRecognizer.CommandProperty, "CurrencySelectCommand");
            currencyRow.GestureRecognizers.Add(currencyTap);
            currencyRow.Children.Add(CreateIcon("setting.png"));
            var currency = new Label {
                FontSize = Resource<double>("FontLarge"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            currency.SetBinding(Label.TextProperty, "SelectedCurrency");
            currency.SetBinding(Label.TextColorProperty, "SelectedCurrencyTextColor");
            currencyRow.Children.Add(currency);
            currencyRow.Children.Add(new Image {
                Source = "icon_indicator.png",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 10,
                HeightRequest = 16
            });
            section.Add(new ViewCell { View = currencyRow });

            // Delete, limit and help
            var bottom = new StackLayout { Spacing = 0, Padding = new Thickness(16, 20, 16, 10) };
            var remove = new Button {
                Image = "ico_delete.png",
                Text = "刪除",
                WidthRequest = 110,
                HeightRequest = 44,
                CornerRadius = 10,
                BorderWidth = 1,
                BorderColor = Resource<Color>("ButtonColor"),
                BackgroundColor = Color.White,
                ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Left, 6),
                FontSize = Resource<double>("FontLarge"),
                TextColor = Resource<Color>("ButtonColor"),
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 30)
            };
            remove.SetBinding(Button.CommandProperty, "RemoveCommand");
            bottom.Children.Add(remove);
            bottom.Children.Add(new Label {
                FontSize = Resource<double>("FontMedium"),
                TextColor = Resource<Color>("BaseTextColor"),
                Text = "最多可登錄8項物品。"
            });
            var help = new QuestionHelp();
            help.SetBinding(QuestionHelp.HelpCommandProperty, "HelpCommand");
            help.SetValue(QuestionHelp.FilePathProperty, "Information/index.html");
            bottom.Children.Add(help);
            section.Add(new ViewCell { View = bottom });

            var settings = new AiForms.Renderers.SettingsView();
            settings.SetValue(TableView.RowHeightProperty, 44);
            settings.SetValue(AiForms.Renderers.SettingsView.HeaderHeightProperty, 0d);
            settings.SetValue(TableView.HasUnevenRowsProperty, true);
            settings.SetValue(AiForms.Renderers.SettingsView.BackgroundColorProperty, Color.White);
            settings.SetValue(AiForms.Renderers.SettingsView.CellBackgroundColorProperty, Color.White);
            settings.SetValue(AiForms.Renderers.SettingsView.CellTitleColorProperty, Color.Black);
            settings.Root.Add(section);

            // Footer buttons
            var footer = new FlexLayout {
                Direction = FlexDirection.Row,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Resource<Color>("ButtonAreaBack"),
                AlignItems = FlexAlignItems.Center,
                JustifyContent = FlexJustify.Center
            };
            var addItem = new Button {
                Style = Resource<Style>("ButtonSingle"),
                Text = "追加物品名稱",
                Margin = new Thickness(0, 8, 15, 8)
            };
            addItem.SetBinding(Button.CommandProperty, "AddItemCommand");
            footer.Children.Add(addItem);
            var decide = new Button {
                Style = Resource<Style>("ButtonSingle"),
                Text = "確定",
                Margin = new Thickness(0, 8, 0, 8)
            };
            decide.SetBinding(Button.CommandProperty, "DecideCommand");
            footer.Children.Add(decide);

            Content = new StackLayout { Spacing = 0, Children = { settings, footer } };
        }

        /// <summary>
        /// The indexer throws if the key is missing, and the cast fails if the stored type differs.
        /// </summary>
        private static T Resource<T>(string key) {
            return (T)Xamarin.Forms.Application.Current.Resources[key];
        }

        private static Image CreateIcon(string source) {
            return new Image {
                Source = source,
                WidthRequest = Resource<double>("CellIconSize"),
                HeightRequest = Resource<double>("CellIconSize")
            };
        }

        private static View SectionHeader(string icon, string title) {
            return new StackLayout {
                BackgroundColor = Resource<Color>("SecondaryBack"),
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(16, 18, 16, 6),
                Spacing = 10,
                Children = {
                    CreateIcon(icon),
                    new Label { Style = Resource<Style>("LabelSection"), Text = title }
                }
            };
        }

        /// <summary>
        /// The Count and MarketValue entries share this row, so both take numeric input and follow
        /// IsEnableEdit.
        /// </summary>
        private static View InputRow(string placeholder, string path) {
            var entry = new Xamarin.Forms.Entry {
                Style = Resource<Style>("InfoEntry"),
                Placeholder = placeholder,
                HorizontalTextAlignment = TextAlignment.End
            };
            entry.SetBinding(Xamarin.Forms.Entry.TextProperty, path);
            entry.Keyboard = Keyboard.Numeric;
            entry.SetBinding(IsEnabledProperty, "IsEnableEdit");
            entry.Effects.Add(new TextFieldBorderLessEffect());
            entry.Effects.Add(new EntryNoFullscreenEffect());
            return new StackLayout {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Children = { entry }
            };
        }
    }
}
