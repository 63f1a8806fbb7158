using System;
using System.Linq;
using Newtonsoft.Json;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using RenteVan.Models;
using Xunit;

namespace RenteVan.Tests
{
    // DeclarationService keeps the declarations in Application.Current.Properties: each test runs the real App.
    public class DeclarationServiceTests
    {
        static DeclarationInfo Filled(DeclarationService service, string name)
        {
            var declaration = service.CreateDeclaration();
            declaration.CustomsDeclaration.BasicInfo = new BasicInfo
            {
                Name = name, PassportNumber = "TR1234567", Occupation = "1000", Telephone = "0312345678",
                Prefecture = "13", City = "Chiyoda", Address = "1-1 Kasumigaseki",
            };
            declaration.OccupationKey = 1;
            declaration.PrefectureKey = 13;
            declaration.CustomsDeclaration.ImmigrationInfo = new ImmigrationInfo
            {
                ImmigrationDate = new DateTime(2030, 4, 1), FlightNo = "JL123", DeparturePoint = "Seoul",
                FellowPassengerO20 = 1, FellowPassenger6to19 = 2, FellowPassengerU6 = 3,
            };
            return declaration;
        }

        static DeclarationInfo Clone(DeclarationInfo declaration) =>
            JsonConvert.DeserializeObject<DeclarationInfo>(JsonConvert.SerializeObject(declaration));

        // A new declaration has its own Id, the current version and 7 unanswered questions. Update finds the
        // stored one by Id and replaces it where it stands (an unchanged one keeps its update time, an unknown Id
        // is appended); delete removes by Id and tells whether it did; what is saved is there at the next start.
        [Fact]
        public void AddUpdateAndDeleteWorkByIdAndAreKeptForTheNextStart()
        {
            using var app = AppHarness.Start("en-US");
            var service = new DeclarationService();
            var first = Filled(service, "FIRST");
            var second = Filled(service, "SECOND");
            Assert.NotEqual(first.Id, second.Id);
            Assert.True(first.IsNew);
            Assert.Equal("2", first.CustomsDeclaration.Version);
            Assert.Equal(7, first.CustomsDeclaration.YesNoQuestions.Count(q => q.Answer == null));
            service.AddCustomsDeclaration(first, true);
            service.AddCustomsDeclaration(second, true);

            var stamped = service.GetCustomsDeclarations()[0].CustomsDeclaration.UpdateTime;
            service.UpdateCustomsDeclaration(Clone(service.GetCustomsDeclarations()[0]), true);
            Assert.Equal(stamped, service.GetCustomsDeclarations()[0].CustomsDeclaration.UpdateTime);

            var edited = Clone(first);
            edited.CustomsDeclaration.BasicInfo.Name = "EDITED";
            service.UpdateCustomsDeclaration(edited, true);
            var third = service.CreateDeclaration();
            service.UpdateCustomsDeclaration(third, true);
            Assert.Equal(new[] { first.Id, second.Id, third.Id }, service.GetCustomsDeclarations().Select(d => d.Id));
            Assert.Equal("EDITED", service.GetCustomsDeclarations()[0].CustomsDeclaration.BasicInfo.Name);

            Assert.True(service.DeleteCustomsDeclaration(second, true));
            Assert.False(service.DeleteCustomsDeclaration(second, true));

            using var later = app.Restart();
            var kept = new DeclarationService().GetCustomsDeclarations();
            Assert.Equal(new[] { first.Id, third.Id }, kept.Select(d => d.Id));
            Assert.Equal("EDITED", kept[0].CustomsDeclaration.BasicInfo.Name);
        }

        // A copy is a new, saved declaration with name, passport and occupation; phone and address come along only
        // when the app is in Japanese; the arrival never does.
        [Fact]
        public void CopyCarriesTheTravellerAndOnlyInJapaneseThePhoneAndAddress()
        {
            foreach (var (culture, japanese) in new[] { ("en-US", false), ("ja-JP", true) })
            {
                using var app = AppHarness.Start(culture);
                var service = new DeclarationService();
                var source = Filled(service, "ZEIKAN TARO");
                service.AddCustomsDeclaration(source, true);

                var copy = service.CopyDeclaration(source);
                Assert.NotEqual(source.Id, copy.Id);
                Assert.True(copy.IsNew);
                Assert.Equal(new[] { source.Id, copy.Id }, service.GetCustomsDeclarations().Select(d => d.Id));
                var from = source.CustomsDeclaration.BasicInfo;
                var to = copy.CustomsDeclaration.BasicInfo;
                Assert.Equal((from.Name, from.PassportNumber, from.Occupation, 1), (to.Name, to.PassportNumber, to.Occupation, copy.OccupationKey));
                var address = (from.Telephone, from.Prefecture, from.City, from.Address, 13);
                Assert.Equal(japanese ? address : (null, null, null, null, 0), (to.Telephone, to.Prefecture, to.City, to.Address, copy.PrefectureKey));
                Assert.Null(copy.CustomsDeclaration.ImmigrationInfo.FlightNo);
            }
        }
    }
}
