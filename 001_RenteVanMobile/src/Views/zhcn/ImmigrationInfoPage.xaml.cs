/*
 * Builds a Chinese-language entry-information form entirely in code. It is a SettingsView with one
 * section of cells for entry date, flight number, departure point and three companion-count
 * steppers, each bound by path to the page's BindingContext. The toolbar Next item, the date row
 * tap and the departure row tap all invoke commands on that context. The fields are created first
 * because later rows pass or bind to them.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AiForms.Renderers;
using AiForms.Effects;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Effects;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImmigrationInfoPage : ContentPage
    {
        /// <summary>
        /// Passed as the date row's command parameter and enabled only on iOS.
        /// </summary>
        EGDatePicker ImmigrationDate;
        Stepper FellowPassengerO20;
        Stepper FellowPassenger6to19;
        Stepper FellowPassengerU6;

        public ImmigrationInfoPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The steppers must already exist here, since CreateFellowPassengerCell configures the
        /// instances held in the fields.
        /// </summary>
        private void InitializeComponent()
        {
            ImmigrationDate = new EGDatePicker();
            FellowPassengerO20 = new Stepper();
            FellowPassenger6to19 = new Stepper();
            FellowPassengerU6 = new Stepper();

            NavigationPage.SetBackButtonTitle(this, "");
            Title = "入境信息";

            var next = new ToolbarItem { Name = "Next" };
            next.SetBinding(MenuItem.TextProperty, "LabelNext");
            next.SetBinding(MenuItem.CommandProperty, "NavigationCommand");
            next.CommandParameter = "QuestionPage";
            ToolbarItems.Add(next);

            var settings = new SettingsView
            {
                HeaderHeight = 0d,
                RowHeight = 44,
                HasUnevenRows = true,
                BackgroundColor = Color.White,
                CellBackgroundColor = Color.White,
                CellTitleColor = Color.Black
            };
            var section = new Section { Title = "" };

            // Introduction
            var introLayout = new StackLayout { Padding = new Thickness(16d, 20d, 16d, 14d) };
            introLayout.Children.Add(new Label
            {
                Style = GetResource<Style>("LabelBase"),
                Text = "请输入各个项目。"
            });
            section.Add(new ViewCell { View = introLayout });

            // Entry date
            var dateLayout = new StackLayout
            {
                Padding = new Thickness(16d, 10d, 16d, 10d),
                Orientation = StackOrientation.Horizontal,
                Spacing = GetResource<double>("IconSpacing")
            };
            dateLayout.SetValue(Feedback.EffectColorProperty, GetResource<Color>("BorderColor"));
            var dateTap = new TapGestureRecognizer();
            dateTap.SetBinding(TapGestureRecognizer.CommandProperty, "ShowDatePickerCommand");
            dateTap.CommandParameter = ImmigrationDate;
            dateLayout.GestureRecognizers.Add(dateTap);
            dateLayout.Children.Add(new Image
            {
                Source = "ico_date.png",
                WidthRequest = GetResource<double>("CellIconSize"),
                HeightRequest = GetResource<double>("CellIconSize")
            });
            ImmigrationDate.SetValue(EGDatePicker.PlaceholderProperty, "入境日期");
            ImmigrationDate.VerticalOptions = LayoutOptions.CenterAndExpand;
            ImmigrationDate.HorizontalOptions = LayoutOptions.FillAndExpand;
            ImmigrationDate.FontSize = GetResource<double>("FontLarge");
            ImmigrationDate.SetBinding(DatePicker.DateProperty, "ImmigrationInfo.ImmigrationDate");
            ImmigrationDate.SetBinding(EGDatePicker.CustomMinimumDateProperty, new Binding(".", source: DateTime.Today));
            ImmigrationDate.IsEnabled = Device.RuntimePlatform == Device.iOS;
            ImmigrationDate.Effects.Add(new TextFieldBorderLessEffect());
            dateLayout.Children.Add(ImmigrationDate);
            section.Add(new ViewCell { View = dateLayout });

            // Flight number
            var flightLayout = new StackLayout
            {
                Padding = new Thickness(16d, 10d, 16d, 10d),
                Orientation = StackOrientation.Horizontal,
                Spacing = GetResource<double>("IconSpacing")
            };
            flightLayout.Children.Add(new Image
            {
                Source = "plane.png",
                WidthRequest = GetResource<double>("CellIconSize"),
                HeightRequest = GetResource<double>("CellIconSize")
            });
            var flightEntry = new Entry
            {
                Style = GetResource<Style>("InfoEntry"),
                Placeholder = "所乘航班（船）名称（输入示例：ZZ1234）"
            };
            flightEntry.SetBinding(Entry.TextProperty, "FlightNo");
            flightEntry.Keyboard = Keyboard.Url;
            flightEntry.Effects.Add(new TextFieldBorderLessEffect());
            flightEntry.Effects.Add(new EntryNoFullscreenEffect());
            flightLayout.Children.Add(flightEntry);
            section.Add(new ViewCell { View = flightLayout });

            // Flight number note
            var flightNoteLayout = new StackLayout
            {
                Padding = new Thickness(16d, 10d, 16d, 10d),
                Orientation = StackOrientation.Horizontal,
                Spacing = GetResource<double>("IconSpacing")
            };
            flightNoteLayout.Children.Add(new BoxView
            {
                WidthRequest = GetResource<double>("CellIconSize"),
                HeightRequest = 1d,
                HorizontalOptions = LayoutOptions.Start
            });
            flightNoteLayout.Children.Add(new Label
            {
                Style = GetResource<Style>("LabelDescription"),
                Text = "※请以2位的航空公司代码及4位的航班号输入所乘航班。如果是联合航班，请输入主要航班的航班名称。"
            });
            section.Add(new ViewCell { View = flightNoteLayout });

            // Departure point
            var departureLayout = new StackLayout
            {
                Padding = new Thickness(16d, 10d, 16d, 10d),
                Orientation = StackOrientation.Horizontal,
                Spacing = GetResource<double>("IconSpacing")
            };
            departureLayout.SetValue(Feedback.EffectColorProperty, GetResource<Color>("BorderColor"));
            var departureTap = new TapGestureRecognizer();
            departureTap.SetBinding(TapGestureRecognizer.CommandProperty, "ToSuggestionPageCommand");
            departureLayout.GestureRecognizers.Add(departureTap);
            departureLayout.Children.Add(new Image
            {
                Source = "place.png",
                WidthRequest = GetResource<double>("CellIconSize"),
                HeightRequest = GetResource<double>("CellIconSize")
            });
            var departureEntry = new Entry
            {
                Style = GetResource<Style>("InfoEntry"),
                Placeholder = "出发地"
            };
            departureEntry.SetBinding(Entry.TextProperty, "DeparturePoint");
            departureEntry.IsEnabled = false;
            departureEntry.Effects.Add(new TextFieldBorderLessEffect());
            departureEntry.Effects.Add(new EntryNoFullscreenEffect());
            departureEntry.Effects.Add(new EntryStyleEffect { TextColor = Color.Black });
            departureLayout.Children.Add(departureEntry);
            section.Add(new ViewCell { View = departureLayout });

            // Departure point note
            var departureNoteLayout = new StackLayout
            {
                Padding = new Thickness(16d, 10d, 16d, 10d),
                Orientation = StackOrientation.Horizontal,
                Spacing = GetResource<double>("IconSpacing")
            };
            departureNoteLayout.Children.Add(new BoxView
            {
                WidthRequest = GetResource<double>("CellIconSize"),
                HeightRequest = 1d,
                HorizontalOptions = LayoutOptions.Start
            });
            departureNoteLayout.Children.Add(new Label
            {
                Style = GetResource<Style>("LabelDescription"),
                Text = "※输入出发地的城市名。"
            });
            section.Add(new ViewCell { View = departureNoteLayout });

            // Accompanying family header
            var familyHeaderLayout = new StackLayout
            {
                BackgroundColor = GetResource<Color>("SecondaryBack"),
                Padding = new Thickness(16d, 18d, 16d, 6d)
            };
            familyHeaderLayout.Children.Add(new Label
            {
                Style = GetResource<Style>("LabelSection"),
                Text = "同行家属"
            });
            familyHeaderLayout.Children.Add(new Label
            {
                FontAttributes = FontAttributes.Bold,
                Style = GetResource<Style>("LabelSection"),
                Text = "※关于本次入境时随行家属，请输入除本人之外的人数。"
            });
            section.Add(new ViewCell { View = familyHeaderLayout });

            // Accompanying family counts
            var familyIcon = new Image
            {
                Source = "family.png",
                WidthRequest = GetResource<double>("CellIconSize"),
                HeightRequest = GetResource<double>("CellIconSize")
            };
            section.Add(CreateFellowPassengerCell(familyIcon, "满20周岁", FellowPassengerO20, "ImmigrationInfo.FellowPassengerO20"));

            var icon6to19 = new BoxView
            {
                WidthRequest = GetResource<double>("CellIconSize"),
                HorizontalOptions = LayoutOptions.Start
            };
            section.Add(CreateFellowPassengerCell(icon6to19, "满6周岁至未满20周岁", FellowPassenger6to19, "ImmigrationInfo.FellowPassenger6to19"));

            var iconU6 = new BoxView
            {
                WidthRequest = GetResource<double>("CellIconSize"),
                HorizontalOptions = LayoutOptions.Start
            };
            section.Add(CreateFellowPassengerCell(iconU6, "未满6周岁", FellowPassengerU6, "ImmigrationInfo.FellowPassengerU6"));

            settings.Root.Add(section);
            Content = settings;
        }

        /// <summary>
        /// Lays out a 47:4:49 star grid with the caption in column 0, an empty spacer in column 1,
        /// and the count label plus stepper in column 2.
        /// </summary>
        private ViewCell CreateFellowPassengerCell(View icon, string caption, Stepper stepper, string valuePath)
        {
            var grid = new Grid
            {
                Padding = new Thickness(16d, 10d, 16d, 10d),
                ColumnSpacing = 0d
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(47, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(49, GridUnitType.Star) });

            var captionLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d
            };
            Grid.SetColumn(captionLayout, 0);
            // The layout's Spacing is 0, so this margin alone separates icon from caption. The
            // blank BoxView icons keep the lower rows aligned with the first.
            icon.Margin = new Thickness(0d, 0d, 22d, 0d);
            captionLayout.Children.Add(icon);
            captionLayout.Children.Add(new Label
            {
                Style = GetResource<Style>("LabelBase"),
                Text = caption,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            });
            grid.Children.Add(captionLayout);

            var spacer = new ContentView();
            Grid.SetColumn(spacer, 1);
            grid.Children.Add(spacer);

            var countLayout = new StackLayout
            {
                Spacing = 12d,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(countLayout, 2);

            var countSpan = new Span();
            // Reads the stepper's own Value one-way, so a value of 3 shows as "3 个人".
            countSpan.SetBinding(Span.TextProperty, new Binding("Value", BindingMode.OneWay, source: stepper));
            var countText = new FormattedString();
            countText.Spans.Add(countSpan);
            countText.Spans.Add(new Span { Text = " " });
            countText.Spans.Add(new Span { Text = "个人" });
            countLayout.Children.Add(new Label
            {
                Style = GetResource<Style>("LabelBase"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.Center,
                FormattedText = countText
            });

            stepper.VerticalOptions = LayoutOptions.Center;
            stepper.HorizontalOptions = LayoutOptions.End;
            // The range 0–99 is set before binding, so the stepper coerces any bound value into
            // it.
            stepper.Minimum = 0d;
            stepper.Maximum = 99d;
            stepper.SetBinding(Stepper.ValueProperty, valuePath);
            countLayout.Children.Add(stepper);
            grid.Children.Add(countLayout);

            return new ViewCell { View = grid };
        }

        /// <summary>
        /// Looks in page resources first, then in application resources; a wrong type fails on the
        /// cast.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            return (T)Application.Current.Resources[key];
        }
    }
}
