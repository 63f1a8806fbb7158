/*
 * Collects the arrival details for a customs declaration: the immigration date, the flight number
 * and the departure point. On navigation the page receives a declaration or creates one, and its
 * ImmigrationInfo becomes the bound model. Each valid edit is written straight into that model.
 * The page then subscribes to its own PropertyChanged so that every change reruns ValidateItem.
 * ValidateItem switches CanGoNext and the Next label, and NavigationCommand only runs while
 * CanGoNext is true. Moving on saves the declaration and passes it and a page number to the next
 * page. The departure point can also be picked on a suggestion page that returns it as a
 * parameter.
 */
using static RenteVan.Mobile.Constants;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using RenteVan.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenteVan.Mobile.ViewModels
{
    public class ImmigrationInfoPageViewModel : BindableBase, INavigatingAware, IDestructible
    {
        private DeclarationInfo declaration;
        private ImmigrationInfo _immigrationInfo;

        public ImmigrationInfo ImmigrationInfo
        {
            get { return _immigrationInfo; }
            set { SetProperty(ref _immigrationInfo, value); }
        }
        private string languageSetiing;
        /// <summary>
        /// False while OnNavigatingTo copies model values into the properties, so rejected initial
        /// values do not vibrate the device; true afterwards, so rejected user input does.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// Set once the date picker has been opened, which counts as a date having been chosen even
        /// if ImmigrationDate is still DateTime.MinValue.
        /// </summary>
        private bool selectedImmigrationDate;
        private readonly INavigationService navigationService;
        private readonly IDeclarationService declarationService;
        private readonly IStringResourceService stringResourceService;
        protected readonly IPageDialogService pageDialogService;
        private readonly IValidationService validationService;
        public ReactivePropertySlim<bool> CanGoNext { get; } = new ReactivePropertySlim<bool>(false);

        public ImmigrationInfoPageViewModel(INavigationService navigationService,
                                            IDeclarationService declarationService,
                                            IStringResourceService stringResourceService,
                                            IPageDialogService pageDialogService,
                                            IValidationService validationService)
        {
            this.navigationService = navigationService;
            this.declarationService = declarationService;
            this.stringResourceService = stringResourceService;
            this.pageDialogService = pageDialogService;
            this.validationService = validationService;

            if (Application.Current.Properties.TryGetValue(AppPropertiesKey.Language, out var language))
            {
                languageSetiing = (string)language;
            }
            else
            {
                languageSetiing = "ja";
            }

            // The command's CanExecute is bound to CanGoNext, so it is disabled whenever
            // ValidateItem sets CanGoNext to false.
            NavigationCommand = CanGoNext.ToAsyncReactiveCommand<string>();
            NavigationCommand.Subscribe(async pageName => await NavigationAsync(pageName));

            ToSuggestionPageCommand = new DelegateCommand(ToSuggestionPageAsync);

            ShowDatePickerCommand = new DelegateCommand<object>(ShowDatePicker);

            LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelNext, languageSetiing);
        }

        private string _flightNo;
        public string FlightNo
        {
            get { return _flightNo; }
            set
            {
                // Accepted values must be non-null and pass the alphanumeric check up to the
                // flight number length limit. They are stored both in the backing field and in the
                // model, so ImmigrationInfo must already be set.
                if (value != null && validationService.ValidateAlphanumeric(value, null, Constants.MaxLength.FlightNo))
                {
                    SetProperty(ref _flightNo, value);
                    ImmigrationInfo.FlightNo = value;
                }
                else
                {
                    var duration = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(duration);
                    }
                    // On rejection the field keeps its old value. Raising PropertyChanged for this
                    // property makes the bound Entry read the old value back, which undoes the
                    // typed character.
                    RaisePropertyChanged();
                }
            }
        }

        private string _departurePoint;
        public string DeparturePoint
        {
            get { return _departurePoint; }
            set
            {
                // Only the length is checked here, so any characters are allowed; null is rejected
                // like an over-long value.
                if (value != null && value.Length <= Constants.MaxLength.DeparturePoint)
                {
                    SetProperty(ref _departurePoint, value);
                    ImmigrationInfo.DeparturePoint = value;
                }
                else
                {
                    var duration = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(duration);
                    }
                    RaisePropertyChanged();
                }
            }
        }

        private string _labelNext;
        public string LabelNext
        {
            get { return _labelNext; }
            set { SetProperty(ref _labelNext, value); }
        }

        public AsyncReactiveCommand<string> NavigationCommand { get; }

        /// <summary>
        /// Saves the declaration, then navigates to the page name prefixed with the language code,
        /// e.g. "ja" and "X" give "ja.X". The declaration and pageNumber 1 are passed along.
        /// </summary>
        private async Task NavigationAsync(string pageName)
        {
            var navigationParameters = new NavigationParameters
            {
                { "customsDeclaration", declaration },
                { "pageNumber", 1 },
            };

            declarationService.UpdateCustomsDeclaration(declaration, true);
            await navigationService.NavigateAsync($"{languageSetiing}.{pageName}", navigationParameters);
        }

        /// <summary>
        /// Next is enabled only when a date is set or the picker was opened and both text fields
        /// are non-blank. Setting LabelNext raises PropertyChanged, which calls this method again.
        /// That second pass stops because SetProperty raises only when the value changes.
        /// </summary>
        private void ValidateItem()
        {
            // 入国日選択
            if (ImmigrationInfo != null && (ImmigrationInfo.ImmigrationDate.Equals(DateTime.MinValue) == false || selectedImmigrationDate == true))
            {
                //便名
                //出発地
                if (string.IsNullOrWhiteSpace(FlightNo) == false
                    && string.IsNullOrWhiteSpace(DeparturePoint) == false)
                {
                    CanGoNext.Value = true;
                    LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelNext, languageSetiing);
                }
                else
                {
                    CanGoNext.Value = false;
                    LabelNext = "";
                }
            }
            else
            {
                CanGoNext.Value = false;
                LabelNext = "";
            }
        }

        public ICommand ShowDatePickerCommand { get; }
        /// <summary>
        /// The parameter is the picker control itself; focusing it opens the picker, and the flag
        /// is set even if the parameter is not an EGDatePicker.
        /// </summary>
        private void ShowDatePicker(object param)
        {
            if (param is EGDatePicker datePicker)
            {
                datePicker.Focus();
            }
            selectedImmigrationDate = true;
            ValidateItem();
        }

        public ICommand ToSuggestionPageCommand { get; }
        /// <summary>
        /// Passes the current departure point so the suggestion page can start from it. It
        /// navigates non-modally and without animation, and the chosen value comes back as the
        /// departurePoint parameter in OnNavigatingTo.
        /// </summary>
        private async void ToSuggestionPageAsync()
        {
            var uri = $"{languageSetiing}.SuggestionPage";
            var navigationParameters = new NavigationParameters
            {
                { "departurePoint", DeparturePoint },
            };
            await navigationService.NavigateAsync(uri, navigationParameters, false, false);
        }

        /// <summary>
        /// Because of the &amp;&amp; short-circuit, a declaration already held from an earlier
        /// visit is kept and the parameter is not read again. Only when neither exists is a new
        /// declaration created and registered with the service.
        /// </summary>
        public void OnNavigatingTo(NavigationParameters parameters)
        {
            // データ生成
            if (declaration == null && parameters.TryGetValue("customsDeclaration", out declaration) == false)
            {
                declaration = declarationService.CreateDeclaration();
                declarationService.AddCustomsDeclaration(declaration, false);
            }

            // Makes sure the nested model exists before the property setters write into it.
            if (declaration.CustomsDeclaration.ImmigrationInfo == null)
            {
                declaration.CustomsDeclaration.ImmigrationInfo = new ImmigrationInfo();
            }

            // An unset date defaults to the current time, so the date condition in ValidateItem
            // normally passes on first display.
            if (declaration.CustomsDeclaration.ImmigrationInfo.ImmigrationDate == DateTime.MinValue)
            {
                declaration.CustomsDeclaration.ImmigrationInfo.ImmigrationDate = DateTime.Now;
            }

            ImmigrationInfo = declaration.CustomsDeclaration.ImmigrationInfo;

            isInitialized = false;
            // A null FlightNo in the model is rejected by the setter, which then leaves the
            // backing field as it was.
            FlightNo = ImmigrationInfo.FlightNo;

            //出発国の読み込み
            if (parameters.TryGetValue("departurePoint", out string departurePoint))
            {
                // A value returned from the suggestion page takes priority over the one stored in
                // the model.
                DeparturePoint = departurePoint;
            }
            else
            {
                DeparturePoint = ImmigrationInfo.DeparturePoint;
            }

            isInitialized = true;

            // 変更通知イベント登録
            this.PropertyChanged += OnPropertyChanged;

            // Runs once after all fields are loaded; later runs come from the PropertyChanged
            // handler registered just above.
            ValidateItem();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ValidateItem();
        }

        /// <summary>
        /// Detaches the handler added in OnNavigatingTo when Prism destroys the page, so the view
        /// model no longer reacts to its own property changes.
        /// </summary>
        public void Destroy()
        {
            // 変更通知登録解除
            this.PropertyChanged -= OnPropertyChanged;
        }
    }
}
