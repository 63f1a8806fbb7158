/*
 * Edits the basic personal fields of a customs declaration and only allows moving on once the
 * required ones are filled. OnNavigatingTo takes the declaration from the "customsDeclaration"
 * parameter or creates a new one. It copies the BasicInfo values through the validating setters
 * and matches the stored prefecture and occupation keys to master entries. Only then does it start
 * revalidating on every property change. Each text setter checks the input against a rule that
 * depends on the language; rejected input is not stored, the binding is refreshed and the phone
 * vibrates once setup has finished. Accepted values go straight into the shared BasicInfo object.
 * NavigationCommand is enabled through CanGoNext; it saves the declaration and opens the named
 * page, while the address search page receives the same declaration.
 */
using static RenteVan.Mobile.Constants;
using RenteVan.Mobile.Services;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenteVan.Mobile.ViewModels
{
    internal class BasicInfoPageViewModel : BindableBase, INavigatingAware, IDestructible
    {
        /// <summary>
        /// Passed between pages through navigation parameters; edits made here change this object
        /// in place.
        /// </summary>
        private Models.DeclarationInfo declaration;
        /// <summary>
        /// The same object as declaration.CustomsDeclaration.BasicInfo, so every accepted setter
        /// value lands directly in the declaration.
        /// </summary>
        private RenteVan.Models.BasicInfo _basicInfo;
        private string languageSetiing;
        /// <summary>
        /// Set to true at the end of OnNavigatingTo and back to false before opening the address
        /// search page; rejected input vibrates only while it is true.
        /// </summary>
        private bool isInitialized;
        private readonly INavigationService navigationService;
        private readonly IStringResourceService stringResourceService;
        private readonly IMasterService masterService;
        private readonly IDeclarationService declarationService;
        protected readonly IPageDialogService pageDialogService;
        private readonly IValidationService validationService;

        #region BasicInfo

        public RenteVan.Models.BasicInfo BasicInfo
        {
            get => _basicInfo;
            set => SetProperty(ref _basicInfo, value);
        }

        #endregion BasicInfo

        #region Prefecture

        public System.Collections.Generic.List<Models.PrefectureMaster> Prefectures
        {
            get;
            private set;
        }
        /// <summary>
        /// These backing fields only ever hold accepted input; rejected input leaves them
        /// unchanged.
        /// </summary>
        private string _passportNumber;
        private string _name;
        private string _city;
        private string _address;
        private string _telephone;
        private Models.PrefectureMaster _selectedPref;
        private Models.OccupationMaster _selectedOccupation;

        #endregion Prefecture

        #region Occupation

        public System.Collections.Generic.List<Models.OccupationMaster> Occupations
        {
            get;
            private set;
        }

        #endregion Occupation

        public BasicInfoPageViewModel(INavigationService navigationService, IMasterService masterService,
            IDeclarationService declarationService, IStringResourceService stringResourceService,
            IPageDialogService pageDialogService, IValidationService validationService)
        {
            this.navigationService = navigationService;
            this.masterService = masterService;
            this.declarationService = declarationService;
            this.stringResourceService = stringResourceService;
            this.pageDialogService = pageDialogService;
            this.validationService = validationService;

            if (Xamarin.Forms.Application.Current.Properties.TryGetValue(AppPropertiesKey.Language, out object value))
            {
                languageSetiing = (string)value;
            }
            else
            {
                languageSetiing = "ja";
            }

            // Both master lists are loaded once, in the language read above; OnNavigatingTo and
            // the pickers use them.
            Prefectures = masterService.GetPrefectureData(languageSetiing);
            Occupations = masterService.GetOccupationData(languageSetiing);

            // The command can run only while CanGoNext is true, which ValidateItem keeps up to
            // date, and not while a previous navigation is still running.
            NavigationCommand = CanGoNext.ToAsyncReactiveCommand<string>();
            NavigationCommand.Subscribe(async pageName =>
            {
                await NavigationAsync(pageName);
            });
            ShowPickerCommand = new DelegateCommand<object>(ShowPicker);
            ToAddressSearchPageCommand = new DelegateCommand(ToAddressSearchPageAsync);
            // Set at the start; ValidateItem later clears it to an empty string while the form is
            // incomplete.
            LabelNext = stringResourceService.GetStringResource(ResourceKey.ToolbarLabelNext, languageSetiing);
        }

        public string PassportNumber
        {
            get => _passportNumber;
            set
            {
                // A null value, or one failing the alphanumeric check with the passport maximum
                // length, keeps the previous value. The change notification then makes the binding
                // read back the kept text instead of the typed one.
                if (value == null || !validationService.ValidateAlphanumeric(value, null, Constants.MaxLength.PassportNumber))
                {
                    var vibrationTime = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(vibrationTime);
                    }
                    RaisePropertyChanged(nameof(PassportNumber));
                }
                else
                {
                    SetProperty(ref _passportNumber, value);
                    // Written through to the shared BasicInfo, so the declaration carries the
                    // value when it is saved at navigation.
                    BasicInfo.PassportNumber = value;
                }
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                bool validateStatus;

                // In Japanese mode the name is checked with the Japanese rule; in every other
                // language it is checked with the plain alphanumeric rule.
                if (languageSetiing.Equals("ja"))
                {
                    validateStatus = validationService.ValidateJapanese(value, null, Constants.MaxLength.Name);
                }
                else
                {
                    validateStatus = validationService.ValidateAlphanumeric(value, null, Constants.MaxLength.Name);
                }

                if (value == null || !validateStatus)
                {
                    var vibrationTime = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(vibrationTime);
                    }
                    RaisePropertyChanged(nameof(Name));
                }
                else
                {
                    SetProperty(ref _name, value);
                    BasicInfo.Name = value;
                }
            }
        }

        public string City
        {
            get => _city;
            set
            {
                bool validateStatus;

                if (languageSetiing.Equals("ja"))
                {
                    validateStatus = validationService.ValidateJapanese(value, null, Constants.MaxLength.City);
                }
                else
                {
                    // Outside Japanese, city text may also contain symbols, which Name does not
                    // allow.
                    validateStatus = validationService.ValidateAlphanumericSymbol(value, null, Constants.MaxLength.City);
                }

                if (value == null || !validateStatus)
                {
                    var vibrationTime = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(vibrationTime);
                    }
                    RaisePropertyChanged(nameof(City));
                }
                else
                {
                    SetProperty(ref _city, value);
                    BasicInfo.City = value;
                }
            }
        }

        public string Address
        {
            get => _address;
            set
            {
                bool validateStatus;

                if (languageSetiing.Equals("ja"))
                {
                    validateStatus = validationService.ValidateJapanese(value, null, Constants.MaxLength.Address);
                }
                else
                {
                    // Address uses the same rules as City, each with its own maximum length.
                    validateStatus = validationService.ValidateAlphanumericSymbol(value, null, Constants.MaxLength.Address);
                }

                if (value == null || !validateStatus)
                {
                    var vibrationTime = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(vibrationTime);
                    }
                    RaisePropertyChanged(nameof(Address));
                }
                else
                {
                    SetProperty(ref _address, value);
                    BasicInfo.Address = value;
                }
            }
        }

        public string Telephone
        {
            get => _telephone;
            set
            {
                // The telephone check gets the same maximum that ValidateItem enforces again
                // before enabling navigation.
                if (value == null || !validationService.ValidateTelephone(value, null, Constants.MaxLength.TelephoneNumber))
                {
                    var vibrationTime = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(vibrationTime);
                    }
                    RaisePropertyChanged(nameof(Telephone));
                }
                else
                {
                    SetProperty(ref _telephone, value);
                    BasicInfo.Telephone = value;
                }
            }
        }

        public Models.PrefectureMaster SelectedPref
        {
            get => _selectedPref;
            set
            {
                // A null value, for example when OnNavigatingTo finds no entry for the stored key,
                // keeps the previous selection and rewrites its code (null if there is none) into
                // BasicInfo.
                if (value == null)
                {
                    BasicInfo.Prefecture = _selectedPref?.Code;
                    return;
                }

                SetProperty(ref _selectedPref, value);
                BasicInfo.Prefecture = _selectedPref?.Code;
                if (_selectedPref != null)
                {
                    // The key is stored on the declaration so that OnNavigatingTo can find the
                    // same entry again. ValidateItem also runs here because the PropertyChanged
                    // handler is not yet attached during setup.
                    declaration.PrefectureKey = _selectedPref.Key;
                    ValidateItem();
                }
            }
        }

        public Models.OccupationMaster SelectedOccupation
        {
            get => _selectedOccupation;
            set
            {
                // Same null handling as SelectedPref: the previous occupation is kept and its code
                // is written back.
                if (value == null)
                {
                    BasicInfo.Occupation = _selectedOccupation?.Code;
                    return;
                }

                SetProperty(ref _selectedOccupation, value);
                BasicInfo.Occupation = _selectedOccupation?.Code;
                if (_selectedOccupation != null)
                {
                    declaration.OccupationKey = _selectedOccupation.Key;
                    ValidateItem();
                }
            }
        }

        #region ShowPicker
        public ICommand ShowPickerCommand { get; }
        /// <summary>
        /// Focusing a Picker opens its list, so a tap elsewhere can open the choice.
        /// </summary>
        private void ShowPicker(object param)
        {
            if (param is Picker picker)
            {
                picker.Focus();
            }
        }
        #endregion

        
        private string _labelNext;
        public string LabelNext
        {
            get => _labelNext;
            set => SetProperty(ref _labelNext, value);
        }

        #region NavigationCommand

        /// <summary>
        /// Decides whether NavigationCommand can run; it starts false and becomes true only once
        /// ValidateItem succeeds.
        /// </summary>
        public Reactive.Bindings.ReactivePropertySlim<bool> CanGoNext { get; } = new Reactive.Bindings.ReactivePropertySlim<bool>();
        public Reactive.Bindings.AsyncReactiveCommand<string> NavigationCommand { get; }

        private async Task NavigationAsync(string pageName)
        {
            var parameters = new NavigationParameters()
            {
                { "customsDeclaration", declaration }
            };

            // The declaration is saved through the service before navigating, and the same object
            // also goes along as a parameter.
            declarationService.UpdateCustomsDeclaration(declaration, true);

            // A relative route pushed onto the current stack; for example, language "en" and page
            // name "X" give "en.X".
            await navigationService.NavigateAsync(languageSetiing + "." + pageName, parameters);
        }

        private void ValidateItem()
        {
            // Requires non-blank passport number, name, occupation code and telephone, the
            // telephone within its maximum length, and at least one of prefecture, city or
            // address. So a form with only a prefecture chosen for the address part passes, while
            // an empty telephone or no occupation keeps the command disabled.
            if (
                BasicInfo != null &&
                !string.IsNullOrWhiteSpace(PassportNumber) &&
                !string.IsNullOrWhiteSpace(Name) &&
                !string.IsNullOrWhiteSpace(BasicInfo.Occupation) &&
                !string.IsNullOrWhiteSpace(Telephone) &&
                Telephone.Length >= 1 && Telephone.Length <= Constants.MaxLength.TelephoneNumber &&
                (!string.IsNullOrWhiteSpace(BasicInfo.Prefecture) ||
                 !string.IsNullOrWhiteSpace(City) ||
                 !string.IsNullOrWhiteSpace(Address))
                )
            {
                this.CanGoNext.Value = true;
                LabelNext = stringResourceService.GetStringResource(ResourceKey.ToolbarLabelNext, languageSetiing);
            }
            else
            {
                this.CanGoNext.Value = false;
                // The caption is cleared while the command is disabled.
                LabelNext = "";
            }
        }
        #endregion

        #region INavigatingAware

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            // Without the parameter a fresh declaration is created through the service.
            if (!parameters.TryGetValue("customsDeclaration", out declaration))
            {
                declaration = declarationService.CreateDeclaration();
            }

            // Makes sure BasicInfo exists before the setters below write into it.
            if (declaration.CustomsDeclaration.BasicInfo == null)
            {
                declaration.CustomsDeclaration.BasicInfo = new RenteVan.Models.BasicInfo();
            }

            BasicInfo = declaration.CustomsDeclaration.BasicInfo;
            // These go through the validating setters while isInitialized is false. Stored values
            // that pass are copied silently. Null or invalid ones, as in a new BasicInfo, leave
            // the fields unchanged without vibrating.
            PassportNumber = BasicInfo.PassportNumber;
            Name = BasicInfo.Name;
            Telephone = BasicInfo.Telephone;
            City = BasicInfo.City;
            Address = BasicInfo.Address;

            // Matching by key restores the earlier picker choices; when nothing matches, the
            // setter receives null and keeps the current selection.
            SelectedPref = Prefectures.FirstOrDefault(p => p.Key == declaration.PrefectureKey);
            SelectedOccupation = Occupations.FirstOrDefault(o => o.Key == declaration.OccupationKey);

            // Only from here on does rejected input vibrate and does any property change rerun
            // ValidateItem; the direct call sets the first CanGoNext value.
            isInitialized = true;
            PropertyChanged += OnPropertyChanged;
            ValidateItem();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every property change reruns the full check. ValidateItem sets LabelNext to the
            // value it already has, which raises no further event, so this does not recurse.
            ValidateItem();
        }

        public void Destroy()
        {
            // Removes the handler that OnNavigatingTo attached.
            PropertyChanged -= OnPropertyChanged;
        }
        #endregion

        #region ToAddressSearchPageCommand
        public ICommand ToAddressSearchPageCommand { get; }

        private async void ToAddressSearchPageAsync()
        {
            // For example, "en" gives "en.AddressSearchPage".
            string route = languageSetiing + ".AddressSearchPage";

            var parameters = new NavigationParameters()
            {
                { "customsDeclaration", declaration }
            };

            // Vibration stays off until OnNavigatingTo runs again and sets the flag back to true.
            isInitialized = false;
            // Opened without modal navigation or animation; the address page sends the declaration
            // back under the same "customsDeclaration" key.
            await navigationService.NavigateAsync(route, parameters, false, false);
        }
        #endregion
    }
}
