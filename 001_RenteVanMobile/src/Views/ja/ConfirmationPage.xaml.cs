/*
 * Builds in code the item template for the page's OtherArticleList. Each item gets a title with
 * its number, its name, and three rows for count, price and currency unit, with thin borders
 * between them. The constructor loads the XAML first and then installs LoadOtherItemTemplate as
 * the template factory, so a fresh cell tree is built whenever the list asks for one. Styles,
 * sizes, colours and column layouts are all looked up by key through FindResource.
 */
using System;
using RenteVan.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reactive.Linq;
using RenteVan.Mobile.Services;
using Prism.Navigation;
using Xamarin.Essentials;
using System.Reactive;

using ZXing.Net.Mobile.Forms;
using ZXing.Common;
using System.Reactive.Disposables;
using RenteVan.Mobile.Models;

using Prism.Events;
using RenteVan.Mobile.Controls;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        public ConfirmationPage()
        {
            InitializeComponent();
            // This runs after InitializeComponent because OtherArticleList is only assigned while
            // the XAML is loaded.
            OtherArticleList.ItemTemplate = new DataTemplate(LoadOtherItemTemplate);
        }

        private ViewCell LoadOtherItemTemplate()
        {
            var layout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(16, 20, 16, 0)
            };

            // The title is fixed text around a bound span; an item whose No is 3 reads
            // その他の品名(No.3).
            var title = new FormattedString();
            title.Spans.Add(new Span { Text = "その他の品名" });
            title.Spans.Add(new Span { Text = "(No." });
            var numberSpan = new Span();
            // Like the other bindings here, this path resolves against the cell's binding context,
            // which is the list item.
            numberSpan.SetBinding(Span.TextProperty, "No");
            title.Spans.Add(numberSpan);
            title.Spans.Add(new Span { Text = ")" });

            var titleLabel = new Label
            {
                Style = (Style)FindResource("LabelBase"),
                FormattedText = title
            };
            layout.Children.Add(new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 10, 0, 10),
                Children = { titleLabel }
            });
            layout.Children.Add(CreateBorder());

            var nameLabel = new Label { Style = (Style)FindResource("LabelBase") };
            nameLabel.SetBinding(Label.TextProperty, "Name");
            layout.Children.Add(new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(0, 10, 0, 10),
                Children = { nameLabel }
            });
            layout.Children.Add(CreateBorder());

            // The count and price rows use black-tinted icons and the D1ColumnDefinitions layout;
            // the unit row below uses a plain image and D2ColumnDefinitions.
            layout.Children.Add(CreateValueRow("D1ColumnDefinitions", CreateTintedIcon("number.png"), "数量", "Count"));
            layout.Children.Add(CreateBorder());

            layout.Children.Add(CreateValueRow("D1ColumnDefinitions", CreateTintedIcon("ico_unit.png"), "価格", "Price"));
            layout.Children.Add(CreateBorder());

            layout.Children.Add(CreateValueRow("D2ColumnDefinitions", new Image { Source = ImageSource.FromFile("setting.png") }, "単位", "CurrencyUnit"));
            layout.Children.Add(CreateBorder());

            return new ViewCell { View = layout };
        }

        private Image CreateTintedIcon(string file)
        {
            var icon = new ImageEx();
            icon.SetValue(ImageEx.TintColorProperty, Color.Black);
            icon.Source = ImageSource.FromFile(file);
            return icon;
        }

        private View CreateValueRow(string columnsKey, Image icon, string caption, string valuePath)
        {
            // FindResource returns object, so a missing CellIconSize makes these unboxing casts to
            // double throw instead of falling back to a default size.
            icon.WidthRequest = (double)FindResource("CellIconSize");
            icon.HeightRequest = (double)FindResource("CellIconSize");
            // The right margin keeps the caption text 22 units clear of its icon.
            icon.Margin = new Thickness(0, 0, 22, 0);

            var captionLabel = new Label
            {
                Style = (Style)FindResource("LabelBase"),
                Text = caption,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            var captionLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children = { icon, captionLabel }
            };
            // The caption goes in column 0, an empty spacer in column 1 and the value in column 2.
            // The column widths come entirely from the resource named by columnsKey.
            Grid.SetColumn(captionLayout, 0);

            var spacer = new ContentView();
            Grid.SetColumn(spacer, 1);

            // FillAndExpand with end alignment pushes the bound value to the right edge of its
            // column.
            var valueLabel = new Label
            {
                Style = (Style)FindResource("LabelBase"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End
            };
            valueLabel.SetBinding(Label.TextProperty, valuePath);
            var valueLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = { valueLabel }
            };
            Grid.SetColumn(valueLayout, 2);

            var grid = new Grid
            {
                Padding = new Thickness(0, 10, 0, 10),
                ColumnDefinitions = (ColumnDefinitionCollection)FindResource(columnsKey),
                ColumnSpacing = 0
            };
            grid.Children.Add(captionLayout);
            grid.Children.Add(spacer);
            grid.Children.Add(valueLayout);
            return grid;
        }

        private BoxView CreateBorder()
        {
            // These 0.5-high boxes act as hairline separators. A missing BorderColor resource
            // makes the Color cast throw.
            return new BoxView
            {
                Color = (Color)FindResource("BorderColor"),
                HeightRequest = 0.5
            };
        }

        /// <summary>
        /// Looks in the page's own resources first, so a page entry overrides an application entry
        /// with the same key. Returns null when neither level has the key. Callers casting to
        /// reference types then get null, while casts to double or Color throw.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
