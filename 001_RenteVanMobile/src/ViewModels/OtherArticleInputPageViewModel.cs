/*
 * Adds the actions that leave the other-article input page built on
 * OtherArticleInputPageViewModelBase: going to the next article, adding an article, deciding to
 * the confirmation page and removing the current article. Each reactive command is created from a
 * ReactivePropertySlim<bool> flag, so it can run only while that flag is true. ValidateItem
 * recomputes those flags from the current input. Forward moves save the declaration first and pass
 * OtherArticleNo + 1, plus the current article's currency key as defaultCurrency; subscriptions go
 * into the disposables collection.
 */
using Prism.Services;
using RenteVan.Mobile.Services;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using RenteVan.Mobile.Models;
using System.Text;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using RenteVan.Models;

namespace RenteVan.Mobile.ViewModels
{
    public class OtherArticleInputPageViewModel : OtherArticleInputPageViewModelBase, IDestructible
    {
        public AsyncReactiveCommand AddItemCommand { get; }
        public AsyncReactiveCommand RemoveCommand { set; get; }

        /// <summary>
        /// Does nothing unless CanNext passes, so an incomplete article cannot be left forward
        /// through this path.
        /// </summary>
        protected override async Task NavigationAsync(string pageName)
        {
            if (CanNext())
            {
                //入力したデータをProperties領域に保存
                declarationService.UpdateCustomsDeclaration(declaration, true);

                NavigationParameters parameters = new NavigationParameters { { "customsDeclaration", declaration },
                                                                            { "otherArticleNo", OtherArticleNo + 1 } };

                // The next article's default is this article's currency key; for OtherArticleNo 2
                // it is read from CurrencyKeys[1].
                if (!string.IsNullOrEmpty(SelectedCurrency))
                {
                    parameters.Add("defaultCurrency", declaration.CurrencyKeys[OtherArticleNo - 1]);
                }
                await navigationService.NavigateAsync(languageSetiing + ".OtherArticleInputPage", parameters);
            }
        }

        /// <summary>
        /// Skipped entirely while otherArticle is null, which leaves every flag at its last value.
        /// </summary>
        protected override void ValidateItem()
        {
            if (otherArticle != null)
            {
                // CanNext drives both the next flag and the toolbar label, which is blanked when
                // moving on is not allowed.
                if (CanNext())
                {
                    CanGoNext.Value = true;
                    LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelNext, languageSetiing);
                }
                else
                {
                    CanGoNext.Value = false;
                    LabelNext = "";
                }

                // The HS code, count and market value of this article are each checked, and
                // deciding also needs CheckAllInputValue to pass.
                bool bValid = CheckCode(SelectedHSCode?.Code) && CheckCount(Count) && CheckMarketValue(MarketValue);
                CanDecide.Value = bValid && CheckAllInputValue();

                // Adding needs an HS code, the last article page and fewer than MAX_ARTICLE_COUNT
                // articles; with 3 articles, page 3 may add but page 2 may not.
                CanAddItem.Value = !string.IsNullOrEmpty(SelectedHSCode?.Code)
                                                                    && OtherArticleNo == declaration.CustomsDeclaration.OtherArticles.Count
                                                                    && declaration.CustomsDeclaration.OtherArticles.Count < MAX_ARTICLE_COUNT;
            }
        }

        public AsyncReactiveCommand DecideCommand { get; } = new AsyncReactiveCommand();
        public ReactivePropertySlim<bool> CanDecide { get; } = new ReactivePropertySlim<bool>(false);
        public ReactivePropertySlim<bool> CanAddItem { get; } = new ReactivePropertySlim<bool>(false);
        /// <summary>
        /// Starts true and is not changed here, so removing stays available.
        /// </summary>
        public ReactivePropertySlim<bool> CanRemove { get; } = new ReactivePropertySlim<bool>(true);

        public OtherArticleInputPageViewModel(INavigationService navigationService, IDeclarationService declarationService, IMasterService masterService,
                                          IPageDialogService pageDialogService, IStringResourceService stringResourceService,
                                          IValidationService validationService, IDecisionTableService decisionTableService)
            : base(navigationService, declarationService, masterService, pageDialogService,
                   stringResourceService, validationService, decisionTableService)
        {
            // DecideCommand runs only while CanDecide is true; it saves the declaration before
            // navigating to ConfirmationPage.
            DecideCommand = CanDecide.ToAsyncReactiveCommand();
            DecideCommand.Subscribe(async _ =>
            {
                //入力したデータをProperties領域に保存
                declarationService.UpdateCustomsDeclaration(declaration, true);

                NavigationParameters parameters = new NavigationParameters { { "customsDeclaration", declaration } };

                await navigationService.NavigateAsync(languageSetiing + ".ConfirmationPage", parameters);

            }).AddTo(disposables);

            //「＋その他の物品を追加する」ボタンタップ時処理
            AddItemCommand = CanAddItem.ToAsyncReactiveCommand();
            // Same save-and-forward steps as NavigationAsync, gated by CanAddItem instead of
            // CanNext.
            AddItemCommand.Subscribe(async _ =>
            {
                //入力したデータをProperties領域に保存
                declarationService.UpdateCustomsDeclaration(declaration, true);

                NavigationParameters naviParams = new NavigationParameters {
                        {"customsDeclaration", declaration },
                        {"otherArticleNo", OtherArticleNo + 1 }
                };

                if (!string.IsNullOrEmpty(SelectedCurrency))
                {
                    naviParams.Add("defaultCurrency", declaration.CurrencyKeys[OtherArticleNo - 1]);
                }
                await navigationService.NavigateAsync(languageSetiing + ".OtherArticleInputPage", naviParams);

            }).AddTo(disposables);

            RemoveCommand = CanRemove.ToAsyncReactiveCommand();
            // Removes the current article, then leaves the page it was shown on.
            RemoveCommand.Subscribe(async _ =>
            {
                RemoveArticle(OtherArticleNo);

                // For the first article the stack is rebuilt absolutely, in the same order the
                // currency page uses, ending at article page 1.
                if (OtherArticleNo == 1)
                {
                    NavigationParameters naviParams = new NavigationParameters { { "customsDeclaration", declaration } };
                    StringBuilder naviPath = new StringBuilder("/NavigationPageEx");
                    naviPath.Append("/" + languageSetiing + ".FilerPage");
                    naviPath.Append("/" + languageSetiing + ".BasicInfoPage");
                    naviPath.Append("/" + languageSetiing + ".ImmigrationInfoPage");
                    naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=1");
                    naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=2");
                    naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=3");
                    naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=4");
                    naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=5");
                    naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=6");
                    naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=7");
                    naviPath.Append("/" + languageSetiing + ".UnaccompaniedBaggagePage");
                    // The main articles page is pushed only when the decision table enables it.
                    if (decisionTableService.GetPageTransitionDecisionTable(declaration.CustomsDeclaration).EnableMainArticlePage)
                    {
                        naviPath.Append("/" + languageSetiing + ".MainArticlesPage");
                    }
                    naviPath.Append("/" + languageSetiing + ".OtherArticleInputPage?otherArticleNo=1");
                    string naviStr = naviPath.ToString();

                    await navigationService.NavigateAsync(naviStr, naviParams);
                }
                else
                {
                    // Any later article returns to the page beneath, which in the stack built by
                    // the currency page is the preceding article's input page.
                    await navigationService.GoBackAsync();
                }


            }).AddTo(disposables);
        }

    }
}
