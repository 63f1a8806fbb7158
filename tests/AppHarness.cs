// Usage: using var app = AppHarness.Start("en-US");   // the real App on the headless platform, fresh data folder
//        app.Tap("Start"); app.Type("entryName", "TARO"); app.Answer = d => d.Choices[0]; var vm = app.ViewModel<XPageViewModel>();
//        using var later = app.Restart();                 // a later start of the app in the same data folder
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using AiForms.Renderers;
using Prism.Autofac;
using Prism.Navigation;
using RenteVan.Headless;
using RenteVan.Mobile.Host;
using Xamarin.Forms;

namespace RenteVan.Tests
{
    /// <summary>
    /// Starts RenteVan.Mobile.App as the host does (headless platform, the host's initializer) and works its
    /// screen as a user would. Every dialog the app shows is recorded in Dialogs and answered by Answer.
    /// </summary>
    public sealed class AppHarness : IDisposable
    {
        readonly CultureInfo previousCulture = CultureInfo.CurrentCulture;
        readonly CultureInfo previousUICulture = CultureInfo.CurrentUICulture;
        readonly bool ownsFolder;

        public Mobile.App App { get; }

        public string DataFolder { get; }

        /// <summary>Dialogs shown so far (alerts, action sheets), oldest first.</summary>
        public List<Dialog> Dialogs { get; } = new List<Dialog>();

        /// <summary>The user's answer to a dialog: the text of the button to tap. Default: cancel.</summary>
        public Func<Dialog, string> Answer { get; set; } = d => d.Cancel;

        AppHarness(string culture, string dataFolder, bool ownsFolder)
        {
            this.ownsFolder = ownsFolder;
            DataFolder = dataFolder;
            // a test has no UI thread; work goes on inline as on the platform's main thread
            SynchronizationContext.SetSynchronizationContext(null);
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(culture);
            HeadlessPlatform.Init();
            HeadlessPlatform.DataFolder = dataFolder;
            HeadlessPlatform.Tap = d => { Dialogs.Add(d); return Answer(d); };
            App = new Mobile.App(new HostInitializer());
        }

        /// <summary>First start of the app on a phone with the given culture, in a new empty data folder.</summary>
        public static AppHarness Start(string culture = "en-US")
        {
            var folder = Path.Combine(Path.GetTempPath(), "rentevan-test-" + Guid.NewGuid().ToString("N"));
            return new AppHarness(culture, folder, true);
        }

        /// <summary>A later start of the app in this one's data folder (this one no longer shows).</summary>
        public AppHarness Restart(string culture = null)
        {
            return new AppHarness(culture ?? CultureInfo.CurrentUICulture.Name, DataFolder, false);
        }

        /// <summary>The page on top of the screen (inside the top modal or MainPage's navigation page).</summary>
        public Page CurrentPage => HeadlessPlatform.Screen().Last();

        /// <summary>The app's own navigation service (App.NavigationService), to open a page as the app does.</summary>
        public INavigationService Navigation => (INavigationService)typeof(PrismApplication)
            .GetProperty("NavigationService", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(App);

        /// <summary>The current page's view model.</summary>
        public T ViewModel<T>() => (T)CurrentPage.BindingContext;

        /// <summary>Screen as the host prints it, e.g. "NavigationPageEx > en.AgreementPage (...) 'Terms'".</summary>
        public string Describe() => Program.Describe(App);

        /// <summary>What the current page shows: its views, with the views in the cells of its tables.</summary>
        public IEnumerable<Element> Elements() => Walk(CurrentPage);

        static IEnumerable<Element> Walk(Element root) =>
            root.Descendants().Prepend(root).SelectMany(e => e is TableView table
                ? Cells(table).SelectMany(c => c is ViewCell cell && cell.View != null ? Walk(cell.View) : new Element[] { c }).Prepend(e)
                : new[] { e });

        static IEnumerable<Cell> Cells(TableView table) =>
            table is SettingsView settings ? settings.Root.SelectMany(s => s) : table.Root.SelectMany(s => s);

        /// <summary>The element of the current page named so (x:Name or StyleId).</summary>
        public T Find<T>(string name) where T : Element =>
            CurrentPage.FindByName(name) as T ?? Elements().OfType<T>().FirstOrDefault(e => e.StyleId == name);

        /// <summary>The first T on the current page that matches.</summary>
        public T Find<T>(Func<T, bool> match = null) where T : Element =>
            Elements().OfType<T>().FirstOrDefault(e => match == null || match(e))
            ?? throw new InvalidOperationException($"no such {typeof(T).Name} on {CurrentPage.GetType().FullName}");

        /// <summary>Taps the toolbar item or button showing this text (or named so).</summary>
        public void Tap(string text)
        {
            var item = CurrentPage.ToolbarItems.FirstOrDefault(t => t.Text == text || t.Name == text);
            if (item != null)
            {
                Tap(item);
                return;
            }
            Tap(Find<Button>(text) ?? Find<Button>(b => b.Text == text));
        }

        public static void Tap(Button button)
        {
            if (!button.IsEnabled || !Shown(button))
            {
                throw new InvalidOperationException($"button '{button.Text}' cannot be tapped");
            }
            button.SendClicked();
        }

        public static void Tap(MenuItem item)
        {
            if (!item.IsEnabled)
            {
                throw new InvalidOperationException($"'{item.Text}' cannot be tapped");
            }
            ((IMenuItemController)item).Activate();
        }

        /// <summary>Whether the element and all that hold it are visible.</summary>
        public static bool Shown(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement visual && !visual.IsVisible)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Taps a view that has a tap gesture (a tile, an image, a label).</summary>
        public static void Tap(View view)
        {
            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
            {
                tap.SendTapped(view);
            }
        }

        /// <summary>Taps the row showing this item.</summary>
        public static void TapRow(ListView list, object item)
        {
            var index = list.ItemsSource.Cast<object>().ToList().IndexOf(item);
            if (index < 0)
            {
                throw new InvalidOperationException("the list does not show that item");
            }
            list.NotifyRowTapped(index, null);
        }

        /// <summary>Types the text one key at a time into the entry (x:Name or placeholder), as a keyboard does; the app may refuse a key.</summary>
        public void Type(string entry, string text) =>
            Type(Find<Entry>(entry) ?? Find<Entry>(e => e.Placeholder == entry), text);

        public static void Type(Entry entry, string text)
        {
            entry.Focus();
            foreach (var key in text)
            {
                entry.Text = (entry.Text ?? "") + key;
            }
            entry.SendCompleted();
        }

        public void Dispose()
        {
            HeadlessPlatform.Tap = d => throw new InvalidOperationException("no app is running");
            CultureInfo.CurrentCulture = previousCulture;
            CultureInfo.CurrentUICulture = previousUICulture;
            if (ownsFolder && Directory.Exists(DataFolder))
            {
                Directory.Delete(DataFolder, true);
            }
        }
    }
}
