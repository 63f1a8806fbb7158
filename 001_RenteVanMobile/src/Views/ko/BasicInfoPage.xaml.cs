/*
 * Builds a Korean basic-info form in code, binding passport, name, occupation, phone and address
 * fields to the binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AiForms.Renderers;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Effects;
using Xamarin.Forms.Internals;

namespace RenteVan.Mobile.Views.ko
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BasicInfoPage : ContentPage
	{
		private PickerEx Occupations;
		private PickerEx Prefectures;

		public BasicInfoPage ()
		{
			InitializeComponent ();
		}

        /// <summary>
        /// Pickers are disabled on Android, where tapping their row passes the picker to the bound
        /// ShowPickerCommand.
        /// </summary>
        private void InitializeComponent() {
            var resources = Application.Current.Resources;
            var pickerEnabled = Device.RuntimePlatform != Device.Android;

            NavigationPage.SetBackButtonTitle(this, "");
            Title = "기본 정보";

            var nextItem = new ToolbarItem {
                Name = "Next",
                CommandParameter = "ImmigrationInfoPage"
            };
            nextItem.SetBinding(MenuItem.TextProperty, "LabelNext");
            nextItem.SetBinding(MenuItem.CommandProperty, "NavigationCommand");
            ToolbarItems.Add(nextItem);

            var section = new Section { Title = "" };

            section.Add(new ViewCell {
                View = new StackLayout {
                    Padding = new Thickness(16, 20, 16, 14),
                    BackgroundColor = Color.White,
                    Children = {
                        new Label {
                            Style = (Style)resources["LabelBase"],
                            Text = "각 항목에 입력하세요."
                        }
                    }
                }
            });

            var passportEntry = new Entry {
                Style = (Style)resources["InfoEntry"],
                Placeholder = "여권번호",
                Keyboard = Keyboard.Url,
                Effects = {
                    new TextFieldBorderLessEffect(),
                    new EntryNoFullscreenEffect()
                }
            };
            passportEntry.SetBinding(Entry.TextProperty, "PassportNumber");
            section.Add(new ViewCell {
                View = new StackLayout {
                    Padding = new Thickness(16, 10, 16, 10),
                    Orientation = StackOrientation.Horizontal,
                    Spacing = (double)resources["IconSpacing"],
                    Children = {
                        new Image {
                            Source = ImageSource.FromFile("ico_passport.png"),
                            WidthRequest = (double)resources["CellIconSize"],
                            HeightRequest = (double)resources["CellIconSize"]
                        },
                        passportEntry
                    }
                }
            });

            var nameEntry = new Entry {
                Style = (Style)resources["InfoEntry"],
                Placeholder = "성명(입력 예: Zeikan Taro)",
                Effects = {
                    new TextFieldBorderLessEffect(),
                    new EntryNoFullscreenEffect()
                }
            };
            nameEntry.SetBinding(Entry.TextProperty, "Name");
            section.Add(new ViewCell {
                View = new StackLayout {
                    Padding = new Thickness(16, 10, 16, 10),
                    Orientation = StackOrientation.Horizontal,
                    Spacing = (double)resources["IconSpacing"],
                    Children = {
                        new Image {
                            Source = ImageSource.FromFile("ico_name.png"),
                            WidthRequest = (double)resources["CellIconSize"],
                            HeightRequest = (double)resources["CellIconSize"]
                        },
                        nameEntry
                    }
                }
            });

            var occupationPicker = new PickerEx {
                Style = (Style)resources["InfoPicker"],
                ItemDisplayBinding = new Binding("Name"),
                Title = "직업을 리스트에서 선택",
                Effects = {
                    new TextFieldBorderLessEffect(),
                    new EntryStyleEffect { TextColor = Color.Black }
                },
                IsEnabled = pickerEnabled
            };
            occupationPicker.SetBinding(Picker.ItemsSourceProperty, "Occupations");
            occupationPicker.SetBinding(Picker.SelectedItemProperty, "SelectedOccupation");
            var occupationRow = new StackLayout {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = (double)resources["IconSpacing"],
                Children = {
                    new Image {
                        Source = ImageSource.FromFile("ico_job.png"),
                        WidthRequest = (double)resources["CellIconSize"],
                        HeightRequest = (double)resources["CellIconSize"]
                    },
                    occupationPicker
                }
            };
            occupationRow.SetValue(AiForms.Effects.Feedback.EffectColorProperty, (Color)resources["BorderColor"]);
            var occupationTap = new TapGestureRecognizer { CommandParameter = occupationPicker };
            occupationTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowPickerCommand");
            occupationRow.GestureRecognizers.Add(occupationTap);
            section.Add(new ViewCell { View = occupationRow });

            section.Add(new ViewCell {
                View = new ContentView {
                    BackgroundColor = (Color)resources["SecondaryBack"],
                    Padding = new Thickness(16, 18, 16, 6),
                    Content = new Label {
                        Style = (Style)resources["LabelSection"],
                        Text = "현주소（일본국내 체류지）"
                    }
                }
            });

            var telephoneEntry = new Entry {
                Style = (Style)resources["InfoEntry"],
                Placeholder = "전화번호(입력 예: 0312340000)",
                Keyboard = Keyboard.Numeric,
                Effects = {
                    new TextFieldBorderLessEffect(),
                    new EntryNoFullscreenEffect()
                }
            };
            telephoneEntry.SetBinding(Entry.TextProperty, "Telephone");
            section.Add(new ViewCell {
                View = new StackLayout {
                    Padding = new Thickness(16, 10, 16, 10),
                    Orientation = StackOrientation.Horizontal,
                    Spacing = (double)resources["IconSpacing"],
                    Children = {
                        new Image {
                            Source = ImageSource.FromFile("ico_tell.png"),
                            WidthRequest = (double)resources["CellIconSize"],
                            HeightRequest = (double)resources["CellIconSize"]
                        },
                        telephoneEntry
                    }
                }
            });

            section.Add(new ViewCell {
                View = new StackLayout {
                    Padding = new Thickness(16, 10, 16, 10),
                    Orientation = StackOrientation.Horizontal,
                    Spacing = (double)resources["IconSpacing"],
                    Children = {
                        new ContentView { WidthRequest = (double)resources["CellIconSize"] },
                        new Label {
                            Style = (Style)resources["LabelDescription"],
                            Text = "※국가번호 （81）와 －（하이픈）은 입력하지 않아도 됨"
                        }
                    }
                }
            });

            var prefecturePicker = new PickerEx {
                Style = (Style)resources["InfoPicker"],
                ItemDisplayBinding = new Binding("Name"),
                Title = "도도부현을 선택 리스트에서 선택",
                Effects = {
                    new TextFieldBorderLessEffect(),
                    new EntryStyleEffect { TextColor = Color.Black }
                },
                IsEnabled = pickerEnabled
            };
            prefecturePicker.SetBinding(Picker.ItemsSourceProperty, "Prefectures");
            prefecturePicker.SetBinding(Picker.SelectedItemProperty, "SelectedPref");
            var prefectureRow = new StackLayout {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = (double)resources["IconSpacing"],
                Children = {
                    new Image {
                        Source = ImageSource.FromFile("ico_address.png"),
                        WidthRequest = (double)resources["CellIconSize"],
                        HeightRequest = (double)resources["CellIconSize"]
                    },
                    prefecturePicker
                }
            };
            prefectureRow.SetValue(AiForms.Effects.Feedback.EffectColorProperty, (Color)resources["BorderColor"]);
            var prefectureTap = new TapGestureRecognizer { CommandParameter = prefecturePicker };
            prefectureTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowPickerCommand");
            prefectureRow.GestureRecognizers.Add(prefectureTap);
            section.Add(new ViewCell { View = prefectureRow });

            var cityEditor = new Editor {
                Style = (Style)resources["InfoEditor"],
                Placeholder = "군・시구정촌",
                MinimumWidthRequest = 10,
                AutoSize = EditorAutoSizeOption.TextChanges,
                Effects = {
                    new TextFieldBorderLessEffect(),
                    new EntryNoFullscreenEffect()
                }
            };
            cityEditor.SetBinding(Editor.TextProperty, "City");
            section.Add(new ViewCell {
                Height = 90,
                View = new StackLayout {
                    Padding = new Thickness(16, 10, 16, 10),
                    Orientation = StackOrientation.Horizontal,
                    Spacing = (double)resources["IconSpacingCityAddress"],
                    Children = {
                        new ContentView {
                            WidthRequest = (double)resources["CellIconSize"],
                            MinimumWidthRequest = (double)resources["CellIconSize"]
                        },
                        cityEditor
                    }
                }
            });

            var addressEditor = new Editor {
                Style = (Style)resources["InfoEditor"],
                Placeholder = "이후의 주소",
                MinimumWidthRequest = 10,
                AutoSize = EditorAutoSizeOption.TextChanges,
                Effects = {
                    new TextFieldBorderLessEffect(),
                    new EntryNoFullscreenEffect()
                }
            };
            addressEditor.SetBinding(Editor.TextProperty, "Address");
            section.Add(new ViewCell {
                Height = 110,
                View = new StackLayout {
                    Padding = new Thickness(16, 10, 16, 10),
                    Orientation = StackOrientation.Horizontal,
                    Spacing = (double)resources["IconSpacingCityAddress"],
                    Children = {
                        new ContentView {
                            WidthRequest = (double)resources["CellIconSize"],
                            MinimumWidthRequest = (double)resources["CellIconSize"]
                        },
                        addressEditor
                    }
                }
            });

            section.Add(new ViewCell {
                View = new StackLayout {
                    Padding = new Thickness(16, 10, 16, 10),
                    Orientation = StackOrientation.Horizontal,
                    Spacing = (double)resources["IconSpacing"],
                    Children = {
                        new ContentView { WidthRequest = (double)resources["CellIconSize"] },
                        new Label {
                            Style = (Style)resources["LabelDescription"],
                            Text = "※여러개 있는 경우에는 주된 주소를 입력해 주십시오. 주소를 모를 경우에는 숙박하실 호텔명 등을 기재해 주십시오."
                        }
                    }
                }
            });

            var settingsView = new SettingsView();
            settingsView.SetValue(TableView.RowHeightProperty, 44);
            settingsView.SetValue(SettingsView.HeaderHeightProperty, 0d);
            settingsView.SetValue(TableView.HasUnevenRowsProperty, true);
            settingsView.SetValue(SettingsView.BackgroundColorProperty, Color.White);
            settingsView.SetValue(SettingsView.CellBackgroundColorProperty, Color.White);
            settingsView.SetValue(SettingsView.CellTitleColorProperty, Color.Black);
            settingsView.Root.Add(section);

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("Occupations", occupationPicker);
            if (occupationPicker.StyleId == null) occupationPicker.StyleId = "Occupations";
            nameScope.RegisterName("Prefectures", prefecturePicker);
            if (prefecturePicker.StyleId == null) prefecturePicker.StyleId = "Prefectures";
            Occupations = occupationPicker;
            Prefectures = prefecturePicker;

            Content = settingsView;
        }
	}
}
