/*
 * RoutingEffect that carries a TextColor as a plain property. It does nothing until the platform
 * resolves the ID "RenteVan.EntryStyleEffect".
 */
using Xamarin.Forms;

namespace RenteVan.Mobile.Effects
{
    /// <summary>
    /// 入力欄の文字色を指定するエフェクト（無効時も指定色で表示）
    /// </summary>
    public class EntryStyleEffect : RoutingEffect
    {
        public EntryStyleEffect() : base("RenteVan.EntryStyleEffect")
        {
        }

        /// <summary>
        /// 文字色
        /// </summary>
        public Color TextColor { get; set; }
    }
}
