/*
 * Builds in code a Japanese entry form for arrival date, flight, departure point and family
 * counts, each bound to properties of the binding context.
 */
namespace RenteVan.Mobile.Views.ja {
    using System;
    using AiForms.Effects;
    using AiForms.Renderers;
    using RenteVan.Mobile.Controls;
    using RenteVan.Mobile.Effects;
    using Xamarin.Forms;

    public partial class ImmigrationInfoPage : ContentPage {
        EGDatePicker ImmigrationDate;
        /// <summary>
        /// Each stepper ranges from 0 to 99 and also drives its row's count label.
        /// </summary>
        Stepper FellowPassengerO20;
        Stepper FellowPassenger6to19;
        Stepper FellowPassengerU6;

        public ImmigrationInfoPage() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            T Resource<T>(string key) => (T)Application.Current.Resources[key];

            ImmigrationDate = new EGDatePicker();
            FellowPassengerO20 = new Stepper();
            FellowPassenger6to19 = new Stepper();
            FellowPassengerU6 = new Stepper();

            global::Xamarin.Forms.Internals.INameScope nameScope =
                global::Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);

            void Register(string name, Element element) {
                nameScope.RegisterName(name, element);
                if (element.StyleId == null)
                    element.StyleId = name;
            }

            Register("ImmigrationDate", ImmigrationDate);
            Register("FellowPassengerO20", FellowPassengerO20);
            Register("FellowPassenger6to19", FellowPassenger6to19);
            Register("FellowPassengerU6", FellowPassengerU6);

            NavigationPage.SetBackButtonTitle(this, "");
            Title = "入国情報";

            var nextItem = new ToolbarItem { Name = "Next" };
            nextItem.SetBinding(MenuItem.TextProperty, "LabelNext");
            nextItem.SetBinding(MenuItem.CommandProperty, "NavigationCommand");
            nextItem.CommandParameter = "QuestionPage";
            ToolbarItems.Add(nextItem);

            var settingsView = new SettingsView();
            settingsView.SetValue(SettingsView.HeaderHeightProperty, 0d);
            settingsView.SetValue(TableView.RowHeightProperty, 44);
            settingsView.SetValue(TableView.HasUnevenRowsProperty, true);
            settingsView.SetValue(SettingsView.BackgroundColorProperty, Color.White);
            settingsView.SetValue(SettingsView.CellBackgroundColorProperty, Color.White);
            settingsView.SetValue(SettingsView.CellTitleColorProperty, Color.Black);

            var section = new Section();
            section.SetValue(TableSectionBase.TitleProperty, "");

            // Introduction
            var introLabel = new Label {
                Style = Resource<Style>("LabelBase"),
                Text = "各項目に入力してください。"
            };
            var introLayout = new StackLayout { Padding = new Thickness(16, 20, 16, 14) };
            introLayout.Children.Add(introLabel);
            section.Add(new ViewCell { View = introLayout });

