/*
 * Holds the app's fixed values as static readonly fields grouped in nested static classes, so
 * other code can use a name instead of repeating a string or number. The groups cover a data
 * version string, keys for persisted app properties, keys for resources defined in App.xaml,
 * maximum Entry lengths, page names, one navigation parameter key, language codes and a
 * minimum-length value. Per its comment, the version string must be incremented whenever the
 * required input items change. Because the fields are readonly rather than const, their values are
 * read at run time from this assembly instead of being copied into callers at compile time.
 * LanguageKind.Japanese takes its value from Models.LanguageMaster, and LanguageType.ja copies
 * LanguageKind.Japanese, so both always hold the same code; no field can be reassigned, so the
 * class keeps no mutable state.
 */
namespace RenteVan.Mobile
{
    /// <summary>
    /// 定数クラス
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Version情報
        /// 入力必須情報が変わった場合はインクリメントすること
        /// </summary>
        public static readonly string VersionInfo = "2";     //バージョン1:初回リリース、バージョン2：入力必須項目を変更（問1税関申告についての確認項目は、国籍による入力必須制御を無くす）

        /// <summary>
        /// アプリケーション永続データのキー情報
        /// </summary>
        public static class AppPropertiesKey
        {
            /// <summary>
            /// 選択された言語設定(言語コード)のキー
            /// </summary>
            public static readonly string Language = "languageSetting"; //選択の変更で書き換え、初期起動で使う

            /// <summary>
            /// 初回起動を行ったかのフラグ
            /// </summary>
            public static readonly string IsFirst = "isFirst"; //アプリのアップデートが常にtrueだったので、一回立てたらfalseにする。アプリ再インストールまでは初回起動ではない。
        }

        /// <summary>
        /// App.xamlのキー情報
        /// </summary>
        public static class ResourceKey
        {
            /// <summary>
            /// ツールバーの「次へ」文字列
            /// </summary>
            public static readonly string ToolbarLabelNext = "toolbarLabelNext";

            /// <summary>
            /// ツールバーの「判定」文字列
            /// </summary>
            public static readonly string ToolbarLabelDecide = "toolbarLabelDecide";

            /// <summary>
            /// ツールバーの「完了」文字列
            /// </summary>
            public static readonly string ToolbarLabelComplete = "toolbarLabelComplete";

            /// <summary>
            /// ツールバーの「閉じる」文字列
            /// </summary>
            public static readonly string ToolbarLabelClose = "toolbarLabelClose";

            /// <summary>
            /// ツールバーの「コードを取得する」文字列
            /// </summary>
            public static readonly string ToolbarLabelProceed = "toolbarLabelProceed";

            /// <summary>
            /// 「物品入力」のページタイトル
            /// </summary>
            public static readonly string OtherArticlePageTitle = "otherArticlePageTitle";

            /// <summary>
            /// 「通貨入力」の文字列
            /// </summary>
            public static readonly string CurrencySelect = "currencySelect";

            /// <summary>
            /// 「入国日」の文字列
            /// </summary>
            public static readonly string ImmigrationDate = "immigrationDate";

            /// <summary>
            /// 「日付入力」の文字列
            /// </summary>
            public static readonly string DateFormat = "dateFormat";

            /// <summary>
            /// 「（更新日）」の文字列
            /// </summary>
            public static readonly string UpdateDatetime = "updateDatetime";

            /// <summary>
            /// 「（時間）」の文字列
            /// </summary>
            public static readonly string UpdateLocalDatetime = "updateLocalDatetime";

            /// <summary>
            /// 「日時入力」の文字列
            /// </summary>
            public static readonly string DatetimeFormat = "datetimeFormat";

            /// <summary>
            /// 「キャンセル」（actionSheet用）文字列
            /// </summary>
            public static readonly string ActionSheetCancel = "actionSheetCancel";

            /// <summary>
            /// 「削除する」（actionSheet用）の文字列
            /// </summary>
            public static readonly string ActionSheetDelete = "actionSheetDelete";

            /// <summary>
            /// 「修正する」（actionSheet用）の文字列
            /// </summary>
            public static readonly string ActionSheetCorrection = "actionSheetCorrection";

            /// <summary>
            /// 「受付番号を発行する」（actionSheet用）の文字列
            /// </summary>
            public static readonly string ActionSheetIssue = "actionSheetIssue";

            /// <summary>
            /// 「コピーする」（actionSheet用）の文字列
            /// </summary>
            public static readonly string ActionSheetCopy = "actionSheetCopy";

            /// <summary>
            /// 「家族を登録する」（actionSheet用）の文字列
            /// </summary>
            public static readonly string ActionSheetFamily = "actionSheetFamily";

            /// <summary>
            /// 「はい」（Q&A用）の文字列
            /// </summary>
            public static readonly string AnswerYes = "answerYes";

            /// <summary>
            /// 「いいえ」（Q&A用）の文字列
            /// </summary>
            public static readonly string AnswerNo = "answerNo";

