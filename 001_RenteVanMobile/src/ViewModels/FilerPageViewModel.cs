/*
 * Drives the declaration list screen: loads the stored customs declarations into ListItems on each
 * arrival, and for a tapped entry offers delete, edit, copy, add-family and issue through an
 * action sheet. Edit, copy and family all go through CorrectDeclaration, which may trim the texts
 * to the allowed characters for the language, save, and then opens the basic-info page with the
 * declaration. Issue is enabled only when IsIssuable finds the declaration complete and its texts
 * valid. The declarations field is replaced with each list refresh and is what item taps are
 * resolved against, so the list must be loaded before a tap can do anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using RenteVan.Models;
using RenteVan.Mobile.Extensions;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using Prism.Commands;
using Prism.Common;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;

namespace RenteVan.Mobile.ViewModels
{
    /// <summary>
    /// ファイラー画面の処理
    /// </summary>
    internal class FilerPageViewModel : BindableBase, INavigatedAware, IDestructible
    {
        /// <summary>
        /// Display rows only; each row keeps the declaration id so a tap can be mapped back to the
        /// full record in declarations.
        /// </summary>
        public ObservableCollection<ListItem> ListItems { get; private set; }

        /// <summary>
        /// Holds the reactive command subscriptions made in the constructor; released in Destroy.
        /// </summary>
        private CompositeDisposable _disposables = new CompositeDisposable();

        private readonly INavigationService navigationService;

        private readonly IDeclarationService declarationService;

        private readonly IStringResourceService stringResourceService;

        protected readonly IPageDialogService pageDialogService;

        private readonly IValidationService validationService;

        private readonly IDecisionTableService decisionTableService;

        private readonly IApplicationProvider applicationProvider;
        
        /// <summary>
        /// Snapshot taken at the last list refresh; DisplayActionSheetAsync resolves taps against
        /// it, so a row not present here is ignored.
        /// </summary>
        private List<DeclarationInfo> declarations;
        private string languageSetiing;

        /// <summary>
        /// 新規入力ボタン用 ボタンのラベル
        /// </summary>
        string _labelNew;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="applicationProvider"></param>
        /// <param name="declarationService"></param>
        /// <param name="stringResourceService"></param>
        /// <param name="pageDialogService"></param>
        /// <param name="validationService"></param>
        /// <param name="decisionTableService"></param>
        public FilerPageViewModel(INavigationService navigationService, IApplicationProvider applicationProvider, IDeclarationService declarationService, IStringResourceService stringResourceService, IPageDialogService pageDialogService, IValidationService validationService, IDecisionTableService decisionTableService)
        {
            this.navigationService = navigationService;
            this.applicationProvider = applicationProvider;
            this.declarationService = declarationService;
            this.stringResourceService = stringResourceService;
            this.pageDialogService = pageDialogService;
            this.validationService = validationService;
            this.decisionTableService = decisionTableService;

            // The language from the application properties selects resource strings, validation
            // rules and the page-name prefix; Japanese is used when none is stored.
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var value))
            {
                this.languageSetiing = (string)value;
            }
            else
            {
                this.languageSetiing = Constants.LanguageKind.Japanese;
            }

            ListItems = new ObservableCollection<ListItem>();

            NavigationCommand = new DelegateCommand<string>(this.NavigationAsync);
            ItemSelectedCommand = new DelegateCommand<ListItem>(this.DisplayActionSheetAsync);
            ShowMenuCommand.Subscribe(async _ =>
            {
                await navigationService.NavigateAsync(this.languageSetiing + "." + Constants.PageName.MenuPage);
            }).AddTo(_disposables);

            // New entry opens the basic-info page without a customs declaration parameter, unlike
            // edit, copy and family.
            NewCommand.Subscribe(async _ =>
            {
                await navigationService.NavigateAsync(this.languageSetiing + "." + Constants.PageName.BasicInfoPage);
            }).AddTo(_disposables);
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Destroy()
        {
            // Disposing the container ends both command subscriptions.
            _disposables.Dispose();
        }

        /// <summary>
        /// 新規入力ボタン用 ボタンのラベル
        /// </summary>
        public string LabelNew
        {
            get { return _labelNew; }
            set { SetProperty(ref _labelNew, value); }
        }

        private bool _isEmpty = true;

        /// <summary>
        /// Starts true and is recomputed at the end of every list refresh.
        /// </summary>
        public bool IsEmpty
        {
            get { return _isEmpty; }
            set { SetProperty(ref _isEmpty, value); }
        }


        /// <summary>
        /// 新規入力ボタン用 ボタンタップコマンド
        /// </summary>
        public AsyncReactiveCommand NewCommand { get; } = new AsyncReactiveCommand();

        /// <summary>
        /// メニュー表示ボタン用 ボタンタップコマンド
        /// </summary>
        public AsyncReactiveCommand ShowMenuCommand { get; } = new AsyncReactiveCommand();

        public ICommand NavigationCommand { get; }

        /// <summary>
        /// Prefixes the given page name with the language and a dot, the same naming used for every
        /// navigation here.
        /// </summary>
        private async void NavigationAsync(string pageName)
        {
            await this.navigationService.NavigateAsync(this.languageSetiing + "." + pageName);
        }

        public ICommand ItemSelectedCommand { get; }

        /// <summary>
        /// Resolves the tapped row to its declaration, runs the version step when needed, shows the
        /// action sheet and acts on the chosen label. A dismissed sheet or any label matching no
        /// case falls through every branch and does nothing.
        /// </summary>
        private async void DisplayActionSheetAsync(ListItem item)
        {
            // A row whose id is no longer in the snapshot is ignored.
            var declaration = this.declarations.FirstOrDefault(d => d.Id == item.DeclarationId);
            if (declaration == null)
            {
                return;
            }

            //一覧から選んだ子時に　旧バージョンの場合に　メッセージを出す
            if (declaration.CustomsDeclaration?.Version != Constants.VersionInfo)
            {
                //修正処理を行う
                this.declarationService.MigrateVersion103to104(this.declarations, item.DeclarationId);

                //一覧から選ばれた時　旧データを使って申告書作成しようとするときに
                //データ互換はしていますが　最初の査証免除国を取る部分が
                //疑問データによって
                //不具合を起こさないために　メッセージを表示し、
                //旧データを削除したのと同様のロジックで　使うようのしています。

                string confirmDialogTitle = this.stringResourceService.GetStringResource(Constants.ResourceKey.VersionConfirmDialogTitle, this.languageSetiing);
                // When the stored version differs from the current one, the migration runs on the
                // loaded list for this id first, and this alert, which has only a close button,
                // merely informs the user before the sheet appears.
                string confirmDialogMessage = this.stringResourceService.GetStringResource(Constants.ResourceKey.VersionConfirmDialogMessage, this.languageSetiing);
                string closeText = this.stringResourceService.GetStringResource(Constants.ResourceKey.DialogClose, this.languageSetiing);
                await this.pageDialogService.DisplayAlertAsync(confirmDialogTitle, confirmDialogMessage, closeText);
            }

            // These strings are both the button captions and the values compared against the
            // sheet's result below, so each branch is chosen by matching text.
            var actionSheetCancel = this.stringResourceService.GetStringResource(Constants.ResourceKey.ActionSheetCancel, this.languageSetiing);
            var actionSheetDelete = this.stringResourceService.GetStringResource(Constants.ResourceKey.ActionSheetDelete, this.languageSetiing);
            var actionSheetEdit = this.stringResourceService.GetStringResource(Constants.ResourceKey.ActionSheetCorrection, this.languageSetiing);
            var actionSheetCopy = this.stringResourceService.GetStringResource(Constants.ResourceKey.ActionSheetCopy, this.languageSetiing);
            var actionSheetFamily = this.stringResourceService.GetStringResource(Constants.ResourceKey.ActionSheetFamily, this.languageSetiing);
            var actionSheetIssue = this.stringResourceService.GetStringResource(Constants.ResourceKey.ActionSheetIssue, this.languageSetiing);

            // The sheet is shown on the top page found by GetCurrentPage and titled with the
            // holder's name. Edit, copy and family are always enabled; issue is enabled only when
            // IsIssuable passes.
            var selected = await this.GetCurrentPage().DisplayActionSheetEx(
                declaration.CustomsDeclaration?.BasicInfo?.Name,
                actionSheetCancel,
                actionSheetDelete,
                new ActionSheetButton(actionSheetEdit, true),
                new ActionSheetButton(actionSheetCopy, true),
                new ActionSheetButton(actionSheetFamily, true),
                new ActionSheetButton(actionSheetIssue, IsIssuable(declaration.CustomsDeclaration)));

            // Delete asks for confirmation, then deletes with save and rebuilds the list so the
            // row disappears.
            if (selected == actionSheetDelete)
            {
                var deleteConfirmDialogTitle = this.stringResourceService.GetStringResource(Constants.ResourceKey.DeleteConfirmDialogTitle, this.languageSetiing);
                var deleteConfirmDialogMessage = this.stringResourceService.GetStringResource(Constants.ResourceKey.DeleteConfirmDialogMessage, this.languageSetiing);
                var deleteConfirmDialogYes = this.stringResourceService.GetStringResource(Constants.ResourceKey.DeleteConfirmDialogYes, this.languageSetiing);
                var deleteConfirmDialogNo = this.stringResourceService.GetStringResource(Constants.ResourceKey.DeleteConfirmDialogNo, this.languageSetiing);

                if (await this.pageDialogService.DisplayAlertAsync(deleteConfirmDialogTitle, deleteConfirmDialogMessage, deleteConfirmDialogYes, deleteConfirmDialogNo))
                {
                    declarationService.DeleteCustomsDeclaration(declaration, save:true);
                    this.UpdateItemList();
                }
            }

            // Edit asks for confirmation and then opens the existing declaration itself.
            if (selected == actionSheetEdit)
            {
                var editConfirmDialogTitle = this.stringResourceService.GetStringResource(Constants.ResourceKey.EditConfirmDialogTitle, this.languageSetiing);
                var editConfirmDialogMessage = this.stringResourceService.GetStringResource(Constants.ResourceKey.EditConfirmDialogMessage, this.languageSetiing);
                var editConfirmDialogYes = this.stringResourceService.GetStringResource(Constants.ResourceKey.EditConfirmDialogYes, this.languageSetiing);
                var editConfirmDialogNo = this.stringResourceService.GetStringResource(Constants.ResourceKey.EditConfirmDialogNo, this.languageSetiing);
                if (await this.pageDialogService.DisplayAlertAsync(editConfirmDialogTitle, editConfirmDialogMessage, editConfirmDialogYes, editConfirmDialogNo))
                {
                    this.CorrectDeclaration(declaration);
                }
            }

            // Copy makes a new declaration through the service and opens that one, so the original
            // stays unchanged.
            if (selected == actionSheetCopy)
            {
                var newDeclaration = declarationService.CopyDeclaration(declaration);
                this.CorrectDeclaration(newDeclaration);
            }

            // Family creates a new related declaration through the service and opens it in the
            // same edit flow.
            if (selected == actionSheetFamily)
            {
                var newDeclaration = declarationService.AddFamilyDeclaration(declaration);
                this.CorrectDeclaration(newDeclaration);
            }

            // Issue goes to the confirmation page with the declaration.
            if (selected == actionSheetIssue)
            {
                this.NavigateQRCodePageAsync(declaration);
            }
        }

        /// <summary>
        /// Shared entry into the edit flow: when the texts fail the character check for the
        /// language they are trimmed and saved first, then the basic-info page opens with the
        /// declaration as parameter.
        /// </summary>
        private async void CorrectDeclaration(DeclarationInfo declaration)
        {
             // かんたん入国でデータ規約の大文字小文字が無視される為、規約に合わせたデータに置き換える
             if(!this.CheckCharacter(declaration.CustomsDeclaration))
            {
                // In Japanese mode the trim step returns at once, so a failing declaration is
                // passed on unchanged.
                this.TrimDeclarationData(declaration);
            }

            // 遷移先で使用するデータ
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("customsDeclaration", declaration);

            await this.navigationService.NavigateAsync(this.languageSetiing + "." + Constants.PageName.BasicInfoPage, navigationParameters);
        }

        /// <summary>
        /// Issuing only navigates to the confirmation page with the declaration; nothing is saved
        /// here.
        /// </summary>
        private async void NavigateQRCodePageAsync(DeclarationInfo declaration)
        {
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("customsDeclaration", declaration);
            await this.navigationService.NavigateAsync(this.languageSetiing + "." + Constants.PageName.ConfirmationPage, navigationParameters);    //申請書内容確認画面。
        }

        /// <summary>
        /// 「申請書の発行処理をサポートするかどうか」を計算する
        /// </summary>
        /// <param name="declaration">申請書情報</param>
        /// <returns></returns>
        private bool IsIssuable(RenteVan.Models.CustomsDeclaration declaration)
        {
            // Checks in a fixed order and stops at the first failure: basic and immigration fields
            // (with at least one of prefecture, city or address set), every yes/no question
            // answered, the unaccompanied-baggage answer and its count, the main and other article
            // groups, and finally the character check.
            if (declaration == null)
            {
                return false;
            }

            //簡易入国審査のチェックを行う
            if (declaration.BasicInfo == null || declaration.ImmigrationInfo == null ||
                string.IsNullOrEmpty(declaration.BasicInfo.PassportNumber) || string.IsNullOrEmpty(declaration.BasicInfo.Name) || string.IsNullOrEmpty(declaration.BasicInfo.Occupation)
                || string.IsNullOrEmpty(declaration.BasicInfo.Telephone)
                || (string.IsNullOrEmpty(declaration.BasicInfo.Prefecture) && string.IsNullOrEmpty(declaration.BasicInfo.City) && string.IsNullOrEmpty(declaration.BasicInfo.Address))
                || string.IsNullOrEmpty(declaration.ImmigrationInfo.FlightNo) || string.IsNullOrEmpty(declaration.ImmigrationInfo.DeparturePoint)
            )
            {
                return false;
            }

            //質問事項のチェックを行う
            if (declaration.YesNoQuestions == null || declaration.YesNoQuestions.FirstOrDefault(q => q.Answer == null) != null)
            {
                // Any question whose Answer is still null makes the declaration not issuable.
                return false;
            }

            //質問事項で「はい」の場合
            if ((declaration.UnaccompaniedBaggage?.Answer == null) || (declaration.UnaccompaniedBaggage.Answer == true && string.IsNullOrEmpty(declaration.UnaccompaniedBaggage.Count)))
            {
                // A missing baggage answer fails, and a yes answer also needs a non-empty count; a
                // no answer needs no count.
                return false;
            }

            //主要物品を取得する
            var mainArticleDecisionTable = decisionTableService.GetMainArticleDecisionTable(declaration);
            // Both tables are derived from the declaration itself, so which inputs are required
            // varies with its answers.
            var otherArticleDecisionTable = decisionTableService.GetOtherArticleDecisionTable(declaration);

            // Both groups are evaluated before deciding, because each group's outcome can depend
            // on the other's.
            bool isCompletedInputMainArticle = CheckMainArticle(declaration, mainArticleDecisionTable);
            bool isCompletedInputOtherArticle = CheckOtherArticle(declaration, otherArticleDecisionTable);

            // An incomplete group is still accepted when its table allows extending and the other
            // group is complete; the character check still applies.
            if (!isCompletedInputMainArticle)
            {
                //主要物品データが決定表で許可されている場合
                if (mainArticleDecisionTable.ExtendAllowed && isCompletedInputOtherArticle)
                {
                    // Example: main articles incomplete, main table allows extending, other
                    // articles complete, so the result is whatever the character check returns.
                    return this.CheckCharacter(declaration);
                }

                return false;
            }

            // Reached only when main articles are complete, so the isCompletedInputMainArticle
            // part of the condition below is always true here.
            if (!isCompletedInputOtherArticle)
            {
                //その他物品データが決定表で許可されている場合
                if (otherArticleDecisionTable.ExtendAllowed && isCompletedInputMainArticle)
                {
                    return this.CheckCharacter(declaration);
                }

                return false;
            }

            // With both groups complete, only the character check decides.
            if (!this.CheckCharacter(declaration))
            {
                return false;
            }

            return true;
        }

        // 主要物品 入力チェック
        private bool CheckMainArticle(RenteVan.Models.CustomsDeclaration declaration, MainArticleDecisionTable decisionTable)
        {
            // A null MainArticle counts as complete. Otherwise, all six fields empty passes when
            // the table allows nulls.
            if (declaration.MainArticle != null)
            {
                //すべてnull許可 かつ すべて未入力の場合
                if (decisionTable.NullAllowed &&
                    string.IsNullOrEmpty(declaration.MainArticle.AlcoholieBeverages) && string.IsNullOrEmpty(declaration.MainArticle.TobaccoCigarettes) &&
                    string.IsNullOrEmpty(declaration.MainArticle.TobaccoCigars) && string.IsNullOrEmpty(declaration.MainArticle.TobaccoHeated) &&
                    string.IsNullOrEmpty(declaration.MainArticle.TobaccoOthers) && string.IsNullOrEmpty(declaration.MainArticle.Perfume))
                {
                    return true;
                }

                //値が0が許可されない場合
                if (!decisionTable.ZeroAllowed)
                {
                    // When zero is not allowed, at least one field must hold something other than
                    // empty or "0": Alcohol "0" with Perfume "2" passes, all fields "0" or empty
                    // fails. When zero is allowed, any remaining state passes.
                    if (!string.IsNullOrEmpty(declaration.MainArticle.AlcoholieBeverages) && !declaration.MainArticle.AlcoholieBeverages.Equals("0") ||
                        !string.IsNullOrEmpty(declaration.MainArticle.TobaccoCigarettes) && !declaration.MainArticle.TobaccoCigarettes.Equals("0") ||
                        !string.IsNullOrEmpty(declaration.MainArticle.TobaccoCigars) && !declaration.MainArticle.TobaccoCigars.Equals("0") ||
                        !string.IsNullOrEmpty(declaration.MainArticle.TobaccoHeated) && !declaration.MainArticle.TobaccoHeated.Equals("0") ||
                        !string.IsNullOrEmpty(declaration.MainArticle.TobaccoOthers) && !declaration.MainArticle.TobaccoOthers.Equals("0") ||
                        !string.IsNullOrEmpty(declaration.MainArticle.Perfume) && !declaration.MainArticle.Perfume.Equals("0"))
                    {
                        return true;
                    }

                    return false;
                }
            }

            return true;
        }

        // その他物品 入力チェック
        private bool CheckOtherArticle(RenteVan.Models.CustomsDeclaration declaration, OtherArticleDecisionTable decisionTable)
        {
            // Every article must satisfy all five rules of the table; the first one breaking any
            // rule ends the check with false, and an empty list passes.
            foreach (var otherArticle in declaration.OtherArticles)
            {
                if ((!decisionTable.CodeNullAllowed && string.IsNullOrEmpty(otherArticle.Code)) || //コードがnullを許可していない かつ コードが未入力
                    (!decisionTable.CountNullAllowed && string.IsNullOrEmpty(otherArticle.Count)) || //数量がnullを許可していない かつ 数量が未入力
                    (!decisionTable.CountZeroAllowed && otherArticle.Count == "0") || //数量が0を許可していない かつ 数量が0
                    (!decisionTable.MarketValueNullAllowed && string.IsNullOrEmpty(otherArticle.MarketValue)) || //価額がnullを許可していない かつ 価額が未入力
                    (!decisionTable.MarketValueZeroAllowed && otherArticle.MarketValue == "0")) //価額が0を許可していない かつ 価額が0
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 一度申告書を入力した後、編集 もしくは コピーをする場合に文字参照の確認
        /// </summary>
        /// <param name="declaration"></param>
        private bool CheckCharacter(RenteVan.Models.CustomsDeclaration declaration)
        {
            // 氏名チェック
            if (this.languageSetiing == Constants.LanguageKind.Japanese)
            {
                // Each of the four fields is checked with the rule for the current language, and
                // the first failure returns false. Japanese uses ValidateJapanese throughout;
                // other languages use the alphanumeric rule for the name.
                if (!this.validationService.ValidateJapanese(declaration.BasicInfo?.Name, maxLength: Constants.MaxLength.Name))
                {
                    return false;
                }
            }
            else
            {
                if (!this.validationService.ValidateAlphanumeric(declaration.BasicInfo?.Name, maxLength: Constants.MaxLength.Name))
                {
                    return false;
                }
            }

            // 市区町村
            if (this.languageSetiing == Constants.LanguageKind.Japanese)
            {
                if (!this.validationService.ValidateJapanese(declaration.BasicInfo?.City, maxLength: Constants.MaxLength.City))
                {
                    return false;
                }
            }
            else
            {
                // City, address and departure point allow symbols in non-Japanese mode, unlike the
                // name.
                if (!this.validationService.ValidateAlphanumericSymbol(declaration.BasicInfo?.City, maxLength: Constants.MaxLength.City))
                {
                    return false;
                }
            }

            // 番地・建物名
            if (this.languageSetiing == Constants.LanguageKind.Japanese)
            {
                if (!this.validationService.ValidateJapanese(declaration.BasicInfo?.Address, maxLength: Constants.MaxLength.Address))
                {
                    return false;
                }
            }
            else
            {
                if (!this.validationService.ValidateAlphanumericSymbol(declaration.BasicInfo?.Address, maxLength: Constants.MaxLength.Address))
                {
                    return false;
                }
            }

            // 出発地
            if (this.languageSetiing == Constants.LanguageKind.Japanese)
            {
                if (!this.validationService.ValidateJapanese(declaration.ImmigrationInfo?.DeparturePoint, maxLength: Constants.MaxLength.DeparturePoint))
                {
                    return false;
                }
            }
            else
            {
                if (!this.validationService.ValidateAlphanumericSymbol(declaration.ImmigrationInfo?.DeparturePoint, maxLength: Constants.MaxLength.DeparturePoint))
                {
                    return false;
                }
            }

            // All four fields passed for the current language.
            return true;
        }

        /// <summary>
        /// 本来の申告書からコード文字を削除処理
        /// 現在で　氏名　市区町村　番地　出発地　を指定しますが、
        /// できるだけ要素の取得はプロパティーにして　このメソッドを呼び出す側に逆参照でデータを変えるのが理想です。
        /// </summary>
        /// <param name="declaration"></param>
        void TrimDeclarationData(DeclarationInfo declaration)
        {
            // Only the non-Japanese rules have trim counterparts here, so in Japanese mode the
            // declaration is left as it is and nothing is saved.
            if (this.languageSetiing == Constants.LanguageKind.Japanese)
            {
                return;
            }

            if (declaration?.CustomsDeclaration?.BasicInfo != null)
            {
                declaration.CustomsDeclaration.BasicInfo.Name = this.validationService.TrimAlphanumeric(declaration.CustomsDeclaration.BasicInfo.Name);
                declaration.CustomsDeclaration.BasicInfo.City = this.validationService.TrimAlphanumericSymbol(declaration.CustomsDeclaration.BasicInfo.City);
                declaration.CustomsDeclaration.BasicInfo.Address = this.validationService.TrimAlphanumericSymbol(declaration.CustomsDeclaration.BasicInfo.Address);
            }

            if (declaration?.CustomsDeclaration?.ImmigrationInfo != null)
            {
                declaration.CustomsDeclaration.ImmigrationInfo.DeparturePoint = this.validationService.TrimAlphanumericSymbol(declaration.CustomsDeclaration.ImmigrationInfo.DeparturePoint);
            }

            // The trimmed values are saved before navigation, so the stored declaration already
            // holds the trimmed text.
            this.declarationService.UpdateCustomsDeclaration(declaration, save: true);
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        /// <summary>
        /// The list is rebuilt on every arrival, including returns from the edit and issue pages.
        /// </summary>
        public void OnNavigatedTo(NavigationParameters parameters)
        {
            UpdateItemList();
        }

        // 一覧更新
        private void UpdateItemList()
        {
            // Replaces both the declarations snapshot and ListItems with the service's current
            // data, ordered descending by DeclarationInfo's own ordering, and updates IsEmpty.
            var dateFormat = this.stringResourceService.GetStringResource(Constants.ResourceKey.DateFormat, this.languageSetiing);
            var dateTimeFormat = this.stringResourceService.GetStringResource(Constants.ResourceKey.DatetimeFormat, this.languageSetiing);
            var immigrationDateText = this.stringResourceService.GetStringResource(Constants.ResourceKey.ImmigrationDate, this.languageSetiing);
            var updateDateTimeText = this.stringResourceService.GetStringResource(Constants.ResourceKey.UpdateLocalDatetime, this.languageSetiing);

            var temp = this.declarationService.GetCustomsDeclarations().OrderByDescending(d => d);
            this.declarations = new List<DeclarationInfo>(temp);    //フィールドにコピーする。

            // Rows are cleared and re-added rather than merged, so rows and snapshot stay in the
            // same order.
            this.ListItems.Clear();

            foreach (var declaration in temp)
            {
                ListItem item = new ListItem();

                item.DeclarationId = declaration.Id;
                item.Text = declaration.CustomsDeclaration?.BasicInfo?.Name;

                // A missing immigration info gives null and an unset date formats the same as
                // default(DateTime); both show "-" instead.
                string date = declaration.CustomsDeclaration?.ImmigrationInfo?.ImmigrationDate.ToString(dateFormat);
                if (date == null || date.Equals(default(DateTime).ToString(dateFormat)))
                {
                    date = "-";
                }

                // Each row's detail puts the immigration date and the last update time side by
                // side, each with its localized caption.
                string updateDateTime = declaration.CustomsDeclaration?.UpdateTime.ToString(dateTimeFormat);
                item.Detail = $"{immigrationDateText} : {date}  {updateDateTimeText} : {updateDateTime}";

                this.ListItems.Add(item);
            } 

            // Drives the empty-list state in the view; zero declarations sets it true.
            this.IsEmpty = ListItems.Count == 0;
        }

        /// <summary>
        /// Chooses the page to present the action sheet on: the top modal page if any modal is
        /// open, else the top of the navigation stack, else the main page itself.
        /// </summary>
        private Xamarin.Forms.Page GetCurrentPage()
        {
            Xamarin.Forms.Page currentPage = null;
            if (this.applicationProvider.MainPage.Navigation.ModalStack.Count > 0)
            {
                currentPage = this.applicationProvider.MainPage.Navigation.ModalStack.LastOrDefault();
            }
            else
            {
                currentPage = this.applicationProvider.MainPage.Navigation.NavigationStack.LastOrDefault();
            }

            if (currentPage == null)
            {
                currentPage = this.applicationProvider.MainPage;    //モーダルナビゲーションが存在しない場合は、メインページを設定する。
            }

            return currentPage;
        }
    }
}
