/*
 * Wraps a list of address strings deserialized from the JSON key "addr" and exposes positions 0 to
 * 3 as postal code, prefecture, municipality and town area, each with double quotes removed;
 * ToString joins the last three for display.
 */
using Newtonsoft.Json;
using Prism.Mvvm;
using System.Collections.Generic;

namespace RenteVan.Mobile.Models
{
    public class AddressMaster : BindableBase
    {

        [JsonProperty("addr")]
        public List<string> listAddr { get; set; }

        public string PostalCode
        {
            get
            {
                // Every address getter indexes listAddr directly, so the list must hold at least
                // four entries or the getter throws.
                return listAddr[0].Replace("\"", string.Empty);
            }
        }

        public string AddressPrefectures
        {
            get
            {
                return listAddr[1].Replace("\"", string.Empty);
            }
        }
        public string AddressMunicipality
        {
            get
            {
                return listAddr[2].Replace("\"", string.Empty);
            }
        }
        public string AddressTownArea
        {
            get
            {
                return listAddr[3].Replace("\"", string.Empty);
            }
        }

        public AddressMaster(List<string> data)
        {
            listAddr = data;

        }

        /// <summary>
        /// For entries ["\"A\"", "\"B\"", "\"C\"", "\"D\""] this returns "B C D ", with a trailing
        /// space because a separator follows each part, including the last.
        /// </summary>
        public override string ToString()
        {
            var separator = " ";
            var str = new System.Text.StringBuilder();
            str.Append(AddressPrefectures);
            str.Append(separator);
            str.Append(AddressMunicipality);
            str.Append(separator);
            str.Append(AddressTownArea);
            str.Append(separator);
            return str.ToString();
        }
    }
}
