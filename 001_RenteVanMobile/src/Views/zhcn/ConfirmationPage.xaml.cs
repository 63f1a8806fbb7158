/*
 * Builds in code, rather than XAML, the row template for OtherArticleList on a confirmation page
 * with Chinese captions. The constructor creates a nested template object that holds the page as
 * its only parent value, and hands that object's LoadDataTemplate method to a DataTemplate. Each
 * row is a ViewCell containing a header with the bound "No", the bound "Name", and three
 * caption/value rows for Count, Price and CurrencyUnit, with thin dividers between them. Styles,
 * sizes, colors and column layouts are looked up by key, first in the page's resources and then in
 * the application's.
 */
using RenteVan.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        public ConfirmationPage()
        {
            InitializeComponent();
            // InitializeComponent has to run first because it assigns OtherArticleList. The page
            // goes into parentValues so that Resource can search the page's dictionary when rows
            // are built.
            OtherArticleList.ItemTemplate = new DataTemplate(new OtherArticleRowTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
        }

        private sealed partial class OtherArticleRowTemplate
        {
            /// <summary>
            /// Resource searches these entries in order and skips any entry that is not a
            /// VisualElement.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// The DataTemplate calls this each time it needs a row, so every row gets new views.
            /// The bindings have no explicit source and resolve against the cell's BindingContext,
            /// which is the list item.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // The two ImageEx icons are tinted black here, before CreateIcon sets their source
                // and size. The setting icon later uses a plain Image with no tint.
                var numberIcon = new ImageEx();
                numberIcon.SetValue(ImageEx.TintColorProperty, Color.Black);
                var unitIcon = new ImageEx();
                unitIcon.SetValue(ImageEx.TintColorProperty, Color.Black);

                // Content
                var content = new StackLayout
                {
                    Spacing = 0,
                    Padding = new Thickness(16, 20, 16, 0),
                    Children =
                    {
                        new StackLayout
                        {
                            Spacing = 0,
                            Padding = new Thickness(0, 10, 0, 10),
                            Children =
                            {
                                new Label
                                {
                                    Style = (Style)Resource("LabelBase"),
                                    FormattedText = new FormattedString
                                    {
                                        Spans =
                                        {
                                            new Span { Text = "其他物品的品名" },
                                            new Span { Text = "(No." },
                                            Bind(new Span(), Span.TextProperty, "No"),
                                            new Span { Text = ")" }
                                        }
                                    }
                                }
                            }
                        },
                        CreateBorder(),
                        new StackLayout
                        {
                            Spacing = 0,
                            Padding = new Thickness(0, 10, 0, 10),
                            Children =
                            {
                                Bind(new Label
                                {
                                    Style = (Style)Resource("LabelBase")
                                }, Label.TextProperty, "Name")
                            }
                        },
                        CreateBorder(),
                        CreateDetailRow("D1ColumnDefinitions", CreateIcon(numberIcon, "number.png"), "数量", "Count"),
                        CreateBorder(),
                        CreateDetailRow("D1ColumnDefinitions", CreateIcon(unitIcon, "ico_unit.png"), "价格", "Price"),
                        CreateBorder(),
                        CreateDetailRow("D2ColumnDefinitions", CreateIcon(new Image(), "setting.png"), "单位", "CurrencyUnit"),
                        CreateBorder()
                    }
                };
                // End Content

                return new ViewCell { View = content };
            }

            /// <summary>
            /// Lays out a three-column grid: the icon and caption go in column 0, an empty spacer
            /// in column 1, and the right-aligned bound value in column 2. Column widths come from
            /// the ColumnDefinitionCollection stored under columnDefinitionsKey, so different keys
            /// give rows different widths.
            /// </summary>
            private Grid CreateDetailRow(string columnDefinitionsKey, Image icon, string caption, string valuePath)
            {
                var captionLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    Children =
                    {
                        icon,
                        new Label
                        {
                            Style = (Style)Resource("LabelBase"),
                            Text = caption,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.Center
                        }
                    }
                };
                Grid.SetColumn(captionLayout, 0);

                // The spacer has no content and only fills the middle column.
                var spacer = new ContentView();
                Grid.SetColumn(spacer, 1);

                var valueLayout = new StackLayout
                {
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        Bind(new Label
                        {
                            Style = (Style)Resource("LabelBase"),
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalTextAlignment = TextAlignment.End
                        }, Label.TextProperty, valuePath)
                    }
                };
                Grid.SetColumn(valueLayout, 2);

                return new Grid
                {
                    Padding = new Thickness(0, 10, 0, 10),
                    ColumnDefinitions = (ColumnDefinitionCollection)Resource(columnDefinitionsKey),
                    ColumnSpacing = 0,
                    Children =
                    {
                        captionLayout,
                        spacer,
                        valueLayout
                    }
                };
            }

            /// <summary>
            /// Changes the image that is passed in and returns that same image. CellIconSize is
            /// cast to double, so that resource must hold a double, and the 22-unit right margin
            /// separates the icon from the caption.
            /// </summary>
            private Image CreateIcon(Image icon, string source)
            {
                icon.Source = ImageSource.FromFile(source);
                icon.WidthRequest = (double)Resource("CellIconSize");
                icon.HeightRequest = (double)Resource("CellIconSize");
                icon.Margin = new Thickness(0, 0, 22, 0);
                return icon;
            }

            /// <summary>
            /// A half-unit-high BoxView in BorderColor serves as the horizontal divider between
            /// sections.
            /// </summary>
            private BoxView CreateBorder()
            {
                return new BoxView
                {
                    Color = (Color)Resource("BorderColor"),
                    HeightRequest = 0.5
                };
            }

            /// <summary>
            /// Returns the same target so a bound view can be created inline inside a collection
            /// initializer.
            /// </summary>
            private static T Bind<T>(T target, BindableProperty property, string path) where T : BindableObject
            {
                target.SetBinding(property, path);
                return target;
            }

            /// <summary>
            /// The first VisualElement in parentValues whose Resources contain the key wins. For
            /// example, if both the page and the application define "LabelBase", the page's style
            /// is returned.
            /// </summary>
            private object Resource(string key)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }
                // Only reached when no parent dictionary has the key, so application-wide
                // resources act as the fallback.
                return Application.Current.Resources[key];
            }
        }
    }
}