            /// <summary>
            /// 「このアプリの使い方」のページタイトル
            /// </summary>
            public static readonly string TutorialPageTitle = "tutorialPageTitle";

            /// <summary>
            /// 「Q＆A」のページタイトル
            /// </summary>
            public static readonly string QAndAPageTitle = "qAndAPageTitle";

            /// <summary>
            /// 「言語設定」のページタイトル
            /// </summary>
            public static readonly string LanguageSettingPageTitle = "languageSettingPageTitle";

            /// <summary>
            /// 「オープンソースライセンス」のページタイトル
            /// </summary>
            public static readonly string LicensePageTitle = "licensePageTitle";

            /// <summary>
            /// 「プライバシーポリシー」のページタイトル
            /// </summary>
            public static readonly string PrivacyPolicyTitle = "privacyPolicyTitle";

            /// <summary>
            /// プライバシーポリシーのURL
            /// </summary>
            public static readonly string PrivacyPolicyUrl = "privacyPolicyUrl";

            /// <summary>
            /// 「アプリ情報」のページタイトル
            /// </summary>
            public static readonly string InformationPageTitle = "informationPageTitle";

            /// <summary>
            /// 「完了画面の家族登録時」で表示するダイアログのメッセージ
            /// </summary>
            public static readonly string RegisterFamilyDialogMessage = "registerFamilyDialogMessage";

            /// <summary>
            /// 「完了画面の家族登録時」で表示するダイアログの「はい」ボタンのラベル
            /// </summary>
            public static readonly string RegisterFamilyDialogYes = "registerFamilyDialogYes";

            /// <summary>
            /// 「完了画面の家族登録時」で表示するダイアログの「いいえ」ボタンのラベル
            /// </summary>
            public static readonly string RegisterFamilyDialogNo = "registerFamilyDialogNo";

            /// <summary>
            /// 家族申告から修正時に表示するダイアログの「タイトル」
            /// </summary>
            public static readonly string EditConfirmDialogTitle = "editConfirmDialogTitle";

            /// <summary>
            /// 「家族申告から修正時に表示するダイアログ」で表示されるメッセージ
            /// </summary>
            public static readonly string EditConfirmDialogMessage = "editConfirmDialogMessage";

            /// <summary>
            /// 「家族申告から修正時に表示するダイアログ」の「続ける」ボタンのラベル
            /// </summary>
            public static readonly string EditConfirmDialogYes = "editConfirmDialogYes";

            /// <summary>
            /// 「家族申告から修正時に表示するダイアログ」の「中止」ボタンのラベル
            /// </summary>
            public static readonly string EditConfirmDialogNo = "editConfirmDialogNo";

            /// <summary>
            /// 「申告情報削除」で表示するダイアログの「タイトル」
            /// </summary>
            public static readonly string DeleteConfirmDialogTitle = "deleteConfirmDialogTitle";

            /// <summary>
            /// 「申告情報削除」で表示するダイアログのメッセージ
            /// </summary>
            public static readonly string DeleteConfirmDialogMessage = "deleteConfirmDialogMessage";

            /// <summary>
            /// 「申告情報削除」で表示するダイアログの「続ける」ボタンのラベル
            /// </summary>
            public static readonly string DeleteConfirmDialogYes = "deleteConfirmDialogYes";

            /// <summary>
            /// 「申告情報削除」で表示するダイアログの「中止」ボタンのラベル
            /// </summary>
            public static readonly string DeleteConfirmDialogNo = "deleteConfirmDialogNo";

            /// <summary>
            /// 都道府県（選択肢「以下に記載がない場合」のラベル）
            /// </summary>
            public static readonly string SelectOtherRegions = "selectOtherRegions";

            /// <summary>
            /// 都道府県（選択肢「以下に記載がない場合」選択時に表示される通貨選択のプレースホルダラベル）
            /// </summary>
            public static readonly string SelectCurrencyFromRegions = "selectCurrencyFromRegions";

            /// <summary>
            /// 「事前申告書と異なる言語で物品情報などを入力することができます」
            /// </summary>
            public static readonly string WarningInputInTheSelectedLanguageContents = "warningInputInTheSelectedLanguage";


            /// <summary>
            /// 「わかりました」
            /// </summary>
            public static readonly string WarningInputInTheSelectedLanguagePopupOkButton = "warningInputInTheSelectedLanguagePopupOkButton";

            /// <summary>
            /// バージョン管理でERR－B-004エラーの場合のタイトル
            /// </summary>
            public static readonly string VersionConfirmDialogTitle = "versionConfirmDialogTitle";

            /// <summary>
            /// バージョン管理でERR－B-004エラーの場合のメッセージ
            /// </summary>
            public static readonly string VersionConfirmDialogMessage = "versionConfirmDialogMessage";

            /// <summary>
            ///ダイアログの閉じるボタンラベル
            /// </summary>
            public static readonly string DialogClose = "dialogClose";


        }

