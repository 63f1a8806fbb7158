// Stand-in for Prism's page navigation (namespace Prism.Navigation): INavigationService with the call
// forms the app uses, NavigationParameters, the aware interfaces it calls back, and PageNavigationService,
// which moves pages only through Xamarin.Forms' public navigation (MainPage, PushAsync, PopAsync,
// PushModalAsync, PopModalAsync), so that the platform shows them as it would any page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public interface INavigationService
    {
        /// <summary>
        /// "/A/B/C" makes A (a NavigationPage holding B then C) the application's MainPage; "X" pushes X from
        /// the calling page (modally when useModalNavigation is true). "X?k=v" gives X the string parameter k.
        /// </summary>
        Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        /// <summary>Goes back from the calling page; true when it went back.</summary>
        Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);
    }

    public interface INavigatingAware
    {
        void OnNavigatingTo(NavigationParameters parameters);
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(NavigationParameters parameters);

        void OnNavigatedTo(NavigationParameters parameters);
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();

        public NavigationParameters()
        {
        }

        /// <summary>Takes the string parameters of a query "k=v&amp;k2=v2".</summary>
        public NavigationParameters(string query)
        {
            foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = pair.Split(new[] { '=' }, 2);
                Add(Uri.UnescapeDataString(kv[0]), kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : string.Empty);
            }
        }

        public void Add(string key, object value) => entries.Add(new KeyValuePair<string, object>(key, value));

        /// <summary>The first value under key, as T; a string (from a query) is converted to T.</summary>
        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var entry in entries.Where(e => e.Key == key))
            {
                if (entry.Value is T typed)
                {
                    value = typed;
                }
                else if (entry.Value == null)
                {
                    value = default(T);
                }
                else
                {
                    value = (T)Convert.ChangeType(entry.Value, typeof(T), CultureInfo.InvariantCulture);
                }
                return true;
            }
            value = default(T);
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The navigation service of one page (or, with no page, of the application).</summary>
    public class PageNavigationService : INavigationService
    {
        private readonly Func<string, Page> createPage;
        private readonly Page page;

        /// <param name="createPage">makes the page registered under a name, with its view model</param>
        /// <param name="page">the page this service navigates from; null for the application</param>
        public PageNavigationService(Func<string, Page> createPage, Page page)
        {
            this.createPage = createPage;
            this.page = page;
        }

        public async Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            parameters = parameters ?? new NavigationParameters();
            var app = Application.Current;
            bool absolute = name.StartsWith("/");
            Page left = absolute ? PageUtilities.TopPage() : page;
            Page oldMainPage = app.MainPage;

            // Each segment's page gets OnNavigatingTo in turn. The pages after a NavigationPage go into it
            // before it is shown, so only the last of them comes on screen.
            Page first = null;
            var later = new List<Page>();
            var arrived = new List<KeyValuePair<Page, NavigationParameters>>();
            foreach (var segment in name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int q = segment.IndexOf('?');
                var segmentParameters = new NavigationParameters(q < 0 ? string.Empty : segment.Substring(q + 1));
                foreach (var entry in parameters)
                {
                    segmentParameters.Add(entry.Key, entry.Value);
                }
                var next = createPage(q < 0 ? segment : segment.Substring(0, q));
                if (next is NavigationPage created)
                {
                    created.Popped += PageUtilities.OnPopped;
                }
                PageUtilities.Invoke<INavigatingAware>(next, a => a.OnNavigatingTo(segmentParameters));
                if (first == null)
                {
                    first = next;
                }
                else if (first is NavigationPage container)
                {
                    await container.PushAsync(next, false);
                }
                else
                {
                    later.Add(next);
                }
                arrived.Add(new KeyValuePair<Page, NavigationParameters>(next, segmentParameters));
            }
            if (first == null)
            {
                return;
            }

            if (absolute)
            {
                app.MainPage = first;
            }
            else if (useModalNavigation == true)
            {
                await app.MainPage.Navigation.PushModalAsync(first, animated);
            }
            else
            {
                await page.Navigation.PushAsync(first, animated);
            }
            foreach (var next in later)
            {
                await first.Navigation.PushAsync(next, false);
            }

            PageUtilities.Invoke<INavigatedAware>(left, a => a.OnNavigatedFrom(parameters));
            foreach (var entry in arrived)
            {
                PageUtilities.Invoke<INavigatedAware>(entry.Key, a => a.OnNavigatedTo(entry.Value));
            }

            // The old stack has left for good.
            if (absolute && oldMainPage != null)
            {
                PageUtilities.Destroy(oldMainPage);
            }
        }

        public async Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            parameters = parameters ?? new NavigationParameters();
            var app = Application.Current;
            var navigationPage = page.Parent as NavigationPage;
            var modalStack = app.MainPage.Navigation.ModalStack;
            Page modal = modalStack.LastOrDefault(m => m == page || m == navigationPage);
            bool popModal = modal != null && (navigationPage == null || navigationPage.RootPage == page || useModalNavigation == true);
            if (!popModal && (navigationPage == null || navigationPage.Navigation.NavigationStack.Count < 2))
            {
                return false;
            }

            Page back;
            Page gone;
            if (popModal)
            {
                back = modalStack.Count > 1 ? modalStack[modalStack.Count - 2] : app.MainPage;
                gone = modal;
            }
            else
            {
                back = navigationPage.Navigation.NavigationStack[navigationPage.Navigation.NavigationStack.Count - 2];
                gone = page;
            }
            back = PageUtilities.CurrentPage(back);

            // The page that comes back hears of the parameters before it is shown again.
            PageUtilities.Invoke<INavigatingAware>(back, a => a.OnNavigatingTo(parameters));
            if (popModal)
            {
                await app.MainPage.Navigation.PopModalAsync(animated);
            }
            else
            {
                PageUtilities.GoingBack = true;
                try
                {
                    await navigationPage.PopAsync(animated);
                }
                finally
                {
                    PageUtilities.GoingBack = false;
                }
            }
            PageUtilities.Invoke<INavigatedAware>(page, a => a.OnNavigatedFrom(parameters));
            PageUtilities.Invoke<INavigatedAware>(back, a => a.OnNavigatedTo(parameters));
            PageUtilities.Destroy(gone);
            return true;
        }
    }

    internal static class PageUtilities
    {
        /// <summary>True while GoBackAsync pops, so that its pop is not taken for the back key.</summary>
        public static bool GoingBack;

        /// <summary>
        /// The back key popped a page (not GoBackAsync): that page has left for good, and the page below comes
        /// back with no parameters.
        /// </summary>
        public static void OnPopped(object sender, NavigationEventArgs e)
        {
            if (GoingBack)
            {
                return;
            }
            var parameters = new NavigationParameters();
            Invoke<INavigatedAware>(e.Page, a => a.OnNavigatedFrom(parameters));
            Invoke<INavigatedAware>(((NavigationPage)sender).CurrentPage, a => a.OnNavigatedTo(parameters));
            Destroy(e.Page);
        }

        /// <summary>The page on top: the last modal's, else MainPage's current page.</summary>
        public static Page TopPage()
        {
            var mainPage = Application.Current.MainPage;
            if (mainPage == null)
            {
                return null;
            }
            return CurrentPage(mainPage.Navigation.ModalStack.LastOrDefault() ?? mainPage);
        }

        /// <summary>The page a NavigationPage shows, or the page itself.</summary>
        public static Page CurrentPage(Page page)
        {
            while (page is NavigationPage navigationPage && navigationPage.CurrentPage != null)
            {
                page = navigationPage.CurrentPage;
            }
            return page;
        }

        /// <summary>Calls the page's view model, then the page, where they implement T.</summary>
        public static void Invoke<T>(Page page, Action<T> action) where T : class
        {
            if (page?.BindingContext is T viewModel)
            {
                action(viewModel);
            }
            if (page is T aware)
            {
                action(aware);
            }
        }

        /// <summary>Destroys a page that has left for good (a NavigationPage with all its pages), and its view model.</summary>
        public static void Destroy(Page page)
        {
            if (page is NavigationPage navigationPage)
            {
                foreach (var child in navigationPage.Navigation.NavigationStack.Reverse())
                {
                    Destroy(child);
                }
            }
            (page as IDestructible)?.Destroy();
            (page.BindingContext as IDestructible)?.Destroy();
        }
    }
}
