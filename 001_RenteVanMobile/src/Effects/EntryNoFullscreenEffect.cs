/*
 * RoutingEffect with no properties. Its ID "RenteVan.EntryNoFullscreenEffect" must match an effect
 * registered by the platform.
 */
using Xamarin.Forms;

namespace RenteVan.Mobile.Effects
{
    /// <summary>
    /// 横向き時に全画面入力にしないエフェクト
    /// </summary>
    public class EntryNoFullscreenEffect : RoutingEffect
    {
        public EntryNoFullscreenEffect() : base("RenteVan.EntryNoFullscreenEffect")
        {
        }
    }
}