        /// <summary>
        /// Entryの最大文字数情報
        /// </summary>
        public static class MaxLength
        {
            /// <summary>
            /// 旅券番号の最大文字数
            /// </summary>
            public static readonly uint PassportNumber = 9;

            /// <summary>
            /// 氏名の最大文字数
            /// </summary>
            public static readonly uint Name = 30; //30 左結合した文字列を送信するため

            /// <summary>
            /// 市区町村の最大文字数
            /// </summary>
            public static readonly uint City = 35; //35 左結合した文字列を送信するため

            /// <summary>
            /// 以降の住所の最大文字数
            /// </summary>
            public static readonly uint Address = 75; //75 左結合した文字列を送信するため(当初指定値から変更)

            /// <summary>
            /// 電話番号の最大文字数
            /// </summary>
            public static readonly uint TelephoneNumber = 11;

            /// <summary>
            /// 便名の最大文字数
            /// </summary>
            public static readonly uint FlightNo = 20;    // 20 左結合した文字列を送信するため

            /// <summary>
            /// 出発地の最大文字数
            /// </summary>
            public static readonly uint DeparturePoint = 40; //40　左結合した文字列を送信するため

            /// <summary>
            /// 別送品の本数最大文字数
            /// </summary>
            public static readonly uint UnaccompaniedBaggageCount = 4;

            /// <summary>
            /// 物品の個数最大文字数
            /// </summary>
            public static readonly uint ArticleCount = 5;

            /// <summary>
            /// 物品の市場価格最大文字数
            /// </summary>
            public static readonly uint ArticleMarketValue = 12;
        }

        /// <summary>
        /// 画面名（"言語コード.画面名"で遷移先になる）
        /// </summary>
        public static class PageName
        {
            /// <summary>
            /// The navigation target is the language code, a dot, then this value; for a language
            /// code L the result is "L.FilerPage", so changing the string here changes which page
            /// every route built this way reaches.
            /// </summary>
            public static readonly string FilerPage = "FilerPage";
            /// <summary>
            /// Each value repeats its field name exactly, which keeps the name used in code and the
            /// string in the route identical; a value edited on its own would break that match and
            /// still compile.
            /// </summary>
            public static readonly string BasicInfoPage = "BasicInfoPage";
            /// <summary>
            /// These strings are only names: nothing in this class checks that a page with the
            /// composed name exists, so a typo in a value surfaces when navigating, not when
            /// building.
            /// </summary>
            public static readonly string ImmigrationInfoPage = "ImmigrationInfoPage";
            /// <summary>
            /// As static readonly fields, these are set once when PageName is first used and cannot
            /// be reassigned afterwards, so route names stay fixed for the whole run of the app.
            /// </summary>
            public static readonly string QuestionPage = "QuestionPage";
            /// <summary>
            /// A new entry follows the same pattern: the field and its value both carry the page
            /// name that goes after the language code and dot.
            /// </summary>
            public static readonly string UnaccompaniedBaggagePage = "UnaccompaniedBaggagePage";
            /// <summary>
            /// Unlike the other groups in this class, these fields carry no per-field doc comments;
            /// the value itself is the only description of the target it names.
            /// </summary>
            public static readonly string MainArticlesPage = "MainArticlesPage";
            /// <summary>
            /// Parameter.OtherArticleNo below is the only navigation parameter key this class
            /// declares; it is a separate string from this page name and is not part of the
            /// language-code-dot-name route.
            /// </summary>
            public static readonly string OtherArticleInputPage = "OtherArticleInputPage";
            /// <summary>
            /// With the language code prefix, two languages give two distinct routes to the same
            /// page name, such as "L1.MenuPage" and "L2.MenuPage".
            /// </summary>
            public static readonly string MenuPage = "MenuPage";
            /// <summary>
            /// ConfirmationPage is the last of the nine page names; the order of fields in this
            /// class gives them no numbering or sequence.
            /// </summary>
            public static readonly string ConfirmationPage = "ConfirmationPage";
        }

        /// <summary>
        /// 画面遷移パラメータのキー情報
        /// </summary>
        public static class Parameter
        {
            /// <summary>
            /// その他物品の番号
            /// </summary>
            public static readonly string OtherArticleNo = "otherArticleNo";
        }

        /// <summary>
        /// 言語コード
        /// </summary>
        public static class LanguageKind
        {
            /// <summary>
            /// 日本語
            /// </summary>
            public static readonly string Japanese = Models.LanguageMaster.LANG_CODE_JAPANESE;
        }

        /// <summary>
        /// 言語コード（LanguageKindの別名）
        /// </summary>
        public static class LanguageType
        {
            /// <summary>
            /// 日本語
            /// </summary>
            public static readonly string ja = LanguageKind.Japanese;
        }

        /// <summary>
        /// 入力値の最小文字数情報
        /// </summary>
        public static class MinNumber
        {
            /// <summary>
            /// 最小文字数なし
            /// </summary>
            public static readonly uint Zero = 0;
        }
    }
}
