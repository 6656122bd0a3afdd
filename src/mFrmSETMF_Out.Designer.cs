using System;
using System.Drawing;
using System.Windows.Forms;
using ClassLibrary1;

namespace FrmSetmf_Out
{
    partial class mFrmSETMF_Out
    {
        private FlowLayoutPanel pnl条件;
        private cntNnsTextBox txt01日付From, txt01日付To, txt02時間From, txt02時間To, txt03店舗From, txt03店舗To,
            txt04大分類From, txt04大分類To, txt05分類From, txt05分類To, txt06部門From, txt06部門To,
            txt07仕入From, txt07仕入To, txt08メーカーFrom, txt08メーカーTo, txt09クラスFrom, txt09クラスTo,
            txt10商品From, txt10商品To, txt11担当From, txt11担当To, txt12顧客From, txt12顧客To,
            txt15レジ番号From, txt15レジ番号To, txt23移動先店舗From, txt23移動先店舗To, txt27発注日付From, txt27発注日付To,
            txt28ダミー1From, txt28ダミー1To, txt29ダミー2From, txt29ダミー2To, txt30ダミー3From, txt30ダミー3To;
        private ComboBox cbo03店舗_F, cbo03店舗_T, cbo04大分類_F, cbo04大分類_T, cbo05分類_F, cbo05分類_T,
            cbo06部門_F, cbo06部門_T, cbo07仕入_F, cbo07仕入_T, cbo08メーカー_F, cbo08メーカー_T, cbo09クラス_F, cbo09クラス_T;
        private Label lbl07仕入NmFrom, lbl07仕入NmTo, lbl08メーカーNmFrom, lbl08メーカーNmTo, lbl09クラスNmFrom, lbl09クラスNmTo;
        private DataGridView dgvBody;
        private cntFP CntFP;

        // 項目番号ごとの行・To 側パネル・コード欄(無い項目は null)
        private Panel[] mpnl項目 = new Panel[31];
        private Panel[] mpnl項目To = new Panel[31];
        private cntNnsTextBox[] mtxt項目From = new cntNnsTextBox[31];
        private cntNnsTextBox[] mtxt項目To = new cntNnsTextBox[31];
        private ComboBox[] mcbo項目From = new ComboBox[31];
        private ComboBox[] mcbo項目To = new ComboBox[31];

