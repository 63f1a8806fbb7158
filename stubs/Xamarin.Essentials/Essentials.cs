// Stand-in for the Xamarin.Essentials package (Vibration, Browser): the phone's vibrator and browser.
// The package's netstandard build throws for these members, so this plain stand-in takes its place.
// It does what a headless device can: it records each vibration and each page opened.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External,
    }

    public static class Vibration
    {
        /// <summary>Every vibration requested, in order.</summary>
        public static List<TimeSpan> Vibrations { get; } = new List<TimeSpan>();

        public static void Vibrate(TimeSpan duration) => Vibrations.Add(duration);
    }

    public static class Browser
    {
        /// <summary>Every page handed to the browser, in order.</summary>
        public static List<Uri> OpenedPages { get; } = new List<Uri>();

        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            OpenedPages.Add(uri);
            Console.WriteLine($"[browser] {uri}");
            return Task.CompletedTask;
        }
    }
}
