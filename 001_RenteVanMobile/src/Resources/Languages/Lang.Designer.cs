namespace RenteVan.Mobile.Resources.Languages {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Lang {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Lang() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager のインスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RenteVan.Mobile.Resources.Languages.Lang", typeof(Lang).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AgreementTitle {
            get {
                return ResourceManager.GetString("AgreementTitle", resourceCulture);
            }
        }
        
        internal static string AgreementYes {
            get {
                return ResourceManager.GetString("AgreementYes", resourceCulture);
            }
        }
        
        internal static string ArticlesAlcohol {
            get {
                return ResourceManager.GetString("ArticlesAlcohol", resourceCulture);
            }
        }
        
        internal static string ArticlesCigar {
            get {
                return ResourceManager.GetString("ArticlesCigar", resourceCulture);
            }
        }
        
        internal static string ArticlesCigarette {
            get {
                return ResourceManager.GetString("ArticlesCigarette", resourceCulture);
            }
        }
        
        internal static string ArticlesDescription {
            get {
                return ResourceManager.GetString("ArticlesDescription", resourceCulture);
            }
        }
        
        internal static string ArticlesHeat {
            get {
                return ResourceManager.GetString("ArticlesHeat", resourceCulture);
            }
        }
        
        internal static string ArticlesHeatDesc {
            get {
                return ResourceManager.GetString("ArticlesHeatDesc", resourceCulture);
            }
        }
        
        internal static string ArticlesOthers {
            get {
                return ResourceManager.GetString("ArticlesOthers", resourceCulture);
            }
        }
        
        internal static string ArticlesPerfume {
            get {
                return ResourceManager.GetString("ArticlesPerfume", resourceCulture);
            }
        }
        
        internal static string ArticlesTitle {
            get {
                return ResourceManager.GetString("ArticlesTitle", resourceCulture);
            }
        }
        
        internal static string ArticlesTobacco {
            get {
                return ResourceManager.GetString("ArticlesTobacco", resourceCulture);
            }
        }
        
        internal static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        internal static string BasicAddress {
            get {
                return ResourceManager.GetString("BasicAddress", resourceCulture);
            }
        }
        
        internal static string BasicAddressSection {
            get {
                return ResourceManager.GetString("BasicAddressSection", resourceCulture);
            }
        }
        
        internal static string BasicCity {
            get {
                return ResourceManager.GetString("BasicCity", resourceCulture);
            }
        }
        
        internal static string BasicJob {
            get {
                return ResourceManager.GetString("BasicJob", resourceCulture);
            }
        }
        
        internal static string BasicName {
            get {
                return ResourceManager.GetString("BasicName", resourceCulture);
            }
        }
        
        internal static string BasicPassport {
            get {
                return ResourceManager.GetString("BasicPassport", resourceCulture);
            }
        }
        
        internal static string BasicPhone {
            get {
                return ResourceManager.GetString("BasicPhone", resourceCulture);
            }
        }
        
        internal static string BasicPhoneDesc {
            get {
                return ResourceManager.GetString("BasicPhoneDesc", resourceCulture);
            }
        }
        
        internal static string BasicPrefecture {
            get {
                return ResourceManager.GetString("BasicPrefecture", resourceCulture);
            }
        }
        
        internal static string BasicTitle {
            get {
                return ResourceManager.GetString("BasicTitle", resourceCulture);
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        internal static string ConfirmationBasic {
            get {
                return ResourceManager.GetString("ConfirmationBasic", resourceCulture);
            }
        }
        
        internal static string ConfirmationDescription {
            get {
                return ResourceManager.GetString("ConfirmationDescription", resourceCulture);
            }
        }
        
        internal static string ConfirmationEdit {
            get {
                return ResourceManager.GetString("ConfirmationEdit", resourceCulture);
            }
        }
        
        internal static string ConfirmationImmigration {
            get {
                return ResourceManager.GetString("ConfirmationImmigration", resourceCulture);
            }
        }
        
        internal static string ConfirmationMainArticles {
            get {
                return ResourceManager.GetString("ConfirmationMainArticles", resourceCulture);
            }
        }
        
        internal static string ConfirmationOtherArticles {
            get {
                return ResourceManager.GetString("ConfirmationOtherArticles", resourceCulture);
            }
        }
        
        internal static string ConfirmationQR {
            get {
                return ResourceManager.GetString("ConfirmationQR", resourceCulture);
            }
        }
        
        internal static string ConfirmationQuestion {
            get {
                return ResourceManager.GetString("ConfirmationQuestion", resourceCulture);
            }
        }
        
        internal static string ConfirmationTitle {
            get {
                return ResourceManager.GetString("ConfirmationTitle", resourceCulture);
            }
        }
        
        internal static string CurrencyAreaTitle {
            get {
                return ResourceManager.GetString("CurrencyAreaTitle", resourceCulture);
            }
        }
        
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        internal static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        internal static string EntriesDescription {
            get {
                return ResourceManager.GetString("EntriesDescription", resourceCulture);
            }
        }
        
        internal static string FilterDeleteConfirm {
            get {
                return ResourceManager.GetString("FilterDeleteConfirm", resourceCulture);
            }
        }
        
        internal static string FilterEdit {
            get {
                return ResourceManager.GetString("FilterEdit", resourceCulture);
            }
        }
        
        internal static string FilterEditConfirm {
            get {
                return ResourceManager.GetString("FilterEditConfirm", resourceCulture);
            }
        }
        
        internal static string FilterNew {
            get {
                return ResourceManager.GetString("FilterNew", resourceCulture);
            }
        }
        
        internal static string FilterTitle {
            get {
                return ResourceManager.GetString("FilterTitle", resourceCulture);
            }
        }
        
        internal static string ImmigrationDate {
            get {
                return ResourceManager.GetString("ImmigrationDate", resourceCulture);
            }
        }
        
        internal static string ImmigrationDeparturePoint {
            get {
                return ResourceManager.GetString("ImmigrationDeparturePoint", resourceCulture);
            }
        }
        
        internal static string ImmigrationDeparturePointDesc {
            get {
                return ResourceManager.GetString("ImmigrationDeparturePointDesc", resourceCulture);
            }
        }
        
        internal static string ImmigrationFamily6To19 {
            get {
                return ResourceManager.GetString("ImmigrationFamily6To19", resourceCulture);
            }
        }
        
        internal static string ImmigrationFamilyOver20 {
            get {
                return ResourceManager.GetString("ImmigrationFamilyOver20", resourceCulture);
            }
        }
        
        internal static string ImmigrationFamilySection {
            get {
                return ResourceManager.GetString("ImmigrationFamilySection", resourceCulture);
            }
        }
        
        internal static string ImmigrationFamilyUnder6 {
            get {
                return ResourceManager.GetString("ImmigrationFamilyUnder6", resourceCulture);
            }
        }
        
        internal static string ImmigrationFlightNo {
            get {
                return ResourceManager.GetString("ImmigrationFlightNo", resourceCulture);
            }
        }
        
        internal static string ImmigrationFlightNoDesc {
            get {
                return ResourceManager.GetString("ImmigrationFlightNoDesc", resourceCulture);
            }
        }
        
        internal static string ImmigrationTitle {
            get {
                return ResourceManager.GetString("ImmigrationTitle", resourceCulture);
            }
        }
        
        internal static string LicenseTitle {
            get {
                return ResourceManager.GetString("LicenseTitle", resourceCulture);
            }
        }
        
        internal static string MainCurrencyOtherSection {
            get {
                return ResourceManager.GetString("MainCurrencyOtherSection", resourceCulture);
            }
        }
        
        internal static string MainCurrencySelectFromArea {
            get {
                return ResourceManager.GetString("MainCurrencySelectFromArea", resourceCulture);
            }
        }
        
        internal static string MainCurrencyTitle {
            get {
                return ResourceManager.GetString("MainCurrencyTitle", resourceCulture);
            }
        }
        
        internal static string Menu {
            get {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }
        
        internal static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string OtherAddItem {
            get {
                return ResourceManager.GetString("OtherAddItem", resourceCulture);
            }
        }
        
        internal static string OtherCurrency {
            get {
                return ResourceManager.GetString("OtherCurrency", resourceCulture);
            }
        }
        
        internal static string OtherDecision {
            get {
                return ResourceManager.GetString("OtherDecision", resourceCulture);
            }
        }
        
        internal static string OtherDescription {
            get {
                return ResourceManager.GetString("OtherDescription", resourceCulture);
            }
        }
        
        internal static string OtherFooterDesc {
            get {
                return ResourceManager.GetString("OtherFooterDesc", resourceCulture);
            }
        }
        
        internal static string OtherItemName {
            get {
                return ResourceManager.GetString("OtherItemName", resourceCulture);
            }
        }
        
        internal static string OtherItemNameSelection {
            get {
                return ResourceManager.GetString("OtherItemNameSelection", resourceCulture);
            }
        }
        
        internal static string OtherPrice {
            get {
                return ResourceManager.GetString("OtherPrice", resourceCulture);
            }
        }
        
        internal static string OtherQuantity {
            get {
                return ResourceManager.GetString("OtherQuantity", resourceCulture);
            }
        }
        
        internal static string OtherQuontityUnit {
            get {
                return ResourceManager.GetString("OtherQuontityUnit", resourceCulture);
            }
        }
        
        internal static string OtherTitle {
            get {
                return ResourceManager.GetString("OtherTitle", resourceCulture);
            }
        }
        
        internal static string Proceed {
            get {
                return ResourceManager.GetString("Proceed", resourceCulture);
            }
        }
        
        internal static string QandATitle {
            get {
                return ResourceManager.GetString("QandATitle", resourceCulture);
            }
        }
        
        internal static string QRFamilyNo {
            get {
                return ResourceManager.GetString("QRFamilyNo", resourceCulture);
            }
        }
        
        internal static string QRFamilyYes {
            get {
                return ResourceManager.GetString("QRFamilyYes", resourceCulture);
            }
        }
        
        internal static string QRTitle {
            get {
                return ResourceManager.GetString("QRTitle", resourceCulture);
            }
        }
        
        internal static string Question1_1 {
            get {
                return ResourceManager.GetString("Question1_1", resourceCulture);
            }
        }
        
        internal static string Question1_1_1 {
            get {
                return ResourceManager.GetString("Question1_1-1", resourceCulture);
            }
        }
        
        internal static string Question1_1_2 {
            get {
                return ResourceManager.GetString("Question1_1-2", resourceCulture);
            }
        }
        
        internal static string Question1_1_3 {
            get {
                return ResourceManager.GetString("Question1_1-3", resourceCulture);
            }
        }
        
        internal static string Question1_1_4 {
            get {
                return ResourceManager.GetString("Question1_1-4", resourceCulture);
            }
        }
        
        internal static string Question1_1_5 {
            get {
                return ResourceManager.GetString("Question1_1-5", resourceCulture);
            }
        }
        
        internal static string Question1_1_6 {
            get {
                return ResourceManager.GetString("Question1_1-6", resourceCulture);
            }
        }
        
        internal static string Question1_2 {
            get {
                return ResourceManager.GetString("Question1_2", resourceCulture);
            }
        }
        
        internal static string Question1_2_1 {
            get {
                return ResourceManager.GetString("Question1_2-1", resourceCulture);
            }
        }
        
        internal static string Question1_2_2 {
            get {
                return ResourceManager.GetString("Question1_2-2", resourceCulture);
            }
        }
        
        internal static string Question1_2_3 {
            get {
                return ResourceManager.GetString("Question1_2-3", resourceCulture);
            }
        }
        
        internal static string Question1_2_3a {
            get {
                return ResourceManager.GetString("Question1_2-3a", resourceCulture);
            }
        }
        
        internal static string Question1H1 {
            get {
                return ResourceManager.GetString("Question1H1", resourceCulture);
            }
        }
        
        internal static string Question1Title {
            get {
                return ResourceManager.GetString("Question1Title", resourceCulture);
            }
        }
        
        internal static string Question2_1 {
            get {
                return ResourceManager.GetString("Question2_1", resourceCulture);
            }
        }
        
        internal static string Question2H1 {
            get {
                return ResourceManager.GetString("Question2H1", resourceCulture);
            }
        }
        
        internal static string Question2Title {
            get {
                return ResourceManager.GetString("Question2Title", resourceCulture);
            }
        }
        
        internal static string Question3_1 {
            get {
                return ResourceManager.GetString("Question3_1", resourceCulture);
            }
        }
        
        internal static string Question3_1_0 {
            get {
                return ResourceManager.GetString("Question3_1-0", resourceCulture);
            }
        }
        
        internal static string Question3_1_1 {
            get {
                return ResourceManager.GetString("Question3_1-1", resourceCulture);
            }
        }
        
        internal static string Question3_1_2 {
            get {
                return ResourceManager.GetString("Question3_1-2", resourceCulture);
            }
        }
        
        internal static string Question3_1_3 {
            get {
                return ResourceManager.GetString("Question3_1-3", resourceCulture);
            }
        }
        
        internal static string Question3_1_4 {
            get {
                return ResourceManager.GetString("Question3_1-4", resourceCulture);
            }
        }
        
        internal static string Question3_1_A {
            get {
                return ResourceManager.GetString("Question3_1-A", resourceCulture);
            }
        }
        
        internal static string Question3_1_B {
            get {
                return ResourceManager.GetString("Question3_1-B", resourceCulture);
            }
        }
        
        internal static string Question3_1_C {
            get {
                return ResourceManager.GetString("Question3_1-C", resourceCulture);
            }
        }
        
        internal static string Question3_1_D {
            get {
                return ResourceManager.GetString("Question3_1-D", resourceCulture);
            }
        }
        
        internal static string Question3_1_E {
            get {
                return ResourceManager.GetString("Question3_1-E", resourceCulture);
            }
        }
        
        internal static string Question3H1 {
            get {
                return ResourceManager.GetString("Question3H1", resourceCulture);
            }
        }
        
        internal static string Question3Title {
            get {
                return ResourceManager.GetString("Question3Title", resourceCulture);
            }
        }
        
        internal static string Question4_1 {
            get {
                return ResourceManager.GetString("Question4_1", resourceCulture);
            }
        }
        
        internal static string Question4H1 {
            get {
                return ResourceManager.GetString("Question4H1", resourceCulture);
            }
        }
        
        internal static string Question4Title {
            get {
                return ResourceManager.GetString("Question4Title", resourceCulture);
            }
        }
        
        internal static string Question5_1 {
            get {
                return ResourceManager.GetString("Question5_1", resourceCulture);
            }
        }
        
        internal static string Question5H1 {
            get {
                return ResourceManager.GetString("Question5H1", resourceCulture);
            }
        }
        
        internal static string Question5Title {
            get {
                return ResourceManager.GetString("Question5Title", resourceCulture);
            }
        }
        
        internal static string Question6_1 {
            get {
                return ResourceManager.GetString("Question6_1", resourceCulture);
            }
        }
        
        internal static string Question6_2 {
            get {
                return ResourceManager.GetString("Question6_2", resourceCulture);
            }
        }
        
        internal static string Question6_3 {
            get {
                return ResourceManager.GetString("Question6_3", resourceCulture);
            }
        }
        
        internal static string Question6_4 {
            get {
                return ResourceManager.GetString("Question6_4", resourceCulture);
            }
        }
        
        internal static string Question6Title {
            get {
                return ResourceManager.GetString("Question6Title", resourceCulture);
            }
        }
        
        internal static string Question7_1 {
            get {
                return ResourceManager.GetString("Question7_1", resourceCulture);
            }
        }
        
        internal static string Question7_2 {
            get {
                return ResourceManager.GetString("Question7_2", resourceCulture);
            }
        }
        
        internal static string Question7Baggage {
            get {
                return ResourceManager.GetString("Question7Baggage", resourceCulture);
            }
        }
        
        internal static string Question7Title {
            get {
                return ResourceManager.GetString("Question7Title", resourceCulture);
            }
        }
        
        internal static string QuestionExplanation {
            get {
                return ResourceManager.GetString("QuestionExplanation", resourceCulture);
            }
        }
        
        internal static string QuestionHead1 {
            get {
                return ResourceManager.GetString("QuestionHead1", resourceCulture);
            }
        }
        
        internal static string QuestionHead2 {
            get {
                return ResourceManager.GetString("QuestionHead2", resourceCulture);
            }
        }
        
        internal static string QuestionHead3 {
            get {
                return ResourceManager.GetString("QuestionHead3", resourceCulture);
            }
        }
        
        internal static string QuestionInformation {
            get {
                return ResourceManager.GetString("QuestionInformation", resourceCulture);
            }
        }
        
        internal static string QuestionListDot {
            get {
                return ResourceManager.GetString("QuestionListDot", resourceCulture);
            }
        }
        
        internal static string QuestionListNumber1 {
            get {
                return ResourceManager.GetString("QuestionListNumber1", resourceCulture);
            }
        }
        
        internal static string QuestionListNumber2 {
            get {
                return ResourceManager.GetString("QuestionListNumber2", resourceCulture);
            }
        }
        
        internal static string QuestionListNumber3 {
            get {
                return ResourceManager.GetString("QuestionListNumber3", resourceCulture);
            }
        }
        
        internal static string QuestionListNumber4 {
            get {
                return ResourceManager.GetString("QuestionListNumber4", resourceCulture);
            }
        }
        
        internal static string QuestionListNumber5 {
            get {
                return ResourceManager.GetString("QuestionListNumber5", resourceCulture);
            }
        }
        
        internal static string QuestionListNumber6 {
            get {
                return ResourceManager.GetString("QuestionListNumber6", resourceCulture);
            }
        }
        
        internal static string QuestionListStar {
            get {
                return ResourceManager.GetString("QuestionListStar", resourceCulture);
            }
        }
        
        internal static string TutorialStart {
            get {
                return ResourceManager.GetString("TutorialStart", resourceCulture);
            }
        }
        
        internal static string TutorialTitle {
            get {
                return ResourceManager.GetString("TutorialTitle", resourceCulture);
            }
        }
        
        internal static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        internal static string UnitBottle {
            get {
                return ResourceManager.GetString("UnitBottle", resourceCulture);
            }
        }
        
        internal static string UnitBox {
            get {
                return ResourceManager.GetString("UnitBox", resourceCulture);
            }
        }
        
        internal static string UnitGram {
            get {
                return ResourceManager.GetString("UnitGram", resourceCulture);
            }
        }
        
        internal static string UnitOz {
            get {
                return ResourceManager.GetString("UnitOz", resourceCulture);
            }
        }
        
        internal static string UnitPersons {
            get {
                return ResourceManager.GetString("UnitPersons", resourceCulture);
            }
        }
        
        internal static string UnitPiece {
            get {
                return ResourceManager.GetString("UnitPiece", resourceCulture);
            }
        }
        
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