            // Arrival date
            var dateLayout = new StackLayout {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = Resource<double>("IconSpacing")
            };
            dateLayout.SetValue(Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            var dateTap = new TapGestureRecognizer();
            dateTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowDatePickerCommand");
            dateTap.CommandParameter = ImmigrationDate;
            dateLayout.GestureRecognizers.Add(dateTap);
            dateLayout.Children.Add(new Image {
                Source = "ico_date.png",
                WidthRequest = Resource<double>("CellIconSize"),
                HeightRequest = Resource<double>("CellIconSize")
            });
            ImmigrationDate.SetValue(EGDatePicker.PlaceholderProperty, "入国日");
            ImmigrationDate.VerticalOptions = LayoutOptions.CenterAndExpand;
            ImmigrationDate.HorizontalOptions = LayoutOptions.FillAndExpand;
            ImmigrationDate.FontSize = Resource<double>("FontLarge");
            ImmigrationDate.SetBinding(DatePicker.DateProperty, "ImmigrationInfo.ImmigrationDate");
            ImmigrationDate.SetBinding(EGDatePicker.CustomMinimumDateProperty, new Binding(".", source: DateTime.Today));
            ImmigrationDate.IsEnabled = Device.RuntimePlatform == Device.iOS;
            ImmigrationDate.Effects.Add(new TextFieldBorderLessEffect());
            dateLayout.Children.Add(ImmigrationDate);
            section.Add(new ViewCell { View = dateLayout });

            // Flight or ship number
            var flightLayout = new StackLayout {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = Resource<double>("IconSpacing")
            };
            flightLayout.Children.Add(new Image {
                Source = "plane.png",
                WidthRequest = Resource<double>("CellIconSize"),
                HeightRequest = Resource<double>("CellIconSize")
            });
            var flightEntry = new Entry {
                Style = Resource<Style>("InfoEntry"),
                Placeholder = "搭乗機（船）名（入力例：ZZ1234）",
                Keyboard = Keyboard.Url
            };
            flightEntry.SetBinding(Entry.TextProperty, "FlightNo");
            flightEntry.Effects.Add(new TextFieldBorderLessEffect());
            flightEntry.Effects.Add(new EntryNoFullscreenEffect());
            flightLayout.Children.Add(flightEntry);
            section.Add(new ViewCell { View = flightLayout });

            var flightNoteLayout = new StackLayout {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = Resource<double>("IconSpacing")
            };
            flightNoteLayout.Children.Add(new BoxView {
                WidthRequest = Resource<double>("CellIconSize"),
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.Start
            });
            flightNoteLayout.Children.Add(new Label {
                Style = Resource<Style>("LabelDescription"),
                Text = "※搭乗機名は航空会社２桁便名４桁で入力。共同運航便の場合は主たる運行便名を入力。"
            });
            section.Add(new ViewCell { View = flightNoteLayout });

            // Departure point
            var departureLayout = new StackLayout {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = Resource<double>("IconSpacing")
            };
            departureLayout.SetValue(Feedback.EffectColorProperty, Resource<Color>("BorderColor"));
            var departureTap = new TapGestureRecognizer();
            departureTap.SetBinding(TapGestureRecognizer.CommandProperty, "ToSuggestionPageCommand");
            departureLayout.GestureRecognizers.Add(departureTap);
            departureLayout.Children.Add(new Image {
                Source = "place.png",
                WidthRequest = Resource<double>("CellIconSize"),
                HeightRequest = Resource<double>("CellIconSize")
            });
            var departureEntry = new Entry {
                Style = Resource<Style>("InfoEntry"),
                Placeholder = "出発地"
            };
            departureEntry.SetBinding(Entry.TextProperty, "DeparturePoint");
            departureEntry.IsEnabled = false;
            departureEntry.Effects.Add(new TextFieldBorderLessEffect());
            departureEntry.Effects.Add(new EntryNoFullscreenEffect());
            departureEntry.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
            departureLayout.Children.Add(departureEntry);
            section.Add(new ViewCell { View = departureLayout });

            var departureNoteLayout = new StackLayout {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                Spacing = Resource<double>("IconSpacing")
            };
            departureNoteLayout.Children.Add(new BoxView {
                WidthRequest = Resource<double>("CellIconSize"),
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.Start
            });
            departureNoteLayout.Children.Add(new Label {
                Style = Resource<Style>("LabelDescription"),
                Text = "※出発地の都市名を入力。"
            });
            section.Add(new ViewCell { View = departureNoteLayout });

            // Accompanying family
            var familyHeaderLayout = new StackLayout {
                BackgroundColor = Resource<Color>("SecondaryBack"),
                Padding = new Thickness(16, 18, 16, 6)
            };
            familyHeaderLayout.Children.Add(new Label {
                Style = Resource<Style>("LabelSection"),
                Text = "同伴家族"
            });
            familyHeaderLayout.Children.Add(new Label {
                FontAttributes = FontAttributes.Bold,
                Style = Resource<Style>("LabelSection"),
                Text = "※今回の入国の際に同行している家族について、本人を除く人数を入力。"
            });
            section.Add(new ViewCell { View = familyHeaderLayout });

            ViewCell CreatePassengerCell(View icon, string caption, Stepper stepper, string valuePath) {
                var grid = new Grid {
                    Padding = new Thickness(16, 10, 16, 10),
                    ColumnSpacing = 0
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(49, GridUnitType.Star) });

                var captionLayout = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0
                };
                Grid.SetColumn(captionLayout, 0);
                icon.Margin = new Thickness(0, 0, 22, 0);
                captionLayout.Children.Add(icon);
                captionLayout.Children.Add(new Label {
                    Style = Resource<Style>("LabelBase"),
                    Text = caption,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                });
                grid.Children.Add(captionLayout);

                var spacer = new ContentView();
                Grid.SetColumn(spacer, 1);
                grid.Children.Add(spacer);

                var countLayout = new StackLayout {
                    Spacing = 12,
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(countLayout, 2);
                var countLabel = new Label {
                    Style = Resource<Style>("LabelBase"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalOptions = LayoutOptions.Center
                };
                var countSpan = new Span();
                countSpan.SetBinding(Span.TextProperty, new Binding("Value", BindingMode.OneWay, source: stepper));
                var formatted = new FormattedString();
                formatted.Spans.Add(countSpan);
                formatted.Spans.Add(new Span { Text = " " });
                formatted.Spans.Add(new Span { Text = "名" });
                countLabel.FormattedText = formatted;
                countLayout.Children.Add(countLabel);

                stepper.VerticalOptions = LayoutOptions.Center;
                stepper.HorizontalOptions = LayoutOptions.End;
                stepper.Minimum = 0;
                stepper.Maximum = 99;
                stepper.SetBinding(Stepper.ValueProperty, valuePath);
                countLayout.Children.Add(stepper);
                grid.Children.Add(countLayout);

                return new ViewCell { View = grid };
            }

            section.Add(CreatePassengerCell(
                new Image {
                    Source = "family.png",
                    WidthRequest = Resource<double>("CellIconSize"),
                    HeightRequest = Resource<double>("CellIconSize")
                },
                "20歳以上",
                FellowPassengerO20,
                "ImmigrationInfo.FellowPassengerO20"));

            section.Add(CreatePassengerCell(
                new BoxView {
                    WidthRequest = Resource<double>("CellIconSize"),
                    HorizontalOptions = LayoutOptions.Start
                },
                "6歳以上20歳未満",
                FellowPassenger6to19,
                "ImmigrationInfo.FellowPassenger6to19"));

            section.Add(CreatePassengerCell(
                new BoxView {
                    WidthRequest = Resource<double>("CellIconSize"),
                    HorizontalOptions = LayoutOptions.Start
                },
                "6歳未満",
                FellowPassengerU6,
                "ImmigrationInfo.FellowPassengerU6"));

            settingsView.Root.Add(section);
            Content = settingsView;
        }
    }
}
