using System;
using System.Linq;
using RenteVan.Headless;
using Xamarin.Forms;

namespace RenteVan.Mobile.Host
{
    /// <summary>
    /// The start, as the Android MainActivity: initialises the platform, creates the App and prints what
    /// the phone shows. Application.Properties is kept in $RENTEVAN_DATA (default: the user's local app data).
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            HeadlessPlatform.Init();
            var app = new App(new HostInitializer());
            Console.WriteLine(Describe(app));
        }

        /// <summary>
        /// The navigation stack of MainPage and of each modal page, one line each, e.g.
        /// "NavigationPageEx > en.TutorialPage (RenteVan.Mobile.Views.en.TutorialPage) 'User guide'".
        /// </summary>
        public static string Describe(Application app)
        {
            var roots = new[] { app.MainPage }.Concat(app.MainPage?.Navigation.ModalStack ?? Enumerable.Empty<Page>());
            return string.Join(Environment.NewLine, roots.Where(p => p != null).Select(root =>
            {
                var pages = new[] { root }.Concat((root as NavigationPage)?.Navigation.NavigationStack ?? Enumerable.Empty<Page>());
                return string.Join(" > ", pages.Select(Describe));
            }));
        }

        static string Describe(Page page)
        {
            var type = page.GetType();
            if (type == typeof(Views.NavigationPageEx))
            {
                return type.Name;
            }
            // page names are "{lang}.{Page}", lang being the view folder's language code (zhcn -> zh-cn)
            var folder = type.Namespace.Substring(type.Namespace.LastIndexOf('.') + 1);
            var lang = folder.Replace("zhcn", "zh-cn").Replace("zhtw", "zh-tw");
            return $"{lang}.{type.Name} ({type.FullName}) '{page.Title}'";
        }
    }
}
