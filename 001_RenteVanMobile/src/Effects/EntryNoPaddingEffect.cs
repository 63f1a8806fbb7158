/*
 * RoutingEffect with no properties. A platform effect registered as
 * "RenteVan.EntryNoPaddingEffect" does the work.
 */
using Xamarin.Forms;

namespace RenteVan.Mobile.Effects
{
    /// <summary>
    /// テキスト入力の内側余白を消すエフェクト
    /// </summary>
    public class EntryNoPaddingEffect : RoutingEffect
    {
        public EntryNoPaddingEffect() : base("RenteVan.EntryNoPaddingEffect")
        {
        }
    }
}