        private void InitializeComponent()
        {
            this.pnl条件 = new FlowLayoutPanel();
            this.dgvBody = new DataGridView();
            this.CntFP = new cntFP();
            this.SuspendLayout();

            this.pnl条件.SetBounds(8, 8, 1110, 240);
            this.pnl条件.FlowDirection = FlowDirection.TopDown;
            // 行: 種類 0:コード欄のみ 1:＋コンボ 2:＋名称ラベルとコンボ
            subRow(1, "日付", 0, out txt01日付From, out txt01日付To, out _, out _, out _, out _);
            subRow(2, "時間", 0, out txt02時間From, out txt02時間To, out _, out _, out _, out _);
            subRow(3, "店舗", 1, out txt03店舗From, out txt03店舗To, out cbo03店舗_F, out cbo03店舗_T, out _, out _);
            subRow(4, "大分類", 1, out txt04大分類From, out txt04大分類To, out cbo04大分類_F, out cbo04大分類_T, out _, out _);
            subRow(5, "分類", 1, out txt05分類From, out txt05分類To, out cbo05分類_F, out cbo05分類_T, out _, out _);
            subRow(6, "部門", 1, out txt06部門From, out txt06部門To, out cbo06部門_F, out cbo06部門_T, out _, out _);
            subRow(7, "仕入", 2, out txt07仕入From, out txt07仕入To, out cbo07仕入_F, out cbo07仕入_T, out lbl07仕入NmFrom, out lbl07仕入NmTo);
            subRow(8, "メーカー", 2, out txt08メーカーFrom, out txt08メーカーTo, out cbo08メーカー_F, out cbo08メーカー_T, out lbl08メーカーNmFrom, out lbl08メーカーNmTo);
            subRow(9, "クラス", 2, out txt09クラスFrom, out txt09クラスTo, out cbo09クラス_F, out cbo09クラス_T, out lbl09クラスNmFrom, out lbl09クラスNmTo);
            subRow(10, "商品", 0, out txt10商品From, out txt10商品To, out _, out _, out _, out _);
            subRow(11, "担当", 0, out txt11担当From, out txt11担当To, out _, out _, out _, out _);
            subRow(12, "顧客", 0, out txt12顧客From, out txt12顧客To, out _, out _, out _, out _);
            subRow(15, "レジ番号", 0, out txt15レジ番号From, out txt15レジ番号To, out _, out _, out _, out _);
            subRow(23, "移動先店舗", 0, out txt23移動先店舗From, out txt23移動先店舗To, out _, out _, out _, out _);
            subRow(27, "発注日付", 0, out txt27発注日付From, out txt27発注日付To, out _, out _, out _, out _);
            subRow(28, "ダミー1", 0, out txt28ダミー1From, out txt28ダミー1To, out _, out _, out _, out _);
            subRow(29, "ダミー2", 0, out txt29ダミー2From, out txt29ダミー2To, out _, out _, out _, out _);
            subRow(30, "ダミー3", 0, out txt30ダミー3From, out txt30ダミー3To, out _, out _, out _, out _);

            this.txt03店舗From.DoubleClick += new EventHandler(this.txt03店舗From_DoubleClick);
            this.txt03店舗To.DoubleClick += new EventHandler(this.txt03店舗To_DoubleClick);
            this.txt04大分類From.DoubleClick += new EventHandler(this.txt04大分類From_DoubleClick);
            this.txt04大分類To.DoubleClick += new EventHandler(this.txt04大分類To_DoubleClick);
            this.txt05分類From.DoubleClick += new EventHandler(this.txt05分類From_DoubleClick);
            this.txt05分類To.DoubleClick += new EventHandler(this.txt05分類To_DoubleClick);
            this.txt06部門From.DoubleClick += new EventHandler(this.txt06部門From_DoubleClick);
            this.txt06部門To.DoubleClick += new EventHandler(this.txt06部門To_DoubleClick);
            this.txt07仕入From.DoubleClick += new EventHandler(this.txt07仕入From_DoubleClick);
            this.txt07仕入To.DoubleClick += new EventHandler(this.txt07仕入To_DoubleClick);
            this.txt08メーカーFrom.DoubleClick += new EventHandler(this.txt08メーカーFrom_DoubleClick);
            this.txt08メーカーTo.DoubleClick += new EventHandler(this.txt08メーカーTo_DoubleClick);
            this.txt09クラスFrom.DoubleClick += new EventHandler(this.txt09クラスFrom_DoubleClick);
            this.txt09クラスTo.DoubleClick += new EventHandler(this.txt09クラスTo_DoubleClick);
            this.txt10商品From.DoubleClick += new EventHandler(this.txt10商品From_DoubleClick);
            this.txt10商品To.DoubleClick += new EventHandler(this.txt10商品To_DoubleClick);
            this.txt11担当From.DoubleClick += new EventHandler(this.txt11担当From_DoubleClick);
            this.txt11担当To.DoubleClick += new EventHandler(this.txt11担当To_DoubleClick);
            this.txt12顧客From.DoubleClick += new EventHandler(this.txt12顧客From_DoubleClick);
            this.txt12顧客To.DoubleClick += new EventHandler(this.txt12顧客To_DoubleClick);
            this.txt15レジ番号From.DoubleClick += new EventHandler(this.txt15レジ番号From_DoubleClick);
            this.txt15レジ番号To.DoubleClick += new EventHandler(this.txt15レジ番号To_DoubleClick);
            this.txt23移動先店舗From.DoubleClick += new EventHandler(this.txt23移動先店舗From_DoubleClick);
            this.txt23移動先店舗To.DoubleClick += new EventHandler(this.txt23移動先店舗To_DoubleClick);

            this.txt01日付From.KeyDown += new KeyEventHandler(this.txt01日付From_KeyDown);
            this.txt02時間From.KeyDown += new KeyEventHandler(this.txt02時間From_KeyDown);
            this.txt03店舗From.KeyDown += new KeyEventHandler(this.txt03店舗From_KeyDown);
            this.txt04大分類From.KeyDown += new KeyEventHandler(this.txt04大分類From_KeyDown);
            this.txt05分類From.KeyDown += new KeyEventHandler(this.txt05分類From_KeyDown);
            this.txt06部門From.KeyDown += new KeyEventHandler(this.txt06部門From_KeyDown);
            this.txt07仕入From.KeyDown += new KeyEventHandler(this.txt07仕入From_KeyDown);
            this.txt08メーカーFrom.KeyDown += new KeyEventHandler(this.txt08メーカーFrom_KeyDown);
            this.txt09クラスFrom.KeyDown += new KeyEventHandler(this.txt09クラスFrom_KeyDown);
            this.txt10商品From.KeyDown += new KeyEventHandler(this.txt10商品From_KeyDown);
            this.txt11担当From.KeyDown += new KeyEventHandler(this.txt11担当From_KeyDown);

            this.txt28ダミー1To.LostFocus += new EventHandler(this.txt28ダミー1To_LostFocus);
            this.txt29ダミー2From.LostFocus += new EventHandler(this.txt29ダミー2From_LostFocus);
            this.txt29ダミー2To.LostFocus += new EventHandler(this.txt29ダミー2To_LostFocus);
            this.txt30ダミー3From.LostFocus += new EventHandler(this.txt30ダミー3From_LostFocus);
            this.txt30ダミー3To.LostFocus += new EventHandler(this.txt30ダミー3To_LostFocus);

            this.cbo07仕入_F.DropDown += new EventHandler(this.cbo07仕入_F_DropDown);
            this.cbo07仕入_F.DropDownClosed += new EventHandler(this.cbo07仕入_F_DropDownClosed);
            this.cbo07仕入_F.SelectionChangeCommitted += new EventHandler(this.cbo07仕入_F_SelectionChangeCommitted);
            this.cbo07仕入_T.DropDown += new EventHandler(this.cbo07仕入_T_DropDown);
            this.cbo07仕入_T.DropDownClosed += new EventHandler(this.cbo07仕入_T_DropDownClosed);
            this.cbo07仕入_T.SelectionChangeCommitted += new EventHandler(this.cbo07仕入_T_SelectionChangeCommitted);
            this.cbo08メーカー_F.DropDown += new EventHandler(this.cbo08メーカー_F_DropDown);
            this.cbo08メーカー_F.DropDownClosed += new EventHandler(this.cbo08メーカー_F_DropDownClosed);
            this.cbo08メーカー_F.SelectionChangeCommitted += new EventHandler(this.cbo08メーカー_F_SelectionChangeCommitted);
            this.cbo08メーカー_T.DropDown += new EventHandler(this.cbo08メーカー_T_DropDown);
            this.cbo08メーカー_T.DropDownClosed += new EventHandler(this.cbo08メーカー_T_DropDownClosed);
            this.cbo08メーカー_T.SelectionChangeCommitted += new EventHandler(this.cbo08メーカー_T_SelectionChangeCommitted);
            this.cbo09クラス_F.DropDown += new EventHandler(this.cbo09クラス_F_DropDown);
            this.cbo09クラス_F.DropDownClosed += new EventHandler(this.cbo09クラス_F_DropDownClosed);
            this.cbo09クラス_F.SelectionChangeCommitted += new EventHandler(this.cbo09クラス_F_SelectionChangeCommitted);
            this.cbo09クラス_T.DropDown += new EventHandler(this.cbo09クラス_T_DropDown);
            this.cbo09クラス_T.DropDownClosed += new EventHandler(this.cbo09クラス_T_DropDownClosed);
            this.cbo09クラス_T.SelectionChangeCommitted += new EventHandler(this.cbo09クラス_T_SelectionChangeCommitted);

            // マスター呼出しの結果をダブルクリックしたコード欄へ(各 DoubleClick 処理の後)
            for (int intNo = 1; intNo <= 30; intNo++)
            {
                if (mtxt項目From[intNo] != null)
                {
                    mtxt項目From[intNo].DoubleClick += new EventHandler(this.txt項目_HomeSet);
                    mtxt項目To[intNo].DoubleClick += new EventHandler(this.txt項目_HomeSet);
                }
            }

            this.dgvBody.SetBounds(8, 256, 1110, 380);
            this.dgvBody.AutoGenerateColumns = false;
            this.dgvBody.ReadOnly = true;
            this.dgvBody.AllowUserToAddRows = false;
            this.dgvBody.AllowUserToDeleteRows = false;
            this.dgvBody.MultiSelect = false;
            this.dgvBody.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvBody.TabIndex = 40;

            this.CntFP.SetBounds(8, 642, 1110, 72);
            this.CntFP.cntFkey_Down += new cntFP.cntFkey_DownEventHandler(this.CntFP_cntFkey_Down);

            this.ClientSize = new Size(1126, 720);
            this.Controls.Add(this.pnl条件);
            this.Controls.Add(this.dgvBody);
            this.Controls.Add(this.CntFP);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "mFrmSETMF_Out";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 条件１行(表題、From 欄、～、To 側パネル)を作る。
        /// </summary>
        private void subRow(int intNo, string strCaption, int intKind, out cntNnsTextBox txtF, out cntNnsTextBox txtT,
            out ComboBox cboF, out ComboBox cboT, out Label lblF, out Label lblT)
        {
            var pnlRow = new Panel { Size = new Size(548, 26), Margin = new Padding(0, 0, 4, 0), TabIndex = intNo };
            var pnlTo = new Panel { Bounds = new Rectangle(320, 0, 228, 26), TabIndex = 2 };
            pnlRow.Controls.Add(new Label { Text = strCaption, Bounds = new Rectangle(0, 4, 76, 20) });
            pnlRow.Controls.Add(new Label { Text = "～", Bounds = new Rectangle(304, 4, 16, 20) });
            subRowSide(pnlRow, 76, intKind, out txtF, out cboF, out lblF);
            subRowSide(pnlTo, 0, intKind, out txtT, out cboT, out lblT);
            pnlRow.Controls.Add(pnlTo);
            this.pnl条件.Controls.Add(pnlRow);
            mpnl項目[intNo] = pnlRow;
            mpnl項目To[intNo] = pnlTo;
            mtxt項目From[intNo] = txtF;
            mtxt項目To[intNo] = txtT;
            mcbo項目From[intNo] = cboF;
            mcbo項目To[intNo] = cboT;
        }

        private void subRowSide(Panel pnl, int x, int intKind, out cntNnsTextBox txt, out ComboBox cbo, out Label lbl)
        {
            txt = new cntNnsTextBox { Bounds = new Rectangle(x, 2, 100, 22), TabIndex = 0, TextAlign = HorizontalAlignment.Right };
            pnl.Controls.Add(txt);
            cbo = null;
            lbl = null;
            if (intKind == 2)
            {
                lbl = new Label { Bounds = new Rectangle(x + 102, 4, 106, 20), BorderStyle = BorderStyle.FixedSingle };
                pnl.Controls.Add(lbl);
                txt.Tag = lbl;
            }
            if (intKind > 0)
            {
                cbo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, TabStop = false };
                cbo.Bounds = intKind == 2 ? new Rectangle(x + 208, 2, 20, 22) : new Rectangle(x + 102, 2, 126, 22);
                pnl.Controls.Add(cbo);
                cbo.BringToFront();
            }
        }
    }
}
