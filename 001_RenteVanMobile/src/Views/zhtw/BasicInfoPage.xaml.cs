/*
 * Builds a form page entirely in code with Xamarin.Forms: InitializeComponent creates and
 * registers the two pickers by name, adds a toolbar "Next" item, then fills a single SettingsView
 * section with rows whose controls bind to view-model properties through the page's
 * BindingContext. Row helpers read spacing, sizes and styles through FindResource. Picker rows
 * send taps to a bound ShowPickerCommand.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AiForms.Effects;
using AiForms.Renderers;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Effects;
using Xamarin.Forms.Internals;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicInfoPage : ContentPage
    {
        /// <summary>
        /// Created in InitializeComponent before any row layout, because CreatePickerRowLayout uses
        /// them as tap command parameters.
        /// </summary>
        private PickerEx Occupations;
        private PickerEx Prefectures;

        public BasicInfoPage()
        {
            
            InitializeComponent();
        }

		private void InitializeComponent()
		{
			Occupations = new PickerEx();
			Prefectures = new PickerEx();

			var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);
			nameScope.RegisterName("Occupations", Occupations);
			if (Occupations.StyleId == null)
			{
				Occupations.StyleId = "Occupations";
			}
			nameScope.RegisterName("Prefectures", Prefectures);
			if (Prefectures.StyleId == null)
			{
				Prefectures.StyleId = "Prefectures";
			}

			NavigationPage.SetBackButtonTitle(this, "");
			Title = "基本資料";

			var nextItem = new ToolbarItem { Name = "Next", CommandParameter = "ImmigrationInfoPage" };
			nextItem.SetBinding(MenuItem.TextProperty, new Binding("LabelNext"));
			nextItem.SetBinding(MenuItem.CommandProperty, new Binding("NavigationCommand"));
			ToolbarItems.Add(nextItem);

			var settingsView = new SettingsView
			{
				RowHeight = 44,
				HeaderHeight = 0d,
				HasUnevenRows = true,
				BackgroundColor = Color.White,
				CellBackgroundColor = Color.White,
				CellTitleColor = Color.Black,
			};
			var section = new Section { Title = "" };

			// Introduction
			var introLayout = new StackLayout
			{
				Padding = new Thickness(16, 20, 16, 14),
				BackgroundColor = Color.White,
			};
			introLayout.Children.Add(new Label
			{
				Style = FindResource<Style>("LabelBase"),
				Text = "請輸入各項目。",
			});
			section.Add(new ViewCell { View = introLayout });

			// Passport number
			var passportLayout = CreateRowLayout("IconSpacing");
			passportLayout.Children.Add(CreateIcon("ico_passport.png"));
			var passportEntry = new Entry
			{
				Style = FindResource<Style>("InfoEntry"),
				Placeholder = "護照號碼",
				Keyboard = Keyboard.Url,
			};
			passportEntry.SetBinding(Entry.TextProperty, new Binding("PassportNumber"));
			passportEntry.Effects.Add(new TextFieldBorderLessEffect());
			passportEntry.Effects.Add(new EntryNoFullscreenEffect());
			passportLayout.Children.Add(passportEntry);
			section.Add(new ViewCell { View = passportLayout });

			// Name
			var nameLayout = CreateRowLayout("IconSpacing");
			nameLayout.Children.Add(CreateIcon("ico_name.png"));
			var nameEntry = new Entry
			{
				Style = FindResource<Style>("InfoEntry"),
				Placeholder = "姓名（輸入例：Zeikan Taro）",
			};
			nameEntry.SetBinding(Entry.TextProperty, new Binding("Name"));
			nameEntry.Effects.Add(new TextFieldBorderLessEffect());
			nameEntry.Effects.Add(new EntryNoFullscreenEffect());
			nameLayout.Children.Add(nameEntry);
			section.Add(new ViewCell { View = nameLayout });

			// Occupation
			var occupationLayout = CreatePickerRowLayout(Occupations);
			occupationLayout.Children.Add(CreateIcon("ico_job.png"));
			SetUpPicker(Occupations, "Occupations", "SelectedOccupation", "從清單中選擇職業");
			occupationLayout.Children.Add(Occupations);
			section.Add(new ViewCell { View = occupationLayout });

			// Place of stay header
			var stayHeader = new ContentView
			{
				BackgroundColor = FindResource<Color>("SecondaryBack"),
				Padding = new Thickness(16, 18, 16, 6),
				Content = new Label
				{
					Style = FindResource<Style>("LabelSection"),
					Text = "現在日本住宿地點",
				},
			};
			section.Add(new ViewCell { View = stayHeader });

			// Telephone
			var telephoneLayout = CreateRowLayout("IconSpacing");
			telephoneLayout.Children.Add(CreateIcon("ico_tell.png"));
			var telephoneEntry = new Entry
			{
				Style = FindResource<Style>("InfoEntry"),
				Placeholder = "電話（輸入例：0312340000）",
				Keyboard = Keyboard.Numeric,
			};
			telephoneEntry.SetBinding(Entry.TextProperty, new Binding("Telephone"));
			telephoneEntry.Effects.Add(new TextFieldBorderLessEffect());
			telephoneEntry.Effects.Add(new EntryNoFullscreenEffect());
			telephoneLayout.Children.Add(telephoneEntry);
			section.Add(new ViewCell { View = telephoneLayout });

			// Telephone note
			var telephoneNoteLayout = CreateRowLayout("IconSpacing");
			telephoneNoteLayout.Children.Add(new ContentView { WidthRequest = FindResource<double>("CellIconSize") });
			telephoneNoteLayout.Children.Add(new Label
			{
				Style = FindResource<Style>("LabelDescription"),
				Text = "※無需輸入國際電話區號（81）及－（連字號）。",
			});
			section.Add(new ViewCell { View = telephoneNoteLayout });

			// Prefecture
			var prefectureLayout = CreatePickerRowLayout(Prefectures);
			prefectureLayout.Children.Add(CreateIcon("ico_address.png"));
			SetUpPicker(Prefectures, "Prefectures", "SelectedPref", "從清單中選擇都道府縣");
			prefectureLayout.Children.Add(Prefectures);
			section.Add(new ViewCell { View = prefectureLayout });

			// City
			var cityCell = new ViewCell { Height = 90d };
			var cityLayout = CreateRowLayout("IconSpacingCityAddress");
			cityLayout.Children.Add(CreateIconSpacer());
			cityLayout.Children.Add(CreateAddressEditor("郡、市區町村", "City"));
			cityCell.View = cityLayout;
			section.Add(cityCell);

			// Address
			var addressCell = new ViewCell { Height = 110d };
			var addressLayout = CreateRowLayout("IconSpacingCityAddress");
			addressLayout.Children.Add(CreateIconSpacer());
			addressLayout.Children.Add(CreateAddressEditor("以下的地址", "Address"));
			addressCell.View = addressLayout;
			section.Add(addressCell);

			// Address note
			var addressNoteLayout = CreateRowLayout("IconSpacing");
			addressNoteLayout.Children.Add(new ContentView { WidthRequest = FindResource<double>("CellIconSize") });
			addressNoteLayout.Children.Add(new Label
			{
				Style = FindResource<Style>("LabelDescription"),
				Text = "※如有多處住所，請輸入主要住所。住所不明者，請填寫預定住宿的飯店的名稱等。",
			});
			section.Add(new ViewCell { View = addressNoteLayout });

			settingsView.Root.Add(section);
			Content = settingsView;
		}

		private StackLayout CreateRowLayout(string spacingKey)
		{
			return new StackLayout
			{
				Padding = new Thickness(16, 10, 16, 10),
				Orientation = StackOrientation.Horizontal,
				Spacing = FindResource<double>(spacingKey),
			};
		}

		private StackLayout CreatePickerRowLayout(PickerEx picker)
		{
			var layout = CreateRowLayout("IconSpacing");
			layout.SetValue(Feedback.EffectColorProperty, FindResource<Color>("BorderColor"));
			// Passing the picker itself lets the one bound command tell which list to open.
			var tap = new TapGestureRecognizer { CommandParameter = picker };
			tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ShowPickerCommand"));
			layout.GestureRecognizers.Add(tap);
			return layout;
		}

		private void SetUpPicker(PickerEx picker, string itemsPath, string selectedPath, string title)
		{
			picker.Style = FindResource<Style>("InfoPicker");
			picker.SetBinding(Picker.ItemsSourceProperty, new Binding(itemsPath));
			// Each list item is shown by its Name property.
			picker.ItemDisplayBinding = new Binding("Name");
			picker.SetBinding(Picker.SelectedItemProperty, new Binding(selectedPath));
			picker.Title = title;
			picker.Effects.Add(new TextFieldBorderLessEffect());
			picker.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
			// Disabled only on Android, where choosing a value then relies on the row's tap
			// command.
			picker.IsEnabled = Device.RuntimePlatform != Device.Android;
		}

		private Image CreateIcon(string file)
		{
			var iconSize = FindResource<double>("CellIconSize");
			return new Image
			{
				Source = ImageSource.FromFile(file),
				WidthRequest = iconSize,
				HeightRequest = iconSize,
			};
		}

		private ContentView CreateIconSpacer()
		{
			var iconSize = FindResource<double>("CellIconSize");
			return new ContentView
			{
				WidthRequest = iconSize,
				MinimumWidthRequest = iconSize,
			};
		}

		private Editor CreateAddressEditor(string placeholder, string path)
		{
			var editor = new Editor
			{
				Style = FindResource<Style>("InfoEditor"),
				Placeholder = placeholder,
				MinimumWidthRequest = 10d,
				AutoSize = EditorAutoSizeOption.TextChanges,
			};
			editor.SetBinding(Editor.TextProperty, new Binding(path));
			editor.Effects.Add(new TextFieldBorderLessEffect());
			editor.Effects.Add(new EntryNoFullscreenEffect());
			return editor;
		}

		/// <summary>
		/// Checks the page's own resources first, then falls back to the application's. A key
		/// missing from both makes the indexer throw, and a value of another type makes the cast
		/// throw.
		/// </summary>
		private T FindResource<T>(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return (T)value;
			}
			return (T)Application.Current.Resources[key];
		}
    }
}
