// Stand-in for Prism's Autofac application (namespace Prism.Autofac): the base of the app's App. Its
// constructor builds the Autofac container from App's and the platform's registrations, then calls
// OnInitialized. Pages are made by name: the page registered under it, and its view model from the
// container, given the navigation service of that page as "navigationService".
using System;
using System.Collections.Generic;
using Autofac;
using Prism.Common;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Prism.Autofac
{
    public abstract class PrismApplication : Application
    {
        private readonly ContainerRegistry registry = new ContainerRegistry();
        private readonly IContainer container;

        /// <summary>Navigates from the application: absolute names make a new MainPage.</summary>
        protected INavigationService NavigationService { get; }

        protected PrismApplication(IPlatformInitializer initializer = null)
        {
            registry.Builder.RegisterType<PageDialogService>().As<IPageDialogService>().SingleInstance();
            registry.Builder.RegisterType<ApplicationProvider>().As<IApplicationProvider>().SingleInstance();
            RegisterTypes(registry);
            initializer?.RegisterTypes(registry);
            container = registry.Builder.Build();
            NavigationService = new PageNavigationService(CreatePage, null);
            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();

        private Page CreatePage(string name)
        {
            var entry = registry.Pages[name];
            var page = (Page)Activator.CreateInstance(entry.Key);
            if (entry.Value != null)
            {
                page.BindingContext = container.Resolve(entry.Value,
                    new NamedParameter("navigationService", new PageNavigationService(CreatePage, page)));
            }
            return page;
        }

        private class ContainerRegistry : IContainerRegistry
        {
            public ContainerBuilder Builder { get; } = new ContainerBuilder();

            /// <summary>Navigation name → (page type, view model type or null).</summary>
            public Dictionary<string, KeyValuePair<Type, Type>> Pages { get; } = new Dictionary<string, KeyValuePair<Type, Type>>();

            public void RegisterForNavigation<TView>(string name) where TView : Page
            {
                Pages[name] = new KeyValuePair<Type, Type>(typeof(TView), null);
            }

            public void RegisterForNavigation<TView, TViewModel>(string name) where TView : Page where TViewModel : class
            {
                Pages[name] = new KeyValuePair<Type, Type>(typeof(TView), typeof(TViewModel));
                Builder.RegisterType<TViewModel>();
            }

            public void Register<TFrom, TTo>() where TTo : TFrom
            {
                Builder.RegisterType<TTo>().As<TFrom>();
            }

            public void RegisterSingleton<TFrom, TTo>() where TTo : TFrom
            {
                Builder.RegisterType<TTo>().As<TFrom>().SingleInstance();
            }
        }
    }
}
