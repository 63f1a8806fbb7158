/*
 * Builds an entry page for one imported personal-effects article in code: article-name picker,
 * quantity and unit, market value and currency, plus Delete, Add item and OK buttons. Every input
 * and button binds by property name to the page's BindingContext, which supplies the lists,
 * selections and commands.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AiForms.Renderers;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Effects;
using Xamarin.Forms.Internals;

namespace RenteVan.Mobile.Views.en
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OtherArticleInputPage : ContentPage
	{
		/// <summary>
		/// Assigned at the end of InitializeComponent, so it is null until construction finishes.
		/// </summary>
		private PickerEx HSCodes;
		private PickerEx CounterWords;

		public OtherArticleInputPage()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Content is assigned last, after both pickers are registered by name, so the page
        /// receives a finished tree.
        /// </summary>
        private void InitializeComponent()
        {
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetBackButtonTitle(this, "");
            this.SetBinding(TitleProperty, "PageTitle");
            BackgroundColor = Resource<Color>("ButtonAreaBack");

            var next = new ToolbarItem { Name = "Next" };
            next.SetBinding(MenuItem.TextProperty, "LabelNext");
            next.SetBinding(MenuItem.CommandProperty, "NavigationCommand");
            ToolbarItems.Add(next);

            // Pickers stay disabled on Android.
            var pickerEnabled = Device.RuntimePlatform != Device.Android;

            var section = new Section { Title = "" };

            var introLabel = new Label
            {
                Style = Resource<Style>("LabelBase"),
                Text = "Please enter the fields below for the personal effects brought into the country.\r\n(Note) If the purchased items have been provided for personal use, you do not need to enter the fields when the total overseas market value per item is 10,000 yen or less. No need of entry for unaccompanied articles, either.",
            };
            var introLayout = new StackLayout { Padding = new Thickness(16, 20, 16, 30) };
            introLayout.Children.Add(introLabel);
            section.Add(new ViewCell { View = introLayout });

            var articleHeader = new ContentView
            {
                BackgroundColor = Resource<Color>("SecondaryBack"),
                Padding = new Thickness(16, 18, 16, 6),
                Content = new Label { Style = Resource<Style>("LabelSection"), Text = "Article name" },
            };
            section.Add(new ViewCell { View = articleHeader });

            var hsCodes = new PickerEx
            {
                Style = Resource<Style>("InfoPicker"),
                ItemDisplayBinding = new Binding("Name"),
                Title = "Select article name from the list",
            };
            hsCodes.SetBinding(Picker.ItemsSourceProperty, "HSCodes");
            hsCodes.SetBinding(Picker.SelectedItemProperty, "SelectedHSCode");
            hsCodes.Effects.Add(new TextFieldBorderLessEffect());
            hsCodes.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
            hsCodes.IsEnabled = pickerEnabled;

            var codeRow = CreateInputRow();
            codeRow.SetValue(AiForms.Effects.Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            var codeTap = new TapGestureRecognizer { CommandParameter = hsCodes };
            codeTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowCodePickerCommand");
            codeRow.GestureRecognizers.Add(codeTap);
            codeRow.Children.Add(hsCodes);
            section.Add(new ViewCell { View = codeRow });

            section.Add(new ViewCell { View = CreateSectionHeader("number.png", "Quantity") });

            var countEntry = new Entry
            {
                Style = Resource<Style>("InfoEntry"),
                Placeholder = "Enter amount",
                HorizontalTextAlignment = TextAlignment.End,
                Keyboard = Keyboard.Numeric,
            };
            countEntry.SetBinding(Entry.TextProperty, "Count");
            countEntry.SetBinding(IsEnabledProperty, "IsEnableEdit");
            countEntry.Effects.Add(new TextFieldBorderLessEffect());
            countEntry.Effects.Add(new EntryNoFullscreenEffect());
            var countRow = CreateInputRow();
            countRow.Children.Add(countEntry);
            section.Add(new ViewCell { View = countRow });

            var counterWords = new PickerEx
            {
                Style = Resource<Style>("InfoPicker"),
                ItemDisplayBinding = new Binding("Name"),
                Title = "Select unit from the list",
            };
            counterWords.SetBinding(Picker.ItemsSourceProperty, "CounterWords");
            counterWords.SetBinding(Picker.SelectedItemProperty, "SelectedCounterWord");
            counterWords.SetBinding(IsEnabledProperty, "IsEnableEdit");
            counterWords.Effects.Add(new TextFieldBorderLessEffect());
            counterWords.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
            // Off Android the unit picker keeps following IsEnableEdit.
            if (!pickerEnabled)
            {
                counterWords.IsEnabled = false;
            }

            var unitRow = CreateInputRow();
            unitRow.Spacing = Resource<double>("IconSpacing");
            unitRow.SetValue(AiForms.Effects.Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            var unitTap = new TapGestureRecognizer { CommandParameter = counterWords };
            unitTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowCounterWordPickerCommand");
            unitRow.GestureRecognizers.Add(unitTap);
            unitRow.Children.Add(CreateIcon("setting.png"));
            unitRow.Children.Add(counterWords);
            section.Add(new ViewCell { View = unitRow });

            section.Add(new ViewCell { View = CreateSectionHeader("ico_unit.png", "Market value") });

            var valueEntry = new Entry
            {
                Style = Resource<Style>("InfoEntry"),
                Placeholder = "Enter price",
                HorizontalTextAlignment = TextAlignment.End,
                Keyboard = Keyboard.Numeric,
            };
            valueEntry.SetBinding(Entry.TextProperty, "MarketValue");
            valueEntry.SetBinding(IsEnabledProperty, "IsEnableEdit");
            valueEntry.Effects.Add(new TextFieldBorderLessEffect());
            valueEntry.Effects.Add(new EntryNoFullscreenEffect());
            var valueRow = CreateInputRow();
            valueRow.Children.Add(valueEntry);
            section.Add(new ViewCell { View = valueRow });

            var currencyRow = CreateInputRow();
            currencyRow.Spacing = Resource<double>("IconSpacing");
            currencyRow.SetValue(AiForms.Effects.Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            var currencyTap = new TapGestureRecognizer();
            currencyTap.SetBinding(TapGestureRecognizer.CommandProperty, "CurrencySelectCommand");
            currencyRow.GestureRecognizers.Add(currencyTap);
            currencyRow.Children.Add(CreateIcon("setting.png"));
            var currencyLabel = new Label
            {
                FontSize = Resource<double>("FontLarge"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            currencyLabel.SetBinding(Label.TextProperty, "SelectedCurrency");
            currencyLabel.SetBinding(Label.TextColorProperty, "SelectedCurrencyTextColor");
            currencyRow.Children.Add(currencyLabel);
            currencyRow.Children.Add(new Image
            {
                Source = "icon_indicator.png",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 10,
                HeightRequest = 16,
            });
            section.Add(new ViewCell { View = currencyRow });

            var footer = new StackLayout { Spacing = 0, Padding = new Thickness(16, 20, 16, 10) };
            var deleteButton = new Button
            {
                Image = "ico_delete.png",
                Text = "Delete",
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
                Margin = new Thickness(0, 0, 0, 30),
            };
            deleteButton.SetBinding(Button.CommandProperty, "RemoveCommand");
            footer.Children.Add(deleteButton);
            footer.Children.Add(new Label
            {
                FontSize = Resource<double>("FontMedium"),
                TextColor = Resource<Color>("BaseTextColor"),
                Text = "Up to 8 items can be entered.",
            });
            var help = new QuestionHelp();
            help.SetBinding(QuestionHelp.HelpCommandProperty, "HelpCommand");
            help.SetValue(QuestionHelp.FilePathProperty, "Information/index.html");
            footer.Children.Add(help);
            section.Add(new ViewCell { View = footer });

            var settingsView = new SettingsView
            {
                RowHeight = 44,
                HasUnevenRows = true,
            };
            settingsView.SetValue(SettingsView.HeaderHeightProperty, 0d);
            settingsView.SetValue(SettingsView.BackgroundColorProperty, Color.White);
            settingsView.SetValue(SettingsView.CellBackgroundColorProperty, Color.White);
            settingsView.SetValue(SettingsView.CellTitleColorProperty, Color.Black);
            settingsView.Root.Add(section);

            var buttonArea = new FlexLayout
            {
                Direction = FlexDirection.Row,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Resource<Color>("ButtonAreaBack"),
                AlignItems = FlexAlignItems.Center,
                JustifyContent = FlexJustify.Center,
            };
            var addButton = new Button
            {
                Style = Resource<Style>("ButtonSingle"),
                Text = "Add item",
                Margin = new Thickness(0, 8, 15, 8),
            };
            addButton.SetBinding(Button.CommandProperty, "AddItemCommand");
            buttonArea.Children.Add(addButton);
            var okButton = new Button
            {
                Style = Resource<Style>("ButtonSingle"),
                Text = "OK",
                Margin = new Thickness(0, 8, 0, 8),
            };
            okButton.SetBinding(Button.CommandProperty, "DecideCommand");
            buttonArea.Children.Add(okButton);

            var root = new StackLayout { Spacing = 0 };
            root.Children.Add(settingsView);
            root.Children.Add(buttonArea);

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("HSCodes", hsCodes);
            if (hsCodes.StyleId == null)
            {
                hsCodes.StyleId = "HSCodes";
            }
            nameScope.RegisterName("CounterWords", counterWords);
            if (counterWords.StyleId == null)
            {
                counterWords.StyleId = "CounterWords";
            }
            HSCodes = hsCodes;
            CounterWords = counterWords;

            Content = root;
        }

        private static StackLayout CreateInputRow()
        {
            return new StackLayout
            {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
            };
        }

        private static StackLayout CreateSectionHeader(string icon, string text)
        {
            var header = new StackLayout
            {
                BackgroundColor = Resource<Color>("SecondaryBack"),
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(16, 18, 16, 6),
                Spacing = 10,
            };
            header.Children.Add(CreateIcon(icon));
            header.Children.Add(new Label { Style = Resource<Style>("LabelSection"), Text = text });
            return header;
        }

        private static Image CreateIcon(string source)
        {
            return new Image
            {
                Source = source,
                WidthRequest = Resource<double>("CellIconSize"),
                HeightRequest = Resource<double>("CellIconSize"),
            };
        }

        private static T Resource<T>(string key)
        {
            // Requires Application.Current; an unboxing cast to T throws if the stored type
            // differs, such as an int stored for double.
            return (T)Application.Current.Resources[key];
        }
	}
}
