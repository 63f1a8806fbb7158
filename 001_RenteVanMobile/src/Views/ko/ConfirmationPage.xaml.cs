/*
 * Builds, in code, the row layout for the page's other-article list. It runs after the XAML
 * components are loaded. The constructor gives the list a DataTemplate whose factory is
 * LoadDataTemplate. Each time the list asks for a cell, the factory builds a fresh ViewCell: a
 * heading with the item number, the item name, and three icon rows for count, price and currency
 * unit, with hairline separators between them. Every text binding resolves against the list item
 * set as the cell's BindingContext. Styles, colours, icon sizes and column widths come from
 * dynamic resource keys.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        public ConfirmationPage()
        {
            InitializeComponent();
            // OtherArticleList exists only once InitializeComponent has loaded the XAML, so the
            // template must be set after that call. The factory delegate runs once per cell, so no
            // view is shared between rows.
            OtherArticleList.ItemTemplate = new DataTemplate(new OtherArticleRowTemplate().LoadDataTemplate);
        }

        private sealed partial class OtherArticleRowTemplate
        {
            /// <summary>
            /// Returns object so it can serve as the Func&lt;object&gt; that DataTemplate takes. It
            /// builds a new view tree on every call.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var rootLayout = new StackLayout
                {
                    Spacing = 0.0,
                    Padding = new Thickness(16.0, 20.0, 16.0, 0.0)
                };

                var itemLabel = CreateLabel();
                // The spans join into a single line of text. For an item whose No is 3, the label
                // reads "기타품명(No.3)".
                var formattedString = new FormattedString();
                formattedString.Spans.Add(new Span { Text = "기타품명" });
                formattedString.Spans.Add(new Span { Text = "(No." });
                var numberSpan = new Span();
                // Only this span is bound, so a change to No replaces just the number while the
                // fixed text around it stays.
                numberSpan.SetBinding(Span.TextProperty, "No");
                formattedString.Spans.Add(numberSpan);
                formattedString.Spans.Add(new Span { Text = ")" });
                itemLabel.FormattedText = formattedString;

                var itemLayout = new StackLayout
                {
                    Spacing = 0.0,
                    Padding = new Thickness(0.0, 10.0, 0.0, 10.0)
                };
                itemLayout.Children.Add(itemLabel);
                rootLayout.Children.Add(itemLayout);
                rootLayout.Children.Add(CreateLine());

                var nameLabel = CreateLabel();
                // The name sits in its own padded block, the same way the heading does, so both
                // have the same vertical spacing.
                nameLabel.SetBinding(Label.TextProperty, "Name");
                var nameLayout = new StackLayout
                {
                    Spacing = 0.0,
                    Padding = new Thickness(0.0, 10.0, 0.0, 10.0)
                };
                nameLayout.Children.Add(nameLabel);
                rootLayout.Children.Add(nameLayout);
                rootLayout.Children.Add(CreateLine());

                var countIcon = new Controls.ImageEx { Source = "number.png" };
                // The count and price icons are forced to black. The unit icon below is a plain
                // Image and keeps its own colours.
                countIcon.SetValue(Controls.ImageEx.TintColorProperty, Color.Black);
                rootLayout.Children.Add(CreateRow("D1ColumnDefinitions", countIcon, "수량", "Count"));
                rootLayout.Children.Add(CreateLine());

                var priceIcon = new Controls.ImageEx { Source = "ico_unit.png" };
                priceIcon.SetValue(Controls.ImageEx.TintColorProperty, Color.Black);
                rootLayout.Children.Add(CreateRow("D1ColumnDefinitions", priceIcon, "가격", "Price"));
                rootLayout.Children.Add(CreateLine());

                var unitIcon = new Image { Source = "setting.png" };
                // The unit row uses the D2 column definitions, while the count and price rows use
                // D1, so its column widths can differ.
                rootLayout.Children.Add(CreateRow("D2ColumnDefinitions", unitIcon, "단위", "CurrencyUnit"));
                rootLayout.Children.Add(CreateLine());

                // The whole stack becomes the cell's content, so rows vary in height with their
                // text.
                return new ViewCell { View = rootLayout };

                Label CreateLabel()
                {
                    var label = new Label();
                    // Because this is a dynamic resource, the label takes on the "LabelBase" style
                    // and follows it if the resource is replaced.
                    label.SetDynamicResource(VisualElement.StyleProperty, "LabelBase");
                    return label;
                }

                BoxView CreateLine()
                {
                    // A 0.5-unit-high BoxView draws the hairline separator. Its colour follows the
                    // "BorderColor" resource.
                    var line = new BoxView { HeightRequest = 0.5 };
                    line.SetDynamicResource(BoxView.ColorProperty, "BorderColor");
                    return line;
                }

                // Lays out three columns: the icon and title in column 0, an empty spacer in
                // column 1, and the right-aligned bound value in column 2. The column widths come
                // from the resource named by columnDefinitionsKey.
                Grid CreateRow(string columnDefinitionsKey, Image icon, string title, string valuePath)
                {
                    var grid = new Grid
                    {
                        Padding = new Thickness(0.0, 10.0, 0.0, 10.0),
                        ColumnSpacing = 0.0
                    };
                    grid.SetDynamicResource(Grid.ColumnDefinitionsProperty, columnDefinitionsKey);

                    var titleLayout = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 0.0
                    };
                    Grid.SetColumn(titleLayout, 0);

                    // Width and height share one "CellIconSize" resource, which keeps each icon
                    // square.
                    icon.SetDynamicResource(VisualElement.WidthRequestProperty, "CellIconSize");
                    icon.SetDynamicResource(VisualElement.HeightRequestProperty, "CellIconSize");
                    icon.Margin = new Thickness(0.0, 0.0, 22.0, 0.0);
                    titleLayout.Children.Add(icon);

                    var titleLabel = CreateLabel();
                    titleLabel.Text = title;
                    titleLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
                    titleLabel.VerticalOptions = LayoutOptions.Center;
                    titleLayout.Children.Add(titleLabel);
                    grid.Children.Add(titleLayout);

                    // This empty view holds column 1, so the title and value are kept apart by
                    // whatever width that column has.
                    var spacer = new ContentView();
                    Grid.SetColumn(spacer, 1);
                    grid.Children.Add(spacer);

                    var valueLayout = new StackLayout
                    {
                        Spacing = 0.0,
                        Orientation = StackOrientation.Horizontal
                    };
                    Grid.SetColumn(valueLayout, 2);

                    var valueLabel = CreateLabel();
                    valueLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
                    valueLabel.VerticalOptions = LayoutOptions.Center;
                    // End alignment, together with FillAndExpand, pushes the value text to the
                    // right edge of column 2.
                    valueLabel.HorizontalTextAlignment = TextAlignment.End;
                    valueLabel.SetBinding(Label.TextProperty, valuePath);
                    valueLayout.Children.Add(valueLabel);
                    grid.Children.Add(valueLayout);

                    return grid;
                }
            }
        }
    }
}
