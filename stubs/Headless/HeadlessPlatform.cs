// Stands in for the phone's Xamarin.Forms platform (Forms.Init plus what the page renderers and the
// platform's dialogs do): it sets the platform services, marks pages platform-enabled and sends them
// Appearing/Disappearing as they come on and leave the screen, and answers alerts and action sheets,
// including the app's own "DisplayActionSheetExSignal" sheet, through one function standing for the user's tap.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using RenteVan.Mobile.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RenteVan.Headless
{
    /// <summary>A dialog on screen: what it shows and which choices can be tapped.</summary>
    public sealed record Dialog(string Title, string Message, IReadOnlyList<string> Choices, IReadOnlyList<string> Disabled, string Cancel);

    public static class HeadlessPlatform
    {
        static readonly object subscriber = new object();
        static bool initialized;
        static bool clearing;
        static Application attached;
        static List<Page> onScreen = new List<Page>();
        static readonly ConditionalWeakTable<NavigationPage, object> watched = new ConditionalWeakTable<NavigationPage, object>();

        /// <summary>Folder of the app's private files (Application.Properties). Default: $RENTEVAN_DATA, else the user's local app data.</summary>
        public static string DataFolder { get; set; } = DefaultDataFolder();

        /// <summary>The user's tap: given the dialog on screen, returns the text of the chosen button.</summary>
        public static Func<Dialog, string> Tap { get; set; } = ReadChoice;

        public static string DefaultDataFolder()
        {
            var folder = Environment.GetEnvironmentVariable("RENTEVAN_DATA");
            return string.IsNullOrEmpty(folder)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "RenteVan")
                : folder;
        }

        /// <summary>What Forms.Init does on the phone. Call once before the first Application is made.</summary>
        public static void Init()
        {
            if (initialized)
            {
                return;
            }
            initialized = true;
            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertyStore>();

            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, args) =>
            {
                var choices = args.Accept == null ? new[] { args.Cancel } : new[] { args.Accept, args.Cancel };
                var chosen = Choose(new Dialog(args.Title, args.Message, choices, Array.Empty<string>(), args.Cancel));
                args.SetResult(args.Accept != null && chosen == args.Accept);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (page, args) =>
            {
                var choices = args.Buttons.Concat(new[] { args.Destruction, args.Cancel }).Where(b => b != null).ToArray();
                args.SetResult(Choose(new Dialog(args.Title, null, choices, Array.Empty<string>(), args.Cancel)));
            });
            MessagingCenter.Subscribe<Page, ActionSheetArgumentsEx>(subscriber, ActionSheetExtensions.DisplayActionSheetExSignal, (page, args) =>
            {
                var buttons = args.Buttons ?? new ActionSheetButton[0];
                var choices = buttons.Where(b => b.Enabled).Select(b => b.Text)
                    .Concat(new[] { args.Destruction, args.Cancel }).Where(b => b != null).ToArray();
                var disabled = buttons.Where(b => !b.Enabled).Select(b => b.Text).ToArray();
                args.Result.TrySetResult(Choose(new Dialog(args.Title, null, choices, disabled, args.Cancel)));
            });
        }

        static string Choose(Dialog dialog)
        {
            var chosen = Tap(dialog);
            if (chosen != null && !dialog.Choices.Contains(chosen))
            {
                throw new InvalidOperationException($"'{chosen}' cannot be tapped in dialog '{dialog.Title}'");
            }
            return chosen;
        }

        // Default tap: print the dialog and read the choice (its number or text) from standard input.
        // End of input stands for the back key, which cancels.
        static string ReadChoice(Dialog dialog)
        {
            Console.WriteLine($"[dialog] {dialog.Title}");
            if (!string.IsNullOrEmpty(dialog.Message))
            {
                Console.WriteLine(dialog.Message);
            }
            for (var i = 0; i < dialog.Choices.Count; i++)
            {
                Console.WriteLine($"  {i + 1}) {dialog.Choices[i]}");
            }
            foreach (var text in dialog.Disabled)
            {
                Console.WriteLine($"  -) {text} (disabled)");
            }
            while (true)
            {
                Console.Write("choice> ");
                var line = Console.ReadLine();
                if (line == null)
                {
                    return dialog.Cancel;
                }
                line = line.Trim();
                if (int.TryParse(line, out var n) && n >= 1 && n <= dialog.Choices.Count)
                {
                    return dialog.Choices[n - 1];
                }
                if (dialog.Choices.Contains(line))
                {
                    return line;
                }
            }
        }

        /// <summary>
        /// Shows the application on the headless screen, as the Android activity does with LoadApplication.
        /// Call it as soon as the Application exists (PrismApplication sets MainPage inside its constructor,
        /// so the app's IPlatformInitializer calls it with Application.Current).
        /// </summary>
        public static void Attach(Application app)
        {
            if (attached != null)
            {
                attached.PropertyChanged -= OnAppPropertyChanged;
                attached.ModalPushed -= OnModal;
                attached.ModalPopped -= OnModal;
                foreach (var page in onScreen)
                {
                    page.SendDisappearing();
                }
            }
            onScreen = new List<Page>();
            attached = app;
            app.PropertyChanged += OnAppPropertyChanged;
            app.ModalPushed += OnModal;
            app.ModalPopped += OnModal;
            Refresh();
        }

        static void OnAppPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage) && attached.MainPage != null)
            {
                // A new MainPage replaces the whole screen, modal pages included, as on the phone.
                var navigation = attached.MainPage.Navigation;
                clearing = true;
                try
                {
                    while (navigation.ModalStack.Count > 0)
                    {
                        navigation.PopModalAsync(false).Wait();
                    }
                }
                finally
                {
                    clearing = false;
                }
                Refresh();
            }
        }

        static void OnModal(object sender, EventArgs e)
        {
            if (!clearing)
            {
                Refresh();
            }
        }

        static void OnNavigation(object sender, NavigationEventArgs e) => Refresh();

        /// <summary>The pages on screen, outermost first: the top modal page or MainPage, and the current page of each navigation page in it.</summary>
        public static IReadOnlyList<Page> Screen()
        {
            var pages = new List<Page>();
            var page = attached?.MainPage;
            var modals = page?.Navigation.ModalStack;
            if (modals != null && modals.Count > 0)
            {
                page = modals[modals.Count - 1];
            }
            while (page != null)
            {
                pages.Add(page);
                page = (page as IPageContainer<Page>)?.CurrentPage;
            }
            return pages;
        }

        // Compares the screen with what was on it: pages that left get Disappearing, pages that came get
        // enabled and Appearing, as their renderers would.
        static void Refresh()
        {
            var now = Screen();
            foreach (var page in onScreen.Where(p => !now.Contains(p)).Reverse())
            {
                page.SendDisappearing();
            }
            foreach (var page in now.Where(p => !onScreen.Contains(p)))
            {
                if (page is NavigationPage navigationPage && watched.TryAdd(navigationPage, null))
                {
                    navigationPage.Pushed += OnNavigation;
                    navigationPage.Popped += OnNavigation;
                    navigationPage.PoppedToRoot += OnNavigation;
                }
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
            onScreen = now.ToList();
        }
    }
}
