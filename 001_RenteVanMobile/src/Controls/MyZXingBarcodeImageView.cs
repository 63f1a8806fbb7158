using ZXing.Net.Mobile.Forms;

namespace RenteVan.Mobile.Controls
{
    /// <summary>
    /// QRコード表示用イメージ（BarcodeValueをBarcodeOptionsの大きさで描画）
    /// </summary>
    public class MyZXingBarcodeImageView : ZXingBarcodeImageView
    {
    }
}
