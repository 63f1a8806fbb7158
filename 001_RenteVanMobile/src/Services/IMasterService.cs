/*
 * Contract for reading master reference lists such as HS codes, currencies, occupations and
 * prefectures. Most lookups come in pairs: a parameterless form and one taking a language string,
 * so callers can ask for a specific language. GetCultureMap and GetAddress have only the
 * parameterless form.
 */
using System.Collections.Generic;
using RenteVan.Mobile.Models;

namespace RenteVan.Mobile.Services
{
    public interface IMasterService
    {
        List<HSCodeMaster> GetHSCodeData();

        List<HSCodeMaster> GetHSCodeData(string language);

        List<CurrencyUnitMaster> GetCurrencyUnitData();

        List<CurrencyUnitMaster> GetCurrencyUnitData(string language);

        List<CounterWordMaster> GetCounterWordData();

        List<CounterWordMaster> GetCounterWordData(string language);

        List<OccupationMaster> GetOccupationData();

        List<OccupationMaster> GetOccupationData(string language);

        List<PrefectureMaster> GetPrefectureData();

        List<PrefectureMaster> GetPrefectureData(string language);

        List<LanguageMaster> GetLanguageData();

        List<LanguageMaster> GetLanguageData(string language);

        List<string> GetDeparturePoint();

        List<string> GetDeparturePoint(string language);

        List<CultureMap> GetCultureMap();

        List<AddressMaster> GetAddress();
    }
}
