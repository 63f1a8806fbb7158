namespace RenteVan.Mobile.Views.zhtw
{
    using AiForms.Renderers;
    using RenteVan.Mobile.Controls;
    using RenteVan.Mobile.Extensions;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        /// <summary>
        /// Layout comes from the XAML markup, compiled at build time by the XamlCompilation
        /// attribute.
        /// </summary>
        public ConfirmationPage()
        {
            // Must run first; named elements from the markup are null until it returns.
            InitializeComponent();
            OtherArticleList.ItemTemplate = new DataTemplate(LoadItemCell);
        }

        /// <summary>
        /// Each call builds a new, separate view tree for one cell.
        /// </summary>
        private ViewCell LoadItemCell()
        {
            var root = new StackLayout
            {
                Spacing = 0d,
                Padding = new Thickness(16d, 20d, 16d, 0d)
            };

            var titleLayout = new StackLayout
            {
                Spacing = 0d,
                Padding = new Thickness(0d, 10d, 0d, 10d)
            };
            var title = new Label { Style = (Style)FindStaticResource("LabelBase") };
            var formatted = new FormattedString();
            // The spans must stay in this order so the bound number sits between "(No." and ")".
            formatted.Spans.Add(new Span { Text = "其他物品名" });
            formatted.Spans.Add(new Span { Text = "(No." });
            var numberSpan = new Span();
            // Bindings resolve against the cell's BindingContext, so each item needs No, Name,
            // Count, Price and CurrencyUnit properties.
            numberSpan.SetBinding(Span.TextProperty, new Binding("No"));
            formatted.Spans.Add(numberSpan);
            formatted.Spans.Add(new Span { Text = ")" });
            title.FormattedText = formatted;
            titleLayout.Children.Add(title);
            root.Children.Add(titleLayout);
            root.Children.Add(CreateSeparator());

            var nameLayout = new StackLayout
            {
                Spacing = 0d,
                Padding = new Thickness(0d, 10d, 0d, 10d)
            };
            var name = new Label { Style = (Style)FindStaticResource("LabelBase") };
            name.SetBinding(Label.TextProperty, new Binding("Name"));
            nameLayout.Children.Add(name);
            root.Children.Add(nameLayout);
            root.Children.Add(CreateSeparator());

            var countIcon = new ImageEx { TintColor = Color.Black, Source = "number.png" };
            root.Children.Add(CreateDetailRow("D1ColumnDefinitions", countIcon, "數量", "Count"));
            root.Children.Add(CreateSeparator());

            var priceIcon = new ImageEx { TintColor = Color.Black, Source = "ico_unit.png" };
            root.Children.Add(CreateDetailRow("D1ColumnDefinitions", priceIcon, "價格", "Price"));
            root.Children.Add(CreateSeparator());

            var unitIcon = new Image { Source = "setting.png" };
            // This icon is a plain Image, so it gets no black tint, and this row uses the second
            // column layout.
            root.Children.Add(CreateDetailRow("D2ColumnDefinitions", unitIcon, "單位", "CurrencyUnit"));
            root.Children.Add(CreateSeparator());

            return new ViewCell { View = root };
        }

        /// <summary>
        /// The icon gets its size and margin set and is added to this row, so each call needs its
        /// own fresh icon instance. The resource named by columnDefinitionsKey must define at least
        /// three columns, because the caption, spacer and value go in columns 0, 1 and 2.
        /// </summary>
        private Grid CreateDetailRow(string columnDefinitionsKey, Image icon, string caption, string valuePath)
        {
            var grid = new Grid
            {
                Padding = new Thickness(0d, 10d, 0d, 10d),
                ColumnDefinitions = (ColumnDefinitionCollection)FindStaticResource(columnDefinitionsKey),
                ColumnSpacing = 0d
            };

            var captionLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0d
            };
            Grid.SetColumn(captionLayout, 0);
            icon.WidthRequest = (double)FindStaticResource("CellIconSize");
            icon.HeightRequest = (double)FindStaticResource("CellIconSize");
            icon.Margin = new Thickness(0d, 0d, 22d, 0d);
            captionLayout.Children.Add(icon);
            var captionLabel = new Label
            {
                Style = (Style)FindStaticResource("LabelBase"),
                Text = caption,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            captionLayout.Children.Add(captionLabel);
            grid.Children.Add(captionLayout);

            var spacer = new ContentView();
            Grid.SetColumn(spacer, 1);
            grid.Children.Add(spacer);

            var valueLayout = new StackLayout
            {
                Spacing = 0d,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(valueLayout, 2);
            var valueLabel = new Label
            {
                Style = (Style)FindStaticResource("LabelBase"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End
            };
            valueLabel.SetBinding(Label.TextProperty, new Binding(valuePath));
            valueLayout.Children.Add(valueLabel);
            grid.Children.Add(valueLayout);

            return grid;
        }

        private BoxView CreateSeparator()
        {
            // Its height of 0.5 draws a hairline between rows, and the stack's zero spacing adds
            // no gap around it.
            return new BoxView
            {
                Color = (Color)FindStaticResource("BorderColor"),
                HeightRequest = 0.5
            };
        }

        /// <summary>
        /// Looks in the page's own resources first, then the application's. A key found in neither
        /// makes the application indexer throw, so every key used here must exist in one of them.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
