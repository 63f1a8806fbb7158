/*
 * Shows a finished customs declaration as a QR code, with the holder's name, immigration date and
 * last update time. The constructor fixes the language (stored app setting, else "ja"), the
 * guidance web page and the toolbar label. OnNavigatingTo takes the declaration on first entry,
 * saves it, stamps its version and language code, and drops blank other-article rows. It then
 * encodes the declaration with the RSA public key and turns the result into a Base64 string for
 * the barcode. NavigationAsync leaves the page after saving the declaration as no longer new, and
 * on a first exit may offer to start a family member's declaration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;
using RenteVan.Models;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using RenteVan.QRCode.Util;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using ZXing.Common;
using ZXing.QrCode;

namespace RenteVan.Mobile.ViewModels
{
    public class QRCodePageViewModel : BindableBase, INavigatingAware
    {
        /// <summary>
        /// The declaration on show. It is set on the first OnNavigatingTo, replaced by the stored
        /// copy with the same Id, and read again by NavigationAsync.
        /// </summary>
        DeclarationInfo declaration;
        string _labelComplete;
        public string LabelComplete
        {
            get
            {
                return this._labelComplete;
            }
            set
            {
                SetProperty(ref this._labelComplete, value);
            }
        }

        string _name;
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                SetProperty(ref this._name, value);
            }
        }
        DateTime _immigrationDate;
        public DateTime ImmigrationDate
        {
            get
            {
                return this._immigrationDate;
            }
            set
            {
                SetProperty(ref this._immigrationDate, value);
            }
        }
        string _barcodeValue;
        public string BarcodeValue
        {
            get
            {
                return this._barcodeValue;
            }
            set
            {
                SetProperty(ref this._barcodeValue, value);
            }
        }

        EncodingOptions _barcodeOptions;

        public EncodingOptions BarcodeOptions
        {
            get
            {
                return this._barcodeOptions;
            }
            set
            {
                SetProperty(ref this._barcodeOptions, value);
            }
        }

        public ReactivePropertySlim<Xamarin.Forms.WebViewSource> WebSource { get; } = new ReactivePropertySlim<Xamarin.Forms.WebViewSource>();

        public ReactivePropertySlim<string> Detail { get; } = new ReactivePropertySlim<string>();

        public ICommand NavigationCommand { get; }

        INavigationService navigationService;
        IDeclarationService declarationService;
        IRSACryptService rsaCryptService;
        IStringResourceService stringResourceService;
        protected readonly IPageDialogService pageDialogService;
        IMasterService masterService;
        readonly IBaseUrl baseUrlService;
        /// <summary>
        /// Language code from the app properties, defaulting to "ja". It selects string resources,
        /// forms the "ja/..." URL prefixes and is part of the page names used for navigation.
        /// </summary>
        string languageSetiing;

        public QRCodePageViewModel(INavigationService navigationService,
                                    IDeclarationService declarationService,
                                    IRSACryptService rsaCryptService,
                                    IStringResourceService stringResourceService,
                                    IPageDialogService pageDialogService,
                                    IMasterService masterService,
                                    IBaseUrl baseUrlService)
        {
            this.navigationService = navigationService;
            this.declarationService = declarationService;
            this.rsaCryptService = rsaCryptService;
            this.stringResourceService = stringResourceService;
            this.pageDialogService = pageDialogService;
            this.masterService = masterService;
            this.baseUrlService = baseUrlService;
            if(Xamarin.Forms.Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var locale))
            {
                this.languageSetiing = (string)locale;
            } else {
                this.languageSetiing = "ja";
            }

            NavigationCommand = new DelegateCommand<string>(this.NavigationAsync);

            // Loads the localized guidance page, for example the base URL combined with
            // "ja/Guidance/index.html".
            WebSource.Value = new Xamarin.Forms.UrlWebViewSource
            {
                Url = System.IO.Path.Combine(baseUrlService.Get(), this.languageSetiing + "/Guidance/index.html")
            };

            this.LabelComplete = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelComplete, this.languageSetiing);
        }

        /// <summary>
        /// Returns false when the declaration, its customs part or its immigration info is null.
        /// Otherwise it returns true if either of the first two fellow-passenger counts is above
        /// zero or the under-6 count is nonzero.
        /// </summary>
        bool HasFamily() => this.declaration?.CustomsDeclaration?.ImmigrationInfo == null
            ? false
            : this.declaration.CustomsDeclaration.ImmigrationInfo.FellowPassengerO20 > 0
                || this.declaration.CustomsDeclaration.ImmigrationInfo.FellowPassenger6to19 > 0
                || this.declaration.CustomsDeclaration.ImmigrationInfo.FellowPassengerU6 != 0;

        async void NavigationAsync(string pageName)
        {
            // IsNew is read before it is cleared and saved. Because the saved copy is no longer
            // new, the family prompt below appears only on the first exit, whichever answer is
            // given.
            var isNew = this.declaration.IsNew;

            this.declaration.IsNew = false;

            this.declarationService.UpdateCustomsDeclaration(declaration, true);

            // The family prompt is shown only for a declaration leaving this page for the first
            // time that lists fellow passengers.
            if(isNew && HasFamily()) {
                var message = this.stringResourceService.GetStringResource(Constants.ResourceKey.RegisterFamilyDialogMessage, this.languageSetiing);
                var yes = this.stringResourceService.GetStringResource(Constants.ResourceKey.RegisterFamilyDialogYes, this.languageSetiing);
                var no = this.stringResourceService.GetStringResource(Constants.ResourceKey.RegisterFamilyDialogNo, this.languageSetiing);                

                var result = await this.pageDialogService.DisplayAlertAsync(string.Empty, message, yes, no);
                if(result) {
                    // A "yes" creates a new declaration from the current one. The app then starts
                    // over at an absolute URI (leading slash), with FilerPage under it and
                    // BasicInfoPage on top, and passes the new declaration. The return skips the
                    // normal navigation below.
                    var newDeclaration = this.declarationService.AddFamilyDeclaration(declaration);
                    var parameters = new NavigationParameters
                    {
                        { "customsDeclaration", newDeclaration }
                    };

                    await this.navigationService.NavigateAsync("/NavigationPageEx/" + this.languageSetiing + ".FilerPage/" + this.languageSetiing + ".BasicInfoPage", parameters);
                    return;
                }
            }
            // Without a target page the stack is reset to the filer list for the current language,
            // for example "/NavigationPageEx/ja.FilerPage".
            if (String.IsNullOrEmpty(pageName))
            {
                pageName = "/NavigationPageEx/" + this.languageSetiing + ".FilerPage";
            }
            await this.navigationService.NavigateAsync(pageName);
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            // The declaration is taken only on the first entry, so coming back to this page keeps
            // it. When no "customsDeclaration" parameter is passed, filled-in sample data is used
            // instead.
            if (this.declaration == null)
            {
                if (!parameters.TryGetValue<DeclarationInfo>("customsDeclaration", out this.declaration))
                {
                    // For Test
                    this.declaration = new DeclarationInfo()
                    {
                        CustomsDeclaration = TestData.GetDummyMaxData()
                    };
                }
            }

            // The declaration is saved before the version, language and article changes below,
            // which are made on this in-memory object.
            declarationService.UpdateCustomsDeclaration(this.declaration, true);

            if (this.declaration?.CustomsDeclaration != null)
            {
                this.declaration.CustomsDeclaration.Version = Constants.VersionInfo;
                // Looks for the master-language entry whose app code equals the current setting
                // and stores that entry's Code in the declaration.
                var language = this.masterService.GetLanguageData(this.languageSetiing)
                    .FirstOrDefault(lang => lang.GetAppLangCode() == this.languageSetiing);
                this.declaration.CustomsDeclaration.Language = language.Code;
                // Other-article rows without a code are removed so that they are not encoded into
                // the QR payload.
                this.declaration?.CustomsDeclaration?.OtherArticles.RemoveAll(article => string.IsNullOrWhiteSpace(article.Code));
            }

            // QRコードに変換
            var stringQR = System.Convert.ToBase64String(ProtoBufEncoder.Encode(this.declaration.CustomsDeclaration, this.rsaCryptService.GetPublicKey()));
            // The string is encoded here with error-correction level L and UTF-8 only to learn the
            // QR version it needs. Only code.Version is used.
            var code = ZXing.QrCode.Internal.Encoder.encode(stringQR, ZXing.QrCode.Internal.ErrorCorrectionLevel.L, new Dictionary<ZXing.EncodeHintType, object>()
            {
                { ZXing.EncodeHintType.CHARACTER_SET, "UTF-8" }
            });

            // The image is sized at 4 pixels per module with no margin. A version 1 symbol has 21
            // modules per side, so it gives an 84 by 84 image; version 10 has 57 modules and gives
            // 228.
            var options = new QrCodeEncodingOptions
            {
                Width = code.Version.DimensionForVersion * 4,
                Height = code.Version.DimensionForVersion * 4,
                // Necessary for usage of Japanses letters
                CharacterSet = "UTF-8",
                Margin = 0
            };
            this.BarcodeOptions = options;

            // The on-screen fields are read from the stored copy found by Id, not from the object
            // that was just encoded.
            this.declaration = this.declarationService.GetCustomsDeclarations().FirstOrDefault(d => d.Id == declaration.Id);
            // An empty or missing basic-info name is shown as "No Name".
            this.Name = string.IsNullOrEmpty(this.declaration.CustomsDeclaration?.BasicInfo?.Name)
                ? "No Name"
                : this.declaration.CustomsDeclaration.BasicInfo.Name;
            this.ImmigrationDate = declaration.CustomsDeclaration?.ImmigrationInfo?.ImmigrationDate ?? default(DateTime);

            var dateFormat = this.stringResourceService.GetStringResource(Constants.ResourceKey.DateFormat, languageSetiing);
            var datetimeFormat = this.stringResourceService.GetStringResource(Constants.ResourceKey.DatetimeFormat, languageSetiing);
            var immigrationDateText = this.stringResourceService.GetStringResource(Constants.ResourceKey.ImmigrationDate, languageSetiing);
            var updateDatetimeText = this.stringResourceService.GetStringResource(Constants.ResourceKey.UpdateDatetime, languageSetiing);

            // The date is null when the customs part or the immigration info is missing. An unset
            // date equals DateTime.MinValue and formats to the same text, so both cases are shown
            // as "-".
            var immigrationDate = this.declaration.CustomsDeclaration?.ImmigrationInfo?.ImmigrationDate.ToString(dateFormat);
            immigrationDate = (string.IsNullOrEmpty(immigrationDate) || immigrationDate.Equals(DateTime.MinValue.ToString(dateFormat)))
                        ? "-"
                        : immigrationDate;

            // The update time is converted to UTC before formatting. A missing customs part yields
            // null, which string.Format renders as empty text.
            var displayUpdateDatetime = this.declaration.CustomsDeclaration?.UpdateTime.ToUniversalTime().ToString(datetimeFormat);

            this.Detail.Value = string.Format("{0} : {1}  {2} : {3}", immigrationDateText, immigrationDate, updateDatetimeText, displayUpdateDatetime);
            // The barcode text is set last, after BarcodeOptions, and carries the Base64 payload
            // built before the stored copy was read.
            this.BarcodeValue = stringQR;
        }
    }
}
