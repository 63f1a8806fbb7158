/*
 * Builds the rows of the confirmation page's OtherArticleList in code rather than in XAML. The
 * page constructor installs a DataTemplate whose factory is the nested row class, and it passes
 * the page in so that style, colour and size lookups search the page's resources before the
 * application's. Each row is a ViewCell that stacks the following sections, each followed by a
 * hairline separator: a numbered title, the item name, and three caption/value rows for quantity,
 * market value and unit. The bindings carry no source, so they read No, Name, Count, Price and
 * CurrencyUnit from whatever list item the cell is bound to.
 */
using System.Collections.Generic;
using RenteVan.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        public ConfirmationPage()
        {
            // InitializeComponent must run first, because it loads the XAML and assigns
            // OtherArticleList; setting the template before it would dereference a null field.
            InitializeComponent();
            // DataTemplate calls LoadDataTemplate each time the list needs a new cell, so every
            // row gets its own view tree. The page is stored in parentValues so that resources
            // defined on the page are found first.
            OtherArticleList.ItemTemplate = new DataTemplate(new OtherArticleRowTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
        }

        private sealed partial class OtherArticleRowTemplate
        {
            /// <summary>
            /// Ordered elements whose Resources are searched by FindResource before the application
            /// dictionary; the first element holding the key wins.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Each resource lookup throws KeyNotFoundException when the key is missing and an
            /// invalid cast when the value has the wrong type, so one bad key stops the whole cell
            /// from being built.
            /// </summary>
            internal object LoadDataTemplate() {
                var descriptionSpan = new Span() {
                    Text = "Description of other goods"
                };

                var numberPrefixSpan = new Span() {
                    Text = "(No."
                };

                var numberSpan = new Span();
                // With No = 3 the spans below join into "Description of other goods(No.3)",
                // because the spans are concatenated exactly as written with no separator between
                // them.
                numberSpan.SetBinding(Span.TextProperty, new Binding(path: "No"));

                var numberSuffixSpan = new Span() {
                    Text = ")"
                };

                var titleText = new FormattedString() {
                    Spans = {
                        descriptionSpan,
                        numberPrefixSpan,
                        numberSpan,
                        numberSuffixSpan
                    }
                };

                // A FormattedText label renders its spans inline in one text run, so the fixed
                // text and the bound number share the LabelBase style.
                var titleLabel = new Label() {
                    Style = (Style)FindResource("LabelBase"),
                    FormattedText = titleText
                };

                var titleLayout = new StackLayout() {
                    Spacing = 0,
                    Padding = new Thickness(left: 0d, top: 10d, right: 0d, bottom: 10d)
                };
                titleLayout.Children.Add(titleLabel);

                // Root padding gives 16 on both sides and 20 above the row; each inner section
                // adds its own 10 above and below, so the gap between two rows is only the inner
                // padding.
                var rootLayout = new StackLayout() {
                    Spacing = 0,
                    Padding = new Thickness(left: 16d, top: 20d, right: 16d, bottom: 0d)
                };
                rootLayout.Children.Add(titleLayout);

                // A 0.5-high BoxView coloured with BorderColor draws the hairline between
                // sections; the same pattern repeats after every section, including the last.
                var titleSeparator = new BoxView() {
                    Color = (Color)FindResource("BorderColor"),
                    HeightRequest = 0.5
                };
                rootLayout.Children.Add(titleSeparator);

                var nameLayout = new StackLayout() {
                    Spacing = 0,
                    Padding = new Thickness(left: 0d, top: 10d, right: 0d, bottom: 10d)
                };

                var nameLabel = new Label() {
                    Style = (Style)FindResource("LabelBase")
                };
                // Name resolves against the list item that is the cell's BindingContext; if the
                // item has no such property, the label stays empty instead of throwing.
                nameLabel.SetBinding(Label.TextProperty, new Binding(path: "Name"));
                nameLayout.Children.Add(nameLabel);
                rootLayout.Children.Add(nameLayout);

                var nameSeparator = new BoxView() {
                    Color = (Color)FindResource("BorderColor"),
                    HeightRequest = 0.5
                };
                rootLayout.Children.Add(nameSeparator);

                // Caption goes in column 0, an empty spacer in column 1 and the value in column 2.
                // The widths come from the D1ColumnDefinitions resource, so changing that resource
                // changes both the quantity and price rows.
                var quantityGrid = new Grid() {
                    Padding = new Thickness(left: 0d, top: 10d, right: 0d, bottom: 10d),
                    ColumnDefinitions = (ColumnDefinitionCollection)FindResource("D1ColumnDefinitions"),
                    ColumnSpacing = 0
                };

                var quantityCaptionLayout = new StackLayout() {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0
                };
                // The column is an attached property; it may be set before the child is added, and
                // the row defaults to 0, which this single-row grid relies on.
                Grid.SetColumn(quantityCaptionLayout, 0);

                // The icon's width and height both come from CellIconSize, which must be stored as
                // a double for the cast to succeed; the right margin of 22 separates the icon from
                // its caption.
                var quantityIcon = new ImageEx() {
                    TintColor = Color.Black,
                    Source = ImageSource.FromFile("number.png"),
                    WidthRequest = (double)FindResource("CellIconSize"),
                    HeightRequest = (double)FindResource("CellIconSize"),
                    Margin = new Thickness(left: 0d, top: 0d, right: 22d, bottom: 0d)
                };
                quantityCaptionLayout.Children.Add(quantityIcon);

                var quantityCaptionLabel = new Label() {
                    Style = (Style)FindResource("LabelBase"),
                    Text = "Quantity",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                quantityCaptionLayout.Children.Add(quantityCaptionLabel);

                quantityGrid.Children.Add(quantityCaptionLayout);

                var quantitySpacer = new ContentView();
                // The empty ContentView only occupies column 1, which keeps caption and value
                // apart by whatever width D1ColumnDefinitions gives that column.
                Grid.SetColumn(quantitySpacer, 1);
                quantityGrid.Children.Add(quantitySpacer);

                var quantityValueLayout = new StackLayout() {
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(quantityValueLayout, 2);

                // The label fills column 2 and aligns its text to the end, so the value sits
                // against the right edge of the row whatever its length.
                var quantityValueLabel = new Label() {
                    Style = (Style)FindResource("LabelBase"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.End
                };
                // Count is shown through the binding's default string conversion, because no
                // converter or StringFormat is given.
                quantityValueLabel.SetBinding(Label.TextProperty, new Binding(path: "Count"));
                quantityValueLayout.Children.Add(quantityValueLabel);
                quantityGrid.Children.Add(quantityValueLayout);
                rootLayout.Children.Add(quantityGrid);

                var quantitySeparator = new BoxView() {
                    Color = (Color)FindResource("BorderColor"),
                    HeightRequest = 0.5
                };
                rootLayout.Children.Add(quantitySeparator);

                var priceGrid = new Grid() {
                    Padding = new Thickness(left: 0d, top: 10d, right: 0d, bottom: 10d),
                    ColumnDefinitions = (ColumnDefinitionCollection)FindResource("D1ColumnDefinitions"),
                    ColumnSpacing = 0
                };

                var priceCaptionLayout = new StackLayout() {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0
                };
                Grid.SetColumn(priceCaptionLayout, 0);

                // Same layout as the quantity row, with a different icon file and caption.
                var priceIcon = new ImageEx() {
                    TintColor = Color.Black,
                    Source = ImageSource.FromFile("ico_unit.png"),
                    WidthRequest = (double)FindResource("CellIconSize"),
                    HeightRequest = (double)FindResource("CellIconSize"),
                    Margin = new Thickness(left: 0d, top: 0d, right: 22d, bottom: 0d)
                };
                priceCaptionLayout.Children.Add(priceIcon);

                var priceCaptionLabel = new Label() {
                    Style = (Style)FindResource("LabelBase"),
                    Text = "Market value",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                priceCaptionLayout.Children.Add(priceCaptionLabel);
                priceGrid.Children.Add(priceCaptionLayout);

                var priceSpacer = new ContentView();
                Grid.SetColumn(priceSpacer, 1);
                priceGrid.Children.Add(priceSpacer);

                var priceValueLayout = new StackLayout() {
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(priceValueLayout, 2);

                var priceValueLabel = new Label() {
                    Style = (Style)FindResource("LabelBase"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.End
                };
                // Price is displayed as the bound value converts to text; no currency formatting
                // is applied here, and the unit is shown separately in the next row.
                priceValueLabel.SetBinding(Label.TextProperty, new Binding(path: "Price"));
                priceValueLayout.Children.Add(priceValueLabel);
                priceGrid.Children.Add(priceValueLayout);
                rootLayout.Children.Add(priceGrid);

                var priceSeparator = new BoxView() {
                    Color = (Color)FindResource("BorderColor"),
                    HeightRequest = 0.5
                };
                rootLayout.Children.Add(priceSeparator);

                // Unlike the two rows above, this grid takes its columns from D2ColumnDefinitions.
                var unitGrid = new Grid() {
                    Padding = new Thickness(left: 0d, top: 10d, right: 0d, bottom: 10d),
                    ColumnDefinitions = (ColumnDefinitionCollection)FindResource("D2ColumnDefinitions"),
                    ColumnSpacing = 0
                };

                var unitCaptionLayout = new StackLayout() {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0
                };
                Grid.SetColumn(unitCaptionLayout, 0);

                // A plain Image is used here, so unlike the other two icons this one is not tinted
                // black.
                var unitIcon = new Image() {
                    Source = ImageSource.FromFile("setting.png"),
                    WidthRequest = (double)FindResource("CellIconSize"),
                    HeightRequest = (double)FindResource("CellIconSize"),
                    Margin = new Thickness(left: 0d, top: 0d, right: 22d, bottom: 0d)
                };
                unitCaptionLayout.Children.Add(unitIcon);

                var unitCaptionLabel = new Label() {
                    Style = (Style)FindResource("LabelBase"),
                    Text = "Unit",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                unitCaptionLayout.Children.Add(unitCaptionLabel);
                unitGrid.Children.Add(unitCaptionLayout);

                var unitSpacer = new ContentView();
                Grid.SetColumn(unitSpacer, 1);
                unitGrid.Children.Add(unitSpacer);

                var unitValueLayout = new StackLayout() {
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetColumn(unitValueLayout, 2);

                var unitValueLabel = new Label() {
                    Style = (Style)FindResource("LabelBase"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.End
                };
                // CurrencyUnit fills the value column of the last section, with the same right
                // alignment as Count and Price.
                unitValueLabel.SetBinding(Label.TextProperty, new Binding(path: "CurrencyUnit"));
                unitValueLayout.Children.Add(unitValueLabel);
                unitGrid.Children.Add(unitValueLayout);
                rootLayout.Children.Add(unitGrid);

                var unitSeparator = new BoxView() {
                    Color = (Color)FindResource("BorderColor"),
                    HeightRequest = 0.5
                };
                rootLayout.Children.Add(unitSeparator);

                // The ViewCell returned here becomes the list row; its BindingContext, set by the
                // list, is what every binding above reads.
                return new ViewCell() {
                    View = rootLayout
                };
            }

            /// <summary>
            /// The lookup order is each VisualElement in parentValues, in order, then
            /// Application.Current.Resources. Entries that are not VisualElements, or whose
            /// Resources are null, are skipped, and a null parentValues goes straight to the
            /// application dictionary.
            /// </summary>
            private object FindResource(string key) {
                if (parentValues != null) {
                    foreach (var parent in parentValues) {
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value)) {
                            return value;
                        }
                    }
                }

                // Application.Current can be null when no application instance exists, which is
                // why it is checked before its Resources are read.
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var applicationValue)) {
                    return applicationValue;
                }

                // Reached only when neither the parents nor the application hold the key; the
                // exception propagates out of LoadDataTemplate to the list.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
