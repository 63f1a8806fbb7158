/*
 * Builds the page for entering one carried-in item in code: name and unit pickers, quantity and
 * price entries, a currency row and add, remove and decide buttons, each bound by property name to
 * the page's binding context, with styling from application resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using System.Reflection;
using AiForms.Renderers;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Effects;
using RenteVan.Mobile.Extensions;

namespace RenteVan.Mobile.Views.ja
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OtherArticleInputPage : ContentPage
	{
		private PickerEx HSCodes;
		private PickerEx CounterWords;

		public OtherArticleInputPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// On Android both pickers stay disabled, and taps on their rows reach the bound commands
		/// with the picker as parameter.
		/// </summary>
		private static bool IsPickerEnabledOnPlatform => Device.RuntimePlatform != Device.Android;

		private static T GetResource<T>(string key)
		{
			object value = Application.Current.Resources[key];
			if (value is T typed)
			{
				return typed;
			}
			// A resource not already of type T is converted through a static op_Implicit to T on
			// its own type; without one, the plain cast throws on a mismatch.
			MethodInfo conversion = value?.GetType().GetRuntimeMethods()
				.FirstOrDefault(m => m.IsStatic && m.Name == "op_Implicit" && m.ReturnType == typeof(T));
			return conversion != null ? (T)conversion.Invoke(null, new[] { value }) : (T)value;
		}

		private void InitializeComponent()
		{
			Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this, true);
			NavigationPage.SetBackButtonTitle(this, "");
			SetBinding(TitleProperty, new Binding("PageTitle"));
			BackgroundColor = GetResource<Color>("ButtonAreaBack");

			var nextItem = new ToolbarItem { Name = "Next" };
			nextItem.SetBinding(MenuItem.TextProperty, new Binding("LabelNext"));
			nextItem.SetBinding(MenuItem.CommandProperty, new Binding("NavigationCommand"));
			ToolbarItems.Add(nextItem);

			var settingsView = new SettingsView
			{
				RowHeight = 44,
				HeaderHeight = 0,
				HasUnevenRows = true,
				BackgroundColor = Color.White,
				CellBackgroundColor = Color.White,
				CellTitleColor = Color.Black
			};
			var section = new Section { Title = "" };

			// Introduction
			var introLayout = new StackLayout { Padding = new Thickness(16, 20, 16, 30) };
			introLayout.Children.Add(new Label
			{
				Style = GetResource<Style>("LabelBase"),
				Text = "入国時に携帯して持ち込むものについて、以下に入力してください。\r\n（注）個人的使用に供する購入品等に限り、1品目毎の海外市価の合計額が1万円以下のものは入力不要です。また、別送品も入力不要です。"
			});
			section.Add(new ViewCell { View = introLayout });

			// Item name
			var nameHeader = new ContentView
			{
				BackgroundColor = GetResource<Color>("SecondaryBack"),
				Padding = new Thickness(16, 18, 16, 6)
			};
			nameHeader.Content = new Label { Style = GetResource<Style>("LabelSection"), Text = "品名" };
			section.Add(new ViewCell { View = nameHeader });

			HSCodes = new PickerEx { StyleId = "HSCodes" };
			var codeLayout = new StackLayout
			{
				Padding = new Thickness(16, 10, 16, 10),
				Orientation = StackOrientation.Horizontal
			};
			codeLayout.SetValue(AiForms.Effects.Feedback.EffectColorProperty, GetResource<Color>("BorderColor"));
			var codeTap = new TapGestureRecognizer();
			codeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowCodePickerCommand"));
			codeTap.CommandParameter = HSCodes;
			codeLayout.GestureRecognizers.Add(codeTap);
			HSCodes.Style = GetResource<Style>("InfoPicker");
			HSCodes.SetBinding(Picker.ItemsSourceProperty, new Binding("HSCodes"));
			HSCodes.ItemDisplayBinding = new Binding("Name");
			HSCodes.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedHSCode"));
			HSCodes.Title = "品名をリストから選択";
			HSCodes.Effects.Add(new TextFieldBorderLessEffect());
			HSCodes.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
			HSCodes.IsEnabled = IsPickerEnabledOnPlatform;
			codeLayout.Children.Add(HSCodes);
			section.Add(new ViewCell { View = codeLayout });

			// Quantity
			var countHeader = new StackLayout
			{
				BackgroundColor = GetResource<Color>("SecondaryBack"),
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(16, 18, 16, 6),
				Spacing = 10
			};
			countHeader.Children.Add(new Image
			{
				Source = "number.png",
				WidthRequest = GetResource<double>("CellIconSize"),
				HeightRequest = GetResource<double>("CellIconSize")
			});
			countHeader.Children.Add(new Label { Style = GetResource<Style>("LabelSection"), Text = "数量" });
			section.Add(new ViewCell { View = countHeader });

			var countLayout = new StackLayout
			{
				Padding = new Thickness(16, 10, 16, 10),
				Orientation = StackOrientation.Horizontal
			};
			var countEntry = new Entry
			{
				Style = GetResource<Style>("InfoEntry"),
				Placeholder = "数量を入力",
				HorizontalTextAlignment = TextAlignment.End
			};
			countEntry.SetBinding(Entry.TextProperty, new Binding("Count"));
			countEntry.Keyboard = Keyboard.Numeric;
			countEntry.SetBinding(IsEnabledProperty, new Binding("IsEnableEdit"));
			countEntry.Effects.Add(new TextFieldBorderLessEffect());
			countEntry.Effects.Add(new EntryNoFullscreenEffect());
			countLayout.Children.Add(countEntry);
			section.Add(new ViewCell { View = countLayout });

			// Counter word
			CounterWords = new PickerEx { StyleId = "CounterWords" };
			var counterLayout = new StackLayout
			{
				Padding = new Thickness(16, 10, 16, 10),
				Orientation = StackOrientation.Horizontal,
				Spacing = GetResource<double>("IconSpacing")
			};
			counterLayout.SetValue(AiForms.Effects.Feedback.EffectColorProperty, GetResource<Color>("BorderColor"));
			var counterTap = new TapGestureRecognizer();
			counterTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowCounterWordPickerCommand"));
			counterTap.CommandParameter = CounterWords;
			counterLayout.GestureRecognizers.Add(counterTap);
			counterLayout.Children.Add(new Image
			{
				Source = "setting.png",
				WidthRequest = GetResource<double>("CellIconSize"),
				HeightRequest = GetResource<double>("CellIconSize")
			});
			CounterWords.Style = GetResource<Style>("InfoPicker");
			CounterWords.SetBinding(Picker.ItemsSourceProperty, new Binding("CounterWords"));
			CounterWords.ItemDisplayBinding = new Binding("Name");
			CounterWords.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedCounterWord"));
			CounterWords.SetBinding(IsEnabledProperty, new Binding("IsEnableEdit"));
			CounterWords.Title = "単位をリストから選択";
			CounterWords.Effects.Add(new TextFieldBorderLessEffect());
			CounterWords.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
			// Off Android the unit picker keeps following IsEnableEdit.
			if (!IsPickerEnabledOnPlatform)
			{
				CounterWords.IsEnabled = false;
			}
			counterLayout.Children.Add(CounterWords);
			section.Add(new ViewCell { View = counterLayout });

			// Price
			var priceHeader = new StackLayout
			{
				BackgroundColor = GetResource<Color>("SecondaryBack"),
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(16, 18, 16, 6),
				Spacing = 10
			};
			priceHeader.Children.Add(new Image
			{
				Source = "ico_unit.png",
				WidthRequest = GetResource<double>("CellIconSize"),
				HeightRequest = GetResource<double>("CellIconSize")
			});
			priceHeader.Children.Add(new Label { Style = GetResource<Style>("LabelSection"), Text = "価格" });
			section.Add(new ViewCell { View = priceHeader });

			var priceLayout = new StackLayout
			{
				Padding = new Thickness(16, 10, 16, 10),
				Orientation = StackOrientation.Horizontal
			};
			var priceEntry = new Entry
			{
				Style = GetResource<Style>("InfoEntry"),
				Placeholder = "価格を入力",
				HorizontalTextAlignment = TextAlignment.End
			};
			priceEntry.SetBinding(Entry.TextProperty, new Binding("MarketValue"));
			priceEntry.Keyboard = Keyboard.Numeric;
			priceEntry.SetBinding(IsEnabledProperty, new Binding("IsEnableEdit"));
			priceEntry.Effects.Add(new TextFieldBorderLessEffect());
			priceEntry.Effects.Add(new EntryNoFullscreenEffect());
			priceLayout.Children.Add(priceEntry);
			section.Add(new ViewCell { View = priceLayout });

			// Currency
			var currencyLayout = new StackLayout
			{
				Padding = new Thickness(16, 10, 16, 10),
				Orientation = StackOrientation.Horizontal,
				Spacing = GetResource<double>("IconSpacing")
			};
			currencyLayout.SetValue(AiForms.Effects.Feedback.EffectColorProperty, GetResource<Color>("BorderColor"));
			var currencyTap = new TapGestureRecognizer();
			currencyTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("CurrencySelectCommand"));
			currencyLayout.GestureRecognizers.Add(currencyTap);
			currencyLayout.Children.Add(new Image
			{
				Source = "setting.png",
				WidthRequest = GetResource<double>("CellIconSize"),
				HeightRequest = GetResource<double>("CellIconSize")
			});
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

			// Remove and help
			var footerLayout = new StackLayout
			{
				Spacing = 0,
				Padding = new Thickness(16, 20, 16, 10)
			};
			var removeButton = new Button
			{
				Image = "ico_delete.png",
				Text = "削除",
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
				Text = "最大８品目を入力できます。"
			});
			var help = new QuestionHelp();
			help.SetBinding(QuestionHelp.HelpCommandProperty, new Binding("HelpCommand"));
			help.SetValue(QuestionHelp.FilePathProperty, "Information/index.html");
			footerLayout.Children.Add(help);
			section.Add(new ViewCell { View = footerLayout });

			settingsView.Root.Add(section);

			// Buttons
			var buttonArea = new FlexLayout
			{
				Direction = FlexDirection.Row,
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = GetResource<Color>("ButtonAreaBack"),
				AlignItems = FlexAlignItems.Center,
				JustifyContent = FlexJustify.Center
			};
			var addButton = new Button
			{
				Style = GetResource<Style>("ButtonSingle"),
				Text = "品名を追加"
			};
			addButton.SetBinding(Button.CommandProperty, new Binding("AddItemCommand"));
			addButton.Margin = new Thickness(0, 8, 15, 8);
			buttonArea.Children.Add(addButton);
			var decideButton = new Button
			{
				Style = GetResource<Style>("ButtonSingle"),
				Text = "決定"
			};
			decideButton.SetBinding(Button.CommandProperty, new Binding("DecideCommand"));
			decideButton.Margin = new Thickness(0, 8, 0, 8);
			buttonArea.Children.Add(decideButton);

			var root = new StackLayout { Spacing = 0 };
			root.Children.Add(settingsView);
			root.Children.Add(buttonArea);
			Content = root;
		}
	}
}
