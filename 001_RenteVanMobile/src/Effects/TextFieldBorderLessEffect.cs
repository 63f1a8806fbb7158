/*
 * RoutingEffect with no properties. It is resolved by the ID "RenteVan.TextFieldBorderLessEffect"
 * to an effect registered on the platform.
 */
using Xamarin.Forms;

namespace RenteVan.Mobile.Effects
{
    /// <summary>
    /// テキスト入力の枠線を消すエフェクト
    /// </summary>
    public class TextFieldBorderLessEffect : RoutingEffect
    {
        public TextFieldBorderLessEffect() : base("RenteVan.TextFieldBorderLessEffect")
        {
        }
    }
}
