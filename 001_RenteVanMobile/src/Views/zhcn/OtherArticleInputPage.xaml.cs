/*
 * Builds, in code, a form page for entering one carried-in article: an item-name picker, a
 * quantity entry with a unit picker, a price entry with a currency row, a remove button, and add
 * and confirm buttons. Every value and command is bound by name to properties of the page's
 * BindingContext. The constructor must run InitializeComponent first, because that call creates
 * the two pickers exposed as properties and the next step uses one of them. The small static
 * helpers build the repeated rows, and each reads shared styles, colours and sizes from the
 * application resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using static Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Effects;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherArticleInputPage : ContentPage
    {
        public OtherArticleInputPage()
        {
            this.InitializeComponent();
            // Selects the fifth unit by default. This would throw a null reference if it ran
            // before InitializeComponent had assigned CounterWords.
            this.CounterWords.SelectedIndex = 4;
        }

        /// <summary>
        /// Set by InitializeComponent rather than by XAML. It is also passed as the parameter of
        /// the item-name row's tap command.
        /// </summary>
        public PickerEx HSCodes { get; set; }

        public PickerEx CounterWords { get; set; }

        /// <summary>
        /// Builds the page layout: a SettingsView holding one section of rows, with a button bar
        /// below it.
        /// </summary>
        private void InitializeComponent()
        {
            On<iOS>().SetUseSafeArea(true);
            NavigationPage.SetBackButtonTitle(this, "");
            SetBinding(TitleProperty, new Binding("PageTitle"));
            BackgroundColor = GetResource<Color>("ButtonAreaBack");

            var nextItem = new ToolbarItem { Name = "Next" };
            nextItem.SetBinding(MenuItem.TextProperty, new Binding("LabelNext"));
            nextItem.SetBinding(MenuItem.CommandProperty, new Binding("NavigationCommand"));
            ToolbarItems.Add(nextItem);

            var rootLayout = new StackLayout { Spacing = 0 };

            var settingsView = new AiForms.Renderers.SettingsView();
            settingsView.SetValue(TableView.RowHeightProperty, 44);
            settingsView.HeaderHeight = 0;
            settingsView.SetValue(TableView.HasUnevenRowsProperty, true);
            settingsView.BackgroundColor = Color.White;
            settingsView.CellBackgroundColor = Color.White;
            settingsView.CellTitleColor = Color.Black;

            var section = new AiForms.Renderers.Section { Title = "" };

            var introLayout = new StackLayout { Padding = new Thickness(16, 20, 16, 30) };
            introLayout.Children.Add(new Label
            {
                Style = GetResource<Style>("LabelBase"),
                Text = "对于您在入境时带进来的的物品，请输入以下内容。\r\n（注）对于个人使用的物品等，如果每种物品的海外市场总价为1万日元以下，则无需输入。 此外，单独托运的物品不需要输入。"
            });
            section.Add(new ViewCell { View = introLayout });

            var nameHeader = new ContentView
            {
                BackgroundColor = GetResource<Color>("SecondaryBack"),
                Padding = new Thickness(16, 18, 16, 6),
                Content = new Label { Style = GetResource<Style>("LabelSection"), Text = "品名" }
            };
            section.Add(new ViewCell { View = nameHeader });

            HSCodes = CreatePicker("HSCodes", "HSCodes", "SelectedHSCode", null, "从列表中选择品名");
            var codeLayout = CreateInputLayout();
            AddTapFeedback(codeLayout, "ShowCodePickerCommand", HSCodes);
            codeLayout.Children.Add(HSCodes);
            section.Add(new ViewCell { View = codeLayout });

            section.Add(CreateHeaderCell("number.png", "数量"));

            var countLayout = CreateInputLayout();
            countLayout.Children.Add(CreateEntry("输入数量", "Count", "IsEnableEdit"));
            section.Add(new ViewCell { View = countLayout });

            CounterWords = CreatePicker("CounterWords", "CounterWords", "SelectedCounterWord", "IsEnableEdit", "从列表中选择单位");
            var unitLayout = CreateInputLayout();
            unitLayout.Spacing = GetResource<double>("IconSpacing");
            AddTapFeedback(unitLayout, "ShowCounterWordPickerCommand", CounterWords);
            unitLayout.Children.Add(CreateIcon("setting.png"));
            unitLayout.Children.Add(CounterWords);
            section.Add(new ViewCell { View = unitLayout });

            section.Add(CreateHeaderCell("ico_unit.png", "价格"));

            var priceLayout = CreateInputLayout();
            priceLayout.Children.Add(CreateEntry("输入价格", "MarketValue", "IsEnableEdit"));
            section.Add(new ViewCell { View = priceLayout });

            var currencyLayout = CreateInputLayout();
            currencyLayout.Spacing = GetResource<double>("IconSpacing");
            AddTapFeedback(currencyLayout, "CurrencySelectCommand", null);
            currencyLayout.Children.Add(CreateIcon("setting.png"));
            var currencyLabel = new Label();
            currencyLabel.SetBinding(Label.TextProperty, new Binding("SelectedCurrency"));
            currencyLabel.FontSize = GetResource<double>("FontLarge");
            currencyLabel.SetBinding(Label.TextColorProperty, new Binding("SelectedCurrencyTextColor"));
            currencyLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            currencyLayout.Children.Add(currencyLabel);
            currencyLayout.Children.Add(new Image
            {
                Source = "icon_indicator.png",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 10,
                HeightRequest = 16
            });
            section.Add(new ViewCell { View = currencyLayout });

            var footerLayout = new StackLayout { Spacing = 0, Padding = new Thickness(16, 20, 16, 10) };
            var removeButton = new Button
            {
                Image = "ico_delete.png",
                Text = "删除",
                WidthRequest = 110,
                HeightRequest = 44,
                CornerRadius = 10,
                BorderWidth = 1,
                BorderColor = GetResource<Color>("ButtonColor"),
                BackgroundColor = Color.White,
                ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Left, 6),
                FontSize = GetResource<double>("FontLarge"),
                TextColor = GetResource<Color>("ButtonColor"),
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 30)
            };
            removeButton.SetBinding(Button.CommandProperty, new Binding("RemoveCommand"));
            footerLayout.Children.Add(removeButton);
            footerLayout.Children.Add(new Label
            {
                FontSize = GetResource<double>("FontMedium"),
                TextColor = GetResource<Color>("BaseTextColor"),
                Text = "最多能登录8种物品。"
            });
            var questionHelp = new QuestionHelp();
            questionHelp.SetBinding(QuestionHelp.HelpCommandProperty, new Binding("HelpCommand"));
            questionHelp.SetValue(QuestionHelp.FilePathProperty, "Information/index.html");
            footerLayout.Children.Add(questionHelp);
            section.Add(new ViewCell { View = footerLayout });

            settingsView.Root.Add(section);
            rootLayout.Children.Add(settingsView);

            var buttonArea = new FlexLayout
            {
                Direction = FlexDirection.Row,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = GetResource<Color>("ButtonAreaBack"),
                AlignItems = FlexAlignItems.Center,
                JustifyContent = FlexJustify.Center
            };

            var addButton = new Button { Style = GetResource<Style>("ButtonSingle"), Text = "添加品名" };
            addButton.SetBinding(Button.CommandProperty, new Binding("AddItemCommand"));
            addButton.Margin = new Thickness(0, 8, 15, 8);
            buttonArea.Children.Add(addButton);

            var decideButton = new Button { Style = GetResource<Style>("ButtonSingle"), Text = "确定" };
            decideButton.SetBinding(Button.CommandProperty, new Binding("DecideCommand"));
            decideButton.Margin = new Thickness(0, 8, 0, 8);
            buttonArea.Children.Add(decideButton);

            rootLayout.Children.Add(buttonArea);
            Content = rootLayout;
        }

        /// <summary>
        /// The cast throws if the stored entry is not exactly a T. For example, a size stored as an
        /// int cannot be unboxed as a double.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Returns a horizontal row with 16 units of side padding. Each call gives a new instance,
        /// so callers can change Spacing on one row without affecting the others.
        /// </summary>
        private static StackLayout CreateInputLayout()
        {
            return new StackLayout
            {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal
            };
        }

        private static void AddTapFeedback(StackLayout layout, string commandPath, object commandParameter)
        {
            // The Feedback effect colour shows the touch highlight when the row is tapped.
            layout.SetValue(AiForms.Effects.Feedback.EffectColorProperty, GetResource<Color>("BorderColor"));
            var tap = new TapGestureRecognizer();
            // The command binding resolves against the layout's inherited BindingContext. The
            // currency row passes a null parameter.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath));
            tap.CommandParameter = commandParameter;
            layout.GestureRecognizers.Add(tap);
        }

        private static Image CreateIcon(string source)
        {
            return new Image
            {
                Source = source,
                WidthRequest = GetResource<double>("CellIconSize"),
                HeightRequest = GetResource<double>("CellIconSize")
            };
        }

        /// <summary>
        /// Returns a shaded section heading made of an icon and a label.
        /// </summary>
        private static ViewCell CreateHeaderCell(string icon, string text)
        {
            var layout = new StackLayout
            {
                BackgroundColor = GetResource<Color>("SecondaryBack"),
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(16, 18, 16, 6),
                Spacing = 10
            };
            layout.Children.Add(CreateIcon(icon));
            layout.Children.Add(new Label { Style = GetResource<Style>("LabelSection"), Text = text });
            return new ViewCell { View = layout };
        }

        private static Entry CreateEntry(string placeholder, string textPath, string isEnabledPath)
        {
            var entry = new Entry
            {
                Style = GetResource<Style>("InfoEntry"),
                Placeholder = placeholder,
                HorizontalTextAlignment = TextAlignment.End
            };
            entry.SetBinding(Entry.TextProperty, new Binding(textPath));
            entry.Keyboard = Keyboard.Numeric;
            // Passing null leaves the entry always enabled. The count and price entries follow
            // IsEnableEdit.
            if (isEnabledPath != null)
            {
                entry.SetBinding(VisualElement.IsEnabledProperty, new Binding(isEnabledPath));
            }
            entry.Effects.Add(new TextFieldBorderLessEffect());
            entry.Effects.Add(new EntryNoFullscreenEffect());
            return entry;
        }

        private static PickerEx CreatePicker(string name, string itemsPath, string selectedPath, string isEnabledPath, string title)
        {
            var picker = new PickerEx { StyleId = name };
            picker.Style = GetResource<Style>("InfoPicker");
            picker.SetBinding(Picker.ItemsSourceProperty, new Binding(itemsPath));
            // Each item in the bound list must expose a Name property, which is the text the
            // picker shows.
            picker.ItemDisplayBinding = new Binding("Name");
            picker.SetBinding(Picker.SelectedItemProperty, new Binding(selectedPath));
            if (isEnabledPath != null)
            {
                picker.SetBinding(VisualElement.IsEnabledProperty, new Binding(isEnabledPath));
            }
            picker.Title = title;
            picker.Effects.Add(new TextFieldBorderLessEffect());
            picker.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
            // Android starts the picker disabled, so the user opens it by tapping the row, whose
            // tap command gets this picker as its parameter. Elsewhere the unit picker keeps
            // following IsEnableEdit.
            if (Device.RuntimePlatform == Device.Android)
            {
                picker.IsEnabled = false;
            }
            return picker;
        }

    }
}
