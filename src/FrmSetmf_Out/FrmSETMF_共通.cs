/*
 * Item numbers that index gudt項目Data and the per-item control arrays, within 1..30.
 */
namespace FrmSetmf_Out
{
    /// <summary>
    /// 条件項目の番号(gudt項目Data の添字)
    /// </summary>
    public static class FrmSETMF_共通
    {
        public const int C_商品 = 10;
        public const int C_レジ番号 = 15;
        public const int C_移動先店舗 = 23;
        public const int C_ダミー1 = 28;
        public const int C_ダミー2 = 29;
        public const int C_ダミー3 = 30;
    }
}
