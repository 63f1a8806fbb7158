/*
 * Lets the user look up an address by a seven-character postal code and hands the chosen address
 * back to the previous page inside the declaration it was given. The constructor reads the saved
 * language, defaulting to "ja", and starts loading the address master list in the background.
 * OnNavigatingTo must then supply the "customsDeclaration" parameter. Each PostalCodeText
 * assignment rebuilds ViewList from the entries whose postal code matches exactly. Picking an
 * entry splits its text on spaces into the declaration's prefecture, city and address, then goes
 * back with it; the back command goes back with the declaration unchanged.
 */
using static RenteVan.Mobile.Constants;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Resources.Languages;
using RenteVan.Mobile.Services;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenteVan.Mobile.ViewModels
{
    public class AddressSearchPageViewModel : BindableBase, INavigatingAware
    {
        /// <summary>
        /// Replaced by the declaration passed in OnNavigatingTo; this initial instance only lives
        /// until then.
        /// </summary>
        private DeclarationInfo _declaration = new DeclarationInfo();
        private readonly INavigationService navigationService;
        private readonly IMasterService masterService;

        private bool _listViewVisible = true;
        public ObservableCollection<string> ViewList => _listAddressView;
        private ObservableCollection<string> _listAddressView = new ObservableCollection<string>();
        /// <summary>
        /// Stays null until the background load in GetAddressMaster finishes, and stays null if
        /// that load throws.
        /// </summary>
        private List<AddressMaster> _listAddressMaster;
        
        public bool ListViewVisible
        {
            get => _listViewVisible;
            set => SetProperty(ref _listViewVisible, value);
        }

        private List<AddressMaster> AddressMasterList
        {
            get => _listAddressMaster;
            set => _listAddressMaster = value;
        }

        public AddressSearchPageViewModel(INavigationService navigationService, IMasterService masterService)
        {
            this.navigationService = navigationService;
            this.masterService = masterService;

            GoBackCommand = new DelegateCommand(GoBackAsync);
            ItemSelectedCommand = new DelegateCommand<string>(ItemSelectedAsync);
            AppearingPageCommand = new DelegateCommand<object>(AppearingPage);

            // The language is read once here and later selects which prefecture list
            // GetPrefectureCode searches by name.
            if (Application.Current.Properties.TryGetValue(AppPropertiesKey.Language, out object value))
            {
                languageSetiing = (string)value;
            }
            else
            {
                languageSetiing = "ja";
            }
            // Not awaited, so the constructor returns before the list is loaded and postal codes
            // typed in that time find nothing.
            GetAddressMaster();
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            // Without this parameter the page has no declaration to fill or hand back, so
            // navigating here fails with an exception.
            if (!parameters.TryGetValue("customsDeclaration", out _declaration))
            {
                throw new ArgumentNullException(nameof(_declaration));
            }
        }

        public ICommand AppearingPageCommand { get; }

        /// <summary>
        /// 表示時に郵便番号の入力欄へフォーカスする
        /// </summary>
        void AppearingPage(object param)
        {
            if (param is Entry entry)
            {
                entry.Focus();
            }
        }

        #region GoBackCommand

        public ICommand GoBackCommand { get; }

        private async void GoBackAsync()
        {
            NavigationParameters parameters = new NavigationParameters()
            {
                { "customsDeclaration", _declaration }
            };
            // Hands back the declaration exactly as received, without modal navigation and without
            // animation.
            await navigationService.GoBackAsync(parameters, false, false);
        }
        #endregion

        private async void GetAddressMaster()
        {
            try
            {
                // The master service call runs on a worker thread so that building the page does
                // not wait for it.
                await Task.Run(() =>
                {
                    AddressMasterList = masterService.GetAddress();
                });
            }
            catch (Exception e)
            {
                // Failures are only written to the console and leave the list null.
                Console.WriteLine(e.Message);
            }
        }

        #region PostalCodeText
        private string _textPostalCode = string.Empty;
        public string PostalCodeText
        {
            get => _textPostalCode;
            // The typed text is not stored; each assignment only rebuilds the candidate list.
            set => UpdateCandidates(value);
        }

        private void UpdateCandidates(string text)
        {
            // Cleared first so that old matches disappear even when the new text is incomplete.
            _listAddressView.Clear();
            // Until the master list has loaded (or when it failed to load) nothing is found.
            if (_listAddressMaster != null && !string.IsNullOrEmpty(text) && text.Length == 7)
            {
                // Only exact matches count: "1000001" lists every entry whose PostalCode equals
                // it, while a six-character prefix or an eight-character "100-0001" lists nothing.
                foreach (var mItem in _listAddressMaster.FindAll(x => x.PostalCode.Equals(text)))
                {
                    // ItemSelectedAsync later splits this ToString text on spaces, so its layout
                    // decides which fields get filled.
                    _listAddressView.Add(mItem.ToString());
                }
            }
        }
        #endregion

        #region ItemSelectedCommand

        public ICommand ItemSelectedCommand { get; }

        /// <summary>
        /// Language code read in the constructor, used to pick the prefecture list for the name
        /// lookup.
        /// </summary>
        private string languageSetiing;


        // 選択された詳細住所をベーシック情報画面にパスする
        private async void ItemSelectedAsync(string selectedItem)
        {
            // Worked example: a four-token item "P C A X" takes the prefecture from P, the city C
            // and the address A. With three tokens the address stays empty. With one token
            // everything is cleared, including PrefectureKey, which is set to 0.
            string[] cities = selectedItem.Split(' ');
            if (cities != null)
            {
                // A first token that matches no prefecture name also yields null, which clears
                // both the prefecture key and the code.
                PrefectureMaster pm = cities.Length > 1 ? GetPrefectureCode(cities[0]) : null;
                _declaration.PrefectureKey = pm == null ? 0 : pm.Key;
                _declaration.CustomsDeclaration.BasicInfo.Prefecture = pm == null ?  string.Empty: pm.Code;
                _declaration.CustomsDeclaration.BasicInfo.City = cities.Length > 2 ?
                    cities[1] : string.Empty;
                _declaration.CustomsDeclaration.BasicInfo.Address = cities.Length > 3 ?
                    cities[2] : string.Empty;
            }

            NavigationParameters parameters = new NavigationParameters()
            {
                { "customsDeclaration", _declaration }
            };
            // Uses the same parameter key as GoBackAsync, but the declaration now carries the
            // selected address.
            await navigationService.GoBackAsync(parameters, false, false);
        }
        #endregion

        #region PrefectureCode
        private PrefectureMaster GetPrefectureCode(string name)
        {
            // Asks the master service for the prefecture list in the current language on each call
            // and matches the display name exactly; Find gives null when nothing matches.
            return masterService.GetPrefectureData(languageSetiing).Find(x => x.Name.Equals(name));
        }
        #endregion
    }
}
