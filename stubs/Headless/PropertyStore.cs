// Stands in for the phone platform's store of Application.Properties (a file in the app's private folder).
// The folder is HeadlessPlatform.DataFolder, so a start, a test or a try each keep their own.
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace RenteVan.Headless
{
    public class PropertyStore : IDeserializer
    {
        static string FilePath => Path.Combine(HeadlessPlatform.DataFolder, "PropertyStore.forms");

        static DataContractSerializer Serializer => new DataContractSerializer(typeof(Dictionary<string, object>));

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = null;
            if (File.Exists(FilePath))
            {
                using (var stream = File.OpenRead(FilePath))
                {
                    properties = (IDictionary<string, object>)Serializer.ReadObject(stream);
                }
            }
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Directory.CreateDirectory(HeadlessPlatform.DataFolder);
            var temp = FilePath + ".tmp";
            using (var stream = File.Create(temp))
            {
                Serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            }
            File.Move(temp, FilePath, true);
            return Task.CompletedTask;
        }
    }
}
