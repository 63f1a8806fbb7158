/*
 * Keeps all saved customs declarations as one JSON list under a single key of the Xamarin.Forms
 * application properties, and creates, copies, updates, deletes and migrates entries in it. Each
 * write method reads the whole list back through GetCustomsDeclarations, changes it in memory and
 * reserializes the entire list into the same key. The list is persisted to storage only when the
 * method's save flag is set or Save is called. Entries are identified by their Id string, so a
 * caller must keep the Id of any DeclarationInfo it later updates or deletes. Fresh declarations
 * come from CreateDeclaration, which the copy and family helpers build on.
 */
using RenteVan.Models;
using RenteVan.Mobile.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace RenteVan.Mobile.Services
{
    public class DeclarationService : IDeclarationService
    {
        /// <summary>
        /// The single property key holding the serialized list; every read and write in this class
        /// goes through it.
        /// </summary>
        static readonly string DECLARATIONS_SAVE_KEY = "CUSTOMS_DECLARATIONS";
        /// <summary>
        /// The number of yes/no questions a declaration carries. Padding in CreateDeclaration and
        /// MigrateVersion103to104 depends on it, and DecisionTableService reads these answers into
        /// slots 0 to 6 of its match key.
        /// </summary>
        static readonly uint QUESTION_COUNT = 7;

        public DeclarationInfo CreateDeclaration()
        {
            // A new Guid Id and IsNew set to true mark an entry that has not been stored yet.
            // Nested objects are created empty so later pages can set their fields without
            // creating them first.
            var declaration = new DeclarationInfo
            {
                Id = Guid.NewGuid().ToString(),
                IsNew = true,
                CustomsDeclaration = new CustomsDeclaration
                {
                    Version = Constants.VersionInfo,
                    IsDummyCode = false,
                    BasicInfo = new BasicInfo(),
                    ImmigrationInfo = new ImmigrationInfo(),
                    YesNoQuestions = new List<YesNoQuestion>(),
                    MainArticle = new MainArticle(),
                    UnaccompaniedBaggage = new UnaccompaniedBaggage(),
                    OtherArticles = new List<OtherArticle>(),
                    UpdateTime = DateTime.Now
                }
            };
            //疑問点が増えた場合はここ要調整
            while (declaration.CustomsDeclaration.YesNoQuestions.Count < QUESTION_COUNT)
            {
                // Pads the empty question list with blank questions until it holds exactly
                // QUESTION_COUNT entries.
                declaration.CustomsDeclaration.YesNoQuestions.Add(new YesNoQuestion());
            }
            return declaration;
        }

        public void AddCustomsDeclaration(DeclarationInfo declaration, bool save = false)
        {
            // Appends without checking for an existing Id, so adding the same declaration twice
            // stores two entries with that Id.
            var dc = GetCustomsDeclarations();
            if (dc == null)
                dc = new List<DeclarationInfo>();
            declaration.CustomsDeclaration.UpdateTime = DateTime.Now;
            dc.Add(declaration);
            string string_new = JsonConvert.SerializeObject(dc);
            // Only the in-memory properties change here; writing them to storage is left to Save.
            Application.Current.Properties[DECLARATIONS_SAVE_KEY] = string_new;
            if (save)
            {
                Save();
            }
        }

        public List<DeclarationInfo> GetCustomsDeclarations()
        {
            List<DeclarationInfo> dc;
            if (Application.Current.Properties.TryGetValue(DECLARATIONS_SAVE_KEY, out object declarations_string))
            {
                // Each call deserializes a fresh list, so changes made to the returned objects are
                // kept only when the objects are passed back to an update method.
                dc = JsonConvert.DeserializeObject<List<DeclarationInfo>>((string)declarations_string);
            }
            else
            {
                dc = new List<DeclarationInfo>();
            }
            return dc;
        }

        public void UpdateCustomsDeclaration(DeclarationInfo declaration, bool save = false)
        {
            var dc = GetCustomsDeclarations();
            if (dc == null)
                dc = new List<DeclarationInfo>();
            // An unknown Id is appended, as in AddCustomsDeclaration. A known Id is replaced only
            // when IsUpdated reports a change, which also sets a new UpdateTime; an unchanged
            // entry keeps its old UpdateTime.
            var current = dc.FirstOrDefault(c => c.Id == declaration.Id);
            if (current == null)
            {
                declaration.CustomsDeclaration.UpdateTime = DateTime.Now;
                dc.Add(declaration);
            }
            else if (IsUpdated(current, declaration))
            {
                declaration.CustomsDeclaration.UpdateTime = DateTime.Now;
                // Removing and inserting at the same index keeps the entry in its original
                // position in the list.
                int index = dc.IndexOf(current);
                dc.RemoveAt(index);
                dc.Insert(index, declaration);
            }
            // The list is reserialized even when nothing changed, so the property is rewritten on
            // every call.
            string string_new = JsonConvert.SerializeObject(dc);
            Application.Current.Properties[DECLARATIONS_SAVE_KEY] = string_new;
            if (save)
            {
                Save();
            }
        }
        /// <summary>
        /// Compares the serialized JSON of both CustomsDeclaration objects plus the IsNew flag;
        /// other DeclarationInfo fields, such as the various keys, are not compared. UpdateTime is
        /// part of that JSON, so two declarations differing only in UpdateTime count as changed.
        /// </summary>
        bool IsUpdated(DeclarationInfo cd1, DeclarationInfo cd2)
        {
            string str1 = JsonConvert.SerializeObject(cd1.CustomsDeclaration);
            string str2 = JsonConvert.SerializeObject(cd2.CustomsDeclaration);
            if (!str1.Equals(str2))
                return true;
            if (cd1.IsNew != cd2.IsNew)
                return true;
            return false;
        }

        public bool DeleteCustomsDeclaration(DeclarationInfo declaration, bool save = false)
        {
            // Removes every entry with the declaration's Id and returns true when at least one was
            // removed. The list is written back whether or not anything was removed.
            bool removed = false;
            var dc = GetCustomsDeclarations();
            if (dc != null)
                removed = dc.RemoveAll((c) => c.Id == declaration.Id) > 0;

            string string_new = JsonConvert.SerializeObject(dc);
            Application.Current.Properties[DECLARATIONS_SAVE_KEY] = string_new;
            if (save)
            {
                Save();
            }
            return removed;
        }

        public void Save()
        {
            // Persists all application properties at once, including keys other than the
            // declarations list.
            Application.Current.SavePropertiesAsync();
        }

        //入国情報コピー
        public DeclarationInfo CopyDeclaration(DeclarationInfo declarationInfo)
        {
            // Starts from a fresh declaration with a new Id, so answers, articles and immigration
            // info begin empty while name, occupation and passport number are copied.
            var declaration = CreateDeclaration();

            // 氏名、職業、旅券番号
            declaration.CustomsDeclaration.BasicInfo.Name = declarationInfo.CustomsDeclaration.BasicInfo.Name;
            declaration.OccupationKey = declarationInfo.OccupationKey;
            declaration.CustomsDeclaration.BasicInfo.Occupation = declarationInfo.CustomsDeclaration.BasicInfo.Occupation;
            declaration.CustomsDeclaration.BasicInfo.PassportNumber = declarationInfo.CustomsDeclaration.BasicInfo.PassportNumber;

            //既存コードに対応して引き継ぐ条件修正
            if (LanguageMaster.IsLanguageSettingJapanese())
            {
                // Telephone and the address fields, with their prefecture key, are carried over
                // only when the language setting is Japanese.
                declaration.CustomsDeclaration.BasicInfo.Telephone = declarationInfo.CustomsDeclaration.BasicInfo.Telephone;
                declaration.PrefectureKey = declarationInfo.PrefectureKey;
                declaration.CustomsDeclaration.BasicInfo.Prefecture = declarationInfo.CustomsDeclaration.BasicInfo.Prefecture;
                declaration.CustomsDeclaration.BasicInfo.City = declarationInfo.CustomsDeclaration.BasicInfo.City;
                declaration.CustomsDeclaration.BasicInfo.Address = declarationInfo.CustomsDeclaration.BasicInfo.Address;

            }
            // その他の引継物品は存在しないので、一時に対象なし
            AddCustomsDeclaration(declaration, true);
            // The copy has already been stored and saved by the add call, so
            // UpdateCustomsDeclaration will later find it by its new Id.
            return declaration;
        }

        //家族情報引き継ぎ
        public DeclarationInfo AddFamilyDeclaration(DeclarationInfo declarationInfo)
        {
            // Builds a fellow traveller's declaration that shares the address, telephone, arrival
            // date, departure point, flight number and companion counts, but not name, occupation
            // or passport number. It is stored and saved before being returned.
            var declaration = CreateDeclaration();
            //既存コード合わせ
            declaration.PrefectureKey = declarationInfo.PrefectureKey;
            declaration.CustomsDeclaration.BasicInfo.Prefecture = declarationInfo.CustomsDeclaration.BasicInfo.Prefecture;
            declaration.CustomsDeclaration.BasicInfo.City = declarationInfo.CustomsDeclaration.BasicInfo.City;
            declaration.CustomsDeclaration.BasicInfo.Address = declarationInfo.CustomsDeclaration.BasicInfo.Address;
            declaration.CustomsDeclaration.BasicInfo.Telephone = declarationInfo.CustomsDeclaration.BasicInfo.Telephone;

            declaration.CustomsDeclaration.ImmigrationInfo.ImmigrationDate = declarationInfo.CustomsDeclaration.ImmigrationInfo.ImmigrationDate;
            declaration.CustomsDeclaration.ImmigrationInfo.DeparturePoint = declarationInfo.CustomsDeclaration.ImmigrationInfo.DeparturePoint;
            declaration.CustomsDeclaration.ImmigrationInfo.FlightNo = declarationInfo.CustomsDeclaration.ImmigrationInfo.FlightNo;
            //同行者の人数
            declaration.CustomsDeclaration.ImmigrationInfo.FellowPassengerO20 = declarationInfo.CustomsDeclaration.ImmigrationInfo.FellowPassengerO20;
            declaration.CustomsDeclaration.ImmigrationInfo.FellowPassenger6to19 = declarationInfo.CustomsDeclaration.ImmigrationInfo.FellowPassenger6to19;
            declaration.CustomsDeclaration.ImmigrationInfo.FellowPassengerU6 = declarationInfo.CustomsDeclaration.ImmigrationInfo.FellowPassengerU6;

            AddCustomsDeclaration(declaration, true);
            return declaration;
        }

        /// <summary>旧バージョンデータは 質問数・配列数が増えて型不一致するため、再定義する。</summary>
        public async void MigrateVersion103to104(List<DeclarationInfo> declarations, string declarationId)
        {
            //保存データを探す
            var declaration = declarations.FirstOrDefault(d => d.Id == declarationId);
            // An Id not found in the given list leaves both the list and storage untouched.
            if (declaration == null)
                return;

            // Resets the version, answers, baggage and articles to a fresh state sized by
            // QUESTION_COUNT while keeping basic and immigration info, so previously entered
            // answers and articles are discarded.
            declaration.CustomsDeclaration.Version = Constants.VersionInfo;
            declaration.CustomsDeclaration.YesNoQuestions = new List<YesNoQuestion>();
            //疑問点が増えた場合はここ要調整
            while (declaration.CustomsDeclaration.YesNoQuestions.Count < QUESTION_COUNT)
            {
                declaration.CustomsDeclaration.YesNoQuestions.Add(new YesNoQuestion());
            }
            declaration.CustomsDeclaration.UnaccompaniedBaggage = new UnaccompaniedBaggage();
            declaration.CustomsDeclaration.MainArticle = new MainArticle();
            declaration.CustomsDeclaration.OtherArticles = new List<OtherArticle>();

            // 以下情報は古いため、未入力に戻す。
            declaration.HSKeys = new int[8];
            // Currency and counter-word keys are reset to eight zeros, like the HS keys, so
            // earlier selections read as not yet entered.
            declaration.CurrencyKeys = new int[8];
            declaration.CounterWordKeys = new int[8];

            // The whole list passed in is serialized, so it must be the full saved list, such as
            // the one GetCustomsDeclarations returns. Passing only some entries would overwrite
            // storage with just those entries.
            string string_new = JsonConvert.SerializeObject(declarations);
            Application.Current.Properties[DECLARATIONS_SAVE_KEY] = string_new;
            await Application.Current.SavePropertiesAsync();
        }
    }
}
