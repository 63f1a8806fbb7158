/*
 * Builds, in code rather than XAML, a form for one carried-in item: an item picker, a quantity
 * entry with a unit picker, a price entry with a currency row, then delete, add-item and decide
 * buttons. Every control takes its text, values and commands by binding to property names on the
 * page's binding context, so the page handles no events itself. The constructor runs
 * InitializeComponent, which assembles a single settings section from top to bottom. Static
 * helpers build the repeated rows and read styles, colors and sizes from the application
 * resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Effects;
using System.Reactive.Linq;
using Prism.Mvvm;
using Prism.Autofac;
using Prism.Navigation;
using Prism.Common;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using RenteVan.QRCode;

namespace RenteVan.Mobile.Views.ko
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Gendarme.Rules.Design", "TypesWithNativeFieldsShouldBeDisposableRule")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherArticleInputPage : ContentPage
    {
        public OtherArticleInputPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set only in InitializeComponent, then also used as its row's tap parameter.
        /// </summary>
        private PickerEx HSCodes;

        private PickerEx CounterWords;

        /// <summary>
        /// The settings view is added before the button area, so the add and decide buttons end up
        /// below the form. The currency row has no picker: its tap command gets no parameter and
        /// its label shows the bound SelectedCurrency.
        /// </summary>
        private void InitializeComponent()
        {
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetBackButtonTitle(this, "");
            this.SetBinding(TitleProperty, "PageTitle");
            BackgroundColor = Resource<Color>("ButtonAreaBack");

            var nextItem = new ToolbarItem { Name = "Next" };
            nextItem.SetBinding(MenuItem.TextProperty, "LabelNext");
            nextItem.SetBinding(MenuItem.CommandProperty, "NavigationCommand");
            ToolbarItems.Add(nextItem);

            var rootLayout = new StackLayout { Spacing = 0 };

            var settingsView = new AiForms.Renderers.SettingsView();
            settingsView.SetValue(TableView.RowHeightProperty, 44);
            settingsView.SetValue(AiForms.Renderers.SettingsView.HeaderHeightProperty, 0d);
            settingsView.SetValue(TableView.HasUnevenRowsProperty, true);
            settingsView.SetValue(AiForms.Renderers.SettingsView.BackgroundColorProperty, Color.White);
            settingsView.SetValue(AiForms.Renderers.SettingsView.CellBackgroundColorProperty, Color.White);
            settingsView.SetValue(AiForms.Renderers.SettingsView.CellTitleColorProperty, Color.Black);

            var section = new AiForms.Renderers.Section();
            section.SetValue(TableSectionBase.TitleProperty, "");

            // Introduction
            var introLayout = new StackLayout { Padding = new Thickness(16, 20, 16, 30) };
            introLayout.Children.Add(new Label
            {
                Style = Resource<Style>("LabelBase"),
                Text = "입국시에 휴대하여 반입한 물품에 대해 다음 해당 항목에 입력하세요.\r\n(주) 개인적인 사용을 목적으로 한 구입품 등에 한해, 1품목 당 해외 시가의 합계금액이 1만엔 이하일 경우\u3000입력할 필요가 없습니다. 또한, 별송품도 입력할 필요가 없습니다."
            });
            section.Add(new ViewCell { View = introLayout });

            // Item name
            section.Add(new ViewCell
            {
                View = new ContentView
                {
                    BackgroundColor = Resource<Color>("SecondaryBack"),
                    Padding = new Thickness(16, 18, 16, 6),
                    Content = new Label { Style = Resource<Style>("LabelSection"), Text = "품명" }
                }
            });

            var codeLayout = new StackLayout
            {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal
            };
            codeLayout.SetValue(AiForms.Effects.Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            HSCodes = CreatePicker("HSCodes", "SelectedHSCode", "품명을 리스트에서 선택", false);
            var codeTap = new TapGestureRecognizer { CommandParameter = HSCodes };
            codeTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowCodePickerCommand");
            codeLayout.GestureRecognizers.Add(codeTap);
            codeLayout.Children.Add(HSCodes);
            section.Add(new ViewCell { View = codeLayout });

            // Quantity
            section.Add(CreateHeaderCell("number.png", "수량"));
            section.Add(CreateEntryCell(CreateNumericEntry("수량 입력", "Count")));

            var counterWordLayout = new StackLayout
            {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = Resource<double>("IconSpacing")
            };
            counterWordLayout.SetValue(AiForms.Effects.Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            CounterWords = CreatePicker("CounterWords", "SelectedCounterWord", "단위를 리스트에서 선택", true);
            var counterWordTap = new TapGestureRecognizer { CommandParameter = CounterWords };
            counterWordTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowCounterWordPickerCommand");
            counterWordLayout.GestureRecognizers.Add(counterWordTap);
            counterWordLayout.Children.Add(CreateCellIcon("setting.png"));
            counterWordLayout.Children.Add(CounterWords);
            section.Add(new ViewCell { View = counterWordLayout });

            // Price
            section.Add(CreateHeaderCell("ico_unit.png", "가격"));
            section.Add(CreateEntryCell(CreateNumericEntry("가격 입력", "MarketValue")));

            var currencyLayout = new StackLayout
            {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = Resource<double>("IconSpacing")
            };
            currencyLayout.SetValue(AiForms.Effects.Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            var currencyTap = new TapGestureRecognizer();
            currencyTap.SetBinding(TapGestureRecognizer.CommandProperty, "CurrencySelectCommand");
            currencyLayout.GestureRecognizers.Add(currencyTap);
            currencyLayout.Children.Add(CreateCellIcon("setting.png"));
            var currencyLabel = new Label
            {
                FontSize = Resource<double>("FontLarge"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            currencyLabel.SetBinding(Label.TextProperty, "SelectedCurrency");
            currencyLabel.SetBinding(Label.TextColorProperty, "SelectedCurrencyTextColor");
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

            // Delete, notice and help
            var footerLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(16, 20, 16, 10)
            };
            var removeButton = new Button
            {
                Text = "삭제",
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
            removeButton.SetValue(Button.ImageProperty, (FileImageSource)"ico_delete.png");
            removeButton.SetBinding(Button.CommandProperty, "RemoveCommand");
            footerLayout.Children.Add(removeButton);
            footerLayout.Children.Add(new Label
            {
                FontSize = Resource<double>("FontMedium"),
                TextColor = Resource<Color>("BaseTextColor"),
                Text = "최대 8품목까지 등록가능합니다."
            });
            var questionHelp = new QuestionHelp();
            questionHelp.SetBinding(QuestionHelp.HelpCommandProperty, "HelpCommand");
            questionHelp.SetValue(QuestionHelp.FilePathProperty, "Information/index.html");
            footerLayout.Children.Add(questionHelp);
            section.Add(new ViewCell { View = footerLayout });

            settingsView.Root.Add(section);
            rootLayout.Children.Add(settingsView);

            // Bottom buttons
            var buttonArea = new FlexLayout
            {
                Direction = FlexDirection.Row,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Resource<Color>("ButtonAreaBack"),
                AlignItems = FlexAlignItems.Center,
                JustifyContent = FlexJustify.Center
            };
            var addItemButton = new Button
            {
                Style = Resource<Style>("ButtonSingle"),
                Text = "품목 추가",
                Margin = new Thickness(0, 8, 15, 8)
            };
            addItemButton.SetBinding(Button.CommandProperty, "AddItemCommand");
            buttonArea.Children.Add(addItemButton);
            var decideButton = new Button
            {
                Style = Resource<Style>("ButtonSingle"),
                Text = "결정",
                Margin = new Thickness(0, 8, 0, 8)
            };
            decideButton.SetBinding(Button.CommandProperty, "DecideCommand");
            buttonArea.Children.Add(decideButton);
            rootLayout.Children.Add(buttonArea);

            Content = rootLayout;
        }

        /// <summary>
        /// The cast unboxes or converts nothing, so a stored value of another type throws
        /// InvalidCastException; for example, "CellIconSize" must be stored as a double.
        /// </summary>
        private static T Resource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        private static Image CreateCellIcon(string source)
        {
            // Width and height come from the same resource, so every cell icon is square.
            var size = Resource<double>("CellIconSize");
            return new Image { Source = source, WidthRequest = size, HeightRequest = size };
        }

        private static ViewCell CreateHeaderCell(string icon, string text)
        {
            var layout = new StackLayout
            {
                BackgroundColor = Resource<Color>("SecondaryBack"),
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(16, 18, 16, 6),
                Spacing = 10
            };
            layout.Children.Add(CreateCellIcon(icon));
            layout.Children.Add(new Label { Style = Resource<Style>("LabelSection"), Text = text });
            return new ViewCell { View = layout };
        }

        private static ViewCell CreateEntryCell(Entry entry)
        {
            var layout = new StackLayout
            {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal
            };
            layout.Children.Add(entry);
            return new ViewCell { View = layout };
        }

        private static Entry CreateNumericEntry(string placeholder, string textPath)
        {
            var entry = new Entry
            {
                Style = Resource<Style>("InfoEntry"),
                Placeholder = placeholder,
                HorizontalTextAlignment = TextAlignment.End
            };
            // Both numeric entries lock together whenever IsEnableEdit is false.
            entry.SetBinding(Entry.TextProperty, textPath);
            entry.Keyboard = Keyboard.Numeric;
            entry.SetBinding(IsEnabledProperty, "IsEnableEdit");
            entry.Effects.Add(new TextFieldBorderLessEffect());
            entry.Effects.Add(new EntryNoFullscreenEffect());
            return entry;
        }

        private static PickerEx CreatePicker(string itemsSourcePath, string selectedItemPath, string title, bool bindIsEnabled)
        {
            var picker = new PickerEx { Style = Resource<Style>("InfoPicker") };
            picker.SetBinding(Picker.ItemsSourceProperty, itemsSourcePath);
            // Each list item is shown by its Name property.
            picker.ItemDisplayBinding = new Binding("Name");
            picker.SetBinding(Picker.SelectedItemProperty, selectedItemPath);
            // Only the unit picker passes true; the item picker ignores IsEnableEdit.
            if (bindIsEnabled)
            {
                picker.SetBinding(IsEnabledProperty, "IsEnableEdit");
            }
            picker.Title = title;
            picker.Effects.Add(new TextFieldBorderLessEffect());
            picker.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
            // On platforms other than iOS the picker starts disabled, so touches fall through to
            // the tap recognizer on its row, which hands this picker to the bound command as its
            // parameter. On iOS a bound picker keeps following IsEnableEdit.
            if (Device.RuntimePlatform != Device.iOS)
            {
                picker.IsEnabled = false;
            }
            return picker;
        }
    }
}
