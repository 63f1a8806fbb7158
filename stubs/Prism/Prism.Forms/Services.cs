// Stand-in for Prism's page dialog service (namespace Prism.Services), application provider
// (Prism.Common), platform initializer (Prism) and container registry (Prism.Ioc). Alerts go through the
// top page's DisplayAlert, so the platform shows them and returns the user's answer.
using System.Threading.Tasks;
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism
{
    /// <summary>Lets the platform register its own services before the app starts.</summary>
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        /// <summary>Registers a page under a navigation name, without a view model.</summary>
        void RegisterForNavigation<TView>(string name) where TView : Page;

        /// <summary>Registers a page under a navigation name, with the view model it is given.</summary>
        void RegisterForNavigation<TView, TViewModel>(string name) where TView : Page where TViewModel : class;

        /// <summary>A new TTo each time TFrom is asked for.</summary>
        void Register<TFrom, TTo>() where TTo : TFrom;

        /// <summary>One TTo for every time TFrom is asked for.</summary>
        void RegisterSingleton<TFrom, TTo>() where TTo : TFrom;
    }
}

namespace Prism.Events
{
    // Only imported by the app; nothing of it is used.
    internal static class EventsNamespace
    {
    }
}

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);

        Task DisplayAlertAsync(string title, string message, string cancelButton);
    }

    public class PageDialogService : IPageDialogService
    {
        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton) =>
            PageUtilities.TopPage().DisplayAlert(title, message, acceptButton, cancelButton);

        public Task DisplayAlertAsync(string title, string message, string cancelButton) =>
            PageUtilities.TopPage().DisplayAlert(title, message, cancelButton);
    }
}

namespace Prism.Common
{
    public interface IApplicationProvider
    {
        Page MainPage { get; set; }
    }

    public class ApplicationProvider : IApplicationProvider
    {
        public Page MainPage
        {
            get => Application.Current.MainPage;
            set => Application.Current.MainPage = value;
        }
    }
}
