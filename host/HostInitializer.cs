using System;
using System.IO;
using Prism;
using Prism.Ioc;
using RenteVan.Headless;
using RenteVan.Mobile.Services;
using Xamarin.Forms;

namespace RenteVan.Mobile.Host
{
    /// <summary>
    /// The host's part of the start, as the Android head project's initializer: shows the new App on the
    /// headless platform and registers what only the platform can supply.
    /// </summary>
    public class HostInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // PrismApplication calls this inside its constructor, before OnInitialized sets MainPage,
            // and Application.Current is already the new App.
            HeadlessPlatform.Attach(Application.Current);
            containerRegistry.Register<IBaseUrl, BaseUrl>();
        }
    }

    /// <summary>
    /// The folder of the bundled HTML beside the program (Assets/&lt;lang&gt;/&lt;Name&gt;/index.html).
    /// </summary>
    public class BaseUrl : IBaseUrl
    {
        public string Get()
        {
            return Path.Combine(AppContext.BaseDirectory, "Assets") + Path.DirectorySeparatorChar;
        }
    }
}
