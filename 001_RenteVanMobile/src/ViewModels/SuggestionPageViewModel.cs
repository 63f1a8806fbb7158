/*
 * Edits a departure point with type-ahead suggestions. Each value written to DeparturePoint is
 * validated against the language's character rules and the maximum length. An accepted value is
 * stored and refills Candidates with up to 25 master entries that begin with the uppercased text.
 * A rejected value is not stored; the property is re-raised so the view shows the kept value, and
 * the device vibrates once the page has been entered. Selecting a candidate writes it through the
 * same setter, and CompleteCommand goes back with the stored value as "departurePoint".
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using RenteVan.Mobile.Services;

namespace RenteVan.Mobile.ViewModels
{
    class SuggestionPageViewModel : BindableBase, INavigatingAware
    {
        public ObservableCollection<string> Candidates
        {
            get; private set;
        }

        List<string> DeparturePoints;
        string languageSetiing;

        INavigationService navigationService;
        IStringResourceService stringResourceService;
        IMasterService masterService;
        IValidationService validationService;


        public ICommand ItemSelectedCommand { get; }
        void ItemSelected(string departure)
        {
            this.DeparturePoint = departure;
        }

        public ICommand CompleteCommand { get; }
        async void CompleteAsync()
        {
            var parameters = new NavigationParameters
            {
                { "departurePoint", this.DeparturePoint }
            };
            // Goes back without animation and hands the stored value to the previous page under
            // "departurePoint".
            await navigationService.GoBackAsync(parameters, useModalNavigation: false, animated: false);
        }

        private bool isInitialized;

        public ICommand AppearingPageCommand { get; }
        /// <summary>
        /// Receives the page's Entry as the command parameter, focuses it and puts the cursor after
        /// any existing text.
        /// </summary>
        void AppearingPage(object param)
        {
            // 子に直接、関数を呼べるとよいのだが、ViewModel, Contorollerの関係上できないので。。。
            if (param is Entry entry)
            {
                entry.Focus();
                if (!string.IsNullOrEmpty(this.DeparturePoint))
                {
                    entry.CursorPosition = this.DeparturePoint.Length;
                }
            }
        }

        private string _departurePoint;
        public string DeparturePoint
        {
            get
            {
                return this._departurePoint;
            }
            set
            {
                bool ret;
                // Japanese input rules apply only when the language is "ja"; every other language
                // uses the alphanumeric-and-symbol rules with the same maximum length.
                if(languageSetiing.Equals("ja")) {
                    ret = validationService.ValidateJapanese(value, null, Constants.MaxLength.DeparturePoint);
                } else {
                    ret = validationService.ValidateAlphanumericSymbol(value, null, Constants.MaxLength.DeparturePoint);
                }
                // Null or invalid input leaves the old value stored. Raising PropertyChanged makes
                // the bound Entry read it back, which undoes the edit. Vibration waits for
                // isInitialized so that a value given during navigation does not buzz.
                if((value == null) || (ret == false)) {
                    // 振動
                    var duration = TimeSpan.FromMilliseconds(100);
                    if(isInitialized) {
                        Vibration.Vibrate(duration);
                    }
                    RaisePropertyChanged(nameof(DeparturePoint));
                } else {
                    SetProperty(ref this._departurePoint, value);
                    this.UpdateCandidates(value);
                }
            }
        }

        void UpdateCandidates(string text)
        {
            Candidates.Clear();
            if (!string.IsNullOrWhiteSpace(text))
            {
                // Only the typed text is uppercased, so "tok" matches entries beginning with
                // "TOK", compared as stored. At most the first 25 matches, in master-list order,
                // are shown.
                foreach (var result in DeparturePoints.Where(x => x.StartsWith(text.ToUpper())).Take(CountOfCandidates))
                {
                    Candidates.Add(result);
                }
            }
            // Blank or whitespace input leaves the list empty and hidden.
            this.ListViewVisible = Candidates.Any();
        }

        private static int CountOfCandidates { get; } = 25;

        private bool _listViewVisible;
        public bool ListViewVisible
        {
            get
            {
                return this._listViewVisible;
            }
            set
            {
                SetProperty(ref this._listViewVisible, value);
            }
        }

        public SuggestionPageViewModel(INavigationService navigationService,
                                        IMasterService masterService,
                                        IStringResourceService stringResourceService,
                                        IValidationService validationService)
        {
            this.navigationService = navigationService;
            this.masterService = masterService;
            this.stringResourceService = stringResourceService;
            this.validationService = validationService;
            if(Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var locale))
            {
                this.languageSetiing = (string)locale;
            } else {
                this.languageSetiing = "ja";
            }
            this.ItemSelectedCommand = new DelegateCommand<string>(ItemSelected);
            this.CompleteCommand = new DelegateCommand(CompleteAsync);
            this.AppearingPageCommand = new DelegateCommand<object>(AppearingPage);

            this.Candidates = new ObservableCollection<string>();
            this.DeparturePoints = masterService.GetDeparturePoint(this.languageSetiing);
            this.ListViewVisible = false;
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            if (parameters.TryGetValue<string>("departurePoint", out var departure))
            {
                // A value passed in is validated and fills the candidate list like typing, but the
                // list is hidden again right after.
                this.DeparturePoint = departure;
                this.ListViewVisible = false;
            }

            this.isInitialized = true;
        }
    }
}
