using Xamarin.Forms;

namespace RenteVan.Mobile.Effects
{
    /// <summary>
    /// キーボードの入力方式を指定するエフェクト
    /// </summary>
    public class InputTypeEffect : RoutingEffect
    {
        public InputTypeEffect() : base("RenteVan.InputTypeEffect")
        {
        }

        /// <summary>
        /// 入力方式
        /// </summary>
        public InputType InputType { get; set; }
    }

    /// <summary>
    /// 入力方式（CapsLockOn: 大文字入力で開始）
    /// </summary>
    public enum InputType
    {
        Default,
        CapsLockOn,
    }
}
