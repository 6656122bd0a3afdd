/*
 * Shows the search screen for the SETMF table and exports the result as CSV. On construction the
 * condition panels are shown or hidden from the shared item definitions, combos are filled, and
 * the screen is reset so that only F1 and F11 are active. A search builds a SELECT from the
 * enabled column flags, loads the rows into the shared `gDBTable` and binds them to the grid. CSV
 * output then writes a title line, a header line and one line per row of that same table.
 * Double-clicking a code box opens the shared master lookup dialog, and the chosen code and name
 * are kept in fields until a handler copies them into a box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ModSETMF;
using static FrmSetmf_Out.FrmSETMF_共通;

namespace FrmSetmf_Out
{
    public partial class mFrmSETMF_Out : System.Windows.Forms.Form
    {
        /// <summary>
        /// Index 0 is never read, so slots 1 to 12 line up with F1 to F12. Reassigning this array
        /// replaces every flag at once, and the new array is handed to the function-key panel on
        /// each refresh.
        /// </summary>
        public bool[] Fkey = new bool[13];                          // Ｆキー使用可否(1..12)
        /// <summary>
        /// Captions line up by index with `Fkey`. A null slot is passed to the function-key panel
        /// like the others.
        /// </summary>
        static readonly string[] mstrFkey表題 = { null, "終了", null, "クリア", null, "プレビュー", "印刷", "PDF出力", "CSV出力", null, null, "検索", "実行" };
        /// <summary>
        /// The array is cloned so that changes made by this form stay out of the shared screen
        /// definition. Index 0 controls whether the output keys F5 to F8 are enabled. Indexes 2 to
        /// 10 choose which SETMF columns `subNewSQL_Set` selects.
        /// </summary>
        bool[] mbln有効 = (bool[])mXml画面定義.gbln有効.Clone();    // 0:出力不可 2..10:SETMF の列
        /// <summary>
        /// Set by `subHome_Key_Down` from the lookup result and read by `txt項目_HomeSet`, which
        /// writes it into the box.
        /// </summary>
        string mstrCd = "";                                         // マスター呼出しのコード
        string mstrNm = "";                                         // マスター呼出しの名称
        /// <summary>
        /// Works as a one-shot handshake: `subHome_Key_Down` sets it to 1 after a lookup is
        /// accepted, and `txt項目_HomeSet` clears it once the values are applied, so a later event
        /// does not apply them again.
        /// </summary>
        int mintHomeFlag;                                           // 1:マスター呼出しの結果あり
        /// <summary>
        /// Set to true just before the lookup dialog opens. `subTANTO_Get` skips its message when
        /// this is true and then sets it back to false.
        /// </summary>
        bool mblnChk_Cancel;
        bool mblnERR_On;
        /// <summary>
        /// Item number of the box that was double-clicked. It is stored here and then passed on,
        /// and inside `subHome_Key_Down` the parameter of the same name hides it.
        /// </summary>
        int intTag;
        public int mintInMaster;
        public int mintInMode;
        /// <summary>
        /// Set with `mlngOutCD` and `mstrOutNM` by `subOutData_Set`, so that code holding this form
        /// can read which grid row was picked.
        /// </summary>
        public bool mblnOutFlag;
        public long mlngOutCD;
        public string mstrOutNM = "";
        string mstrSQL, mstrSQL_Main, mstrSQL_Where, mstrSQL_Order;
        Control mconCONTROL;
        int intSaveClassLeft, intSaveClassSize, intSaveMakerLeft, intSaveMakerSize, intSaveSiireLeft, intSaveSiireSize;
        bool mblnDataGridSet;

        public mFrmSETMF_Out()
        {
            // Must run before screen setup, because setup reads and changes the panels, text boxes
            // and combos that the designer creates.
            InitializeComponent();
            sub画面項目セット処理();
        }

        /// <summary>
        /// 表題・条件行の表示・コンボの設定後、画面を初期化する。
        /// </summary>
        void sub画面項目セット処理()
        {
            // Uses the title held in the shared main module, so every screen of the program shows
            // the same heading.
            this.Text = ModSETMF_Main.gHeaderTitle;
            // Item numbers run from 1 to 30. Entries in the panel arrays may be null for items
            // this screen has no control for, and those are skipped.
            for (int intNo = 1; intNo <= 30; intNo++)
            {
                if (mpnl項目[intNo] != null)
                {
                    // The From panel is shown only when the item's flag is 1, and the To panel
                    // only when its to-box flag is 1, so an item can show a single value box with
                    // no range end.
                    mpnl項目[intNo].Visible = ModSETMF_Out_Main.gudt項目Data[intNo].mintFlag == 1;
                    mpnl項目To[intNo].Visible = ModSETMF_Out_Main.gudt項目Data[intNo].mintToTxtFlag == 1;
                }
            }
            subコンボボックスデータ設定();
            // Reset comes last so the combos already have their data sources when `SelectedIndex`
            // is cleared.
            sub画面初期化();
        }

        /// <summary>
        /// 条件欄を初期値に戻し、一覧・メッセージを消してＦキーを検索前の状態にする。
        /// </summary>
        void sub画面初期化()
        {
            for (int intNo = 1; intNo <= 30; intNo++)
            {
                if (mtxt項目From[intNo] != null)
                {
                    // Puts the default range values from the item definition back into the boxes.
                    // For example, a stored 0 and 99999 show as "0" and "99999". Name labels kept
                    // in each box's `Tag` are cleared too.
                    mtxt項目From[intNo].Text = Conversions.ToString(ModSETMF_Out_Main.gudt項目Data[intNo].mlngInitFrom);
                    mtxt項目To[intNo].Text = Conversions.ToString(ModSETMF_Out_Main.gudt項目Data[intNo].mlngInitTo);
                    (mtxt項目From[intNo].Tag as Label)?.ResetText();
                    (mtxt項目To[intNo].Tag as Label)?.ResetText();
                }
                // Only combos that already have a data source are cleared. Setting `SelectedIndex`
                // to -1 leaves nothing selected.
                if (mcbo項目From[intNo] != null && mcbo項目From[intNo].DataSource != null)
                {
                    mcbo項目From[intNo].SelectedIndex = -1;
                    mcbo項目To[intNo].SelectedIndex = -1;
                }
            }
            // A new empty table replaces the shared one, so CSV output cannot write rows from an
            // earlier search.
            ModSETMF_Out_Main.gDBTable = new DataTable();
            dgvBody.DataSource = null;
            // Grid columns are removed along with the binding, because the next search may select
            // a different set of columns.
            dgvBody.Columns.Clear();
            CntFP.mcntFPstrMsg = "";
            CntFP.cntsubFP_Disp(5);
            // A fresh array leaves F12 off until a search returns rows. Only F1 (end) and F11
            // (search) are switched on here.
            Fkey = new bool[13];
            Fkey[1] = true;
            Fkey[11] = true;
            // Mode 0 turns F3 (clear) off and sets the output keys from the enabled flags.
            subChangeState(0);
        }

        /// <summary>
        /// Passes the captions and the current flags to the function-key panel and redraws it. It
        /// must be called again after any change to `Fkey` for the change to show.
        /// </summary>
        void subFkey_Function()
        {
            CntFP.mcntFPstrFkey = mstrFkey表題;
            CntFP.mcntFPblnFkey = Fkey;
            CntFP.cntsubFP_Disp(1);
        }

        /// <summary>
        /// SETMF を読み、有効な列で一覧に表示する。
        /// </summary>
        void sub検索処理()
        {
            // The SQL depends on the master number in `mintInMaster`. Only 17 builds a statement,
            // so for any other value `mstrSQL` is left empty.
            subNewSQL_Set(mintInMaster);
            ModSETMF_Out_Main.gDBTable = ModSETMF_Out_Main.gobjCommDB.fncGET_DataTable(mstrSQL);
            // Passes true when the rows need more height than the body area has. For example, 25
            // rows × 22 px = 550 is more than a 480 px grid minus a 30 px header (450), so true is
            // passed.
            subデータグリッド編集(ModSETMF_Out_Main.gDBTable.Rows.Count * dgvBody.RowTemplate.Height > dgvBody.Height - dgvBody.ColumnHeadersHeight);
            // The grid is laid out before the table is bound to it.
            dgvBody.DataSource = ModSETMF_Out_Main.gDBTable;
            // F12 (execute) is enabled only when the search returned at least one row.
            Fkey[12] = ModSETMF_Out_Main.gDBTable.Rows.Count > 0;
            subChangeState(1);
        }

        /// <summary>
        /// マスター呼出しで選んだコード(名称欄があれば名称も)をダブルクリックした欄へ入れる。
        /// </summary>
        void txt項目_HomeSet(object sender, System.EventArgs e)
        {
            // Does nothing unless a lookup was accepted since the flag was last cleared. The
            // sender is the box that receives the code.
            if (mintHomeFlag == 1)
            {
                ((Control)sender).Text = mstrCd;
                // The name goes only into a box whose `Tag` holds a label. For lookups that give
                // no name (master 17), the label receives null.
                if (((Control)sender).Tag is Label lblNm)
                {
                    lblNm.Text = mstrNm;
                }
                mintHomeFlag = 0;
            }
        }


        #region 基底処理
        /// <summary>
        /// Mode 0 is the state before a search and any other value the state after one. Only F3
        /// depends on the mode. F5 to F8 depend only on the output flag at index 0, so a screen
        /// marked as not allowing output keeps them off even after a search.
        /// </summary>
        void subChangeState(int mode)
        {
            if (mode == 0)
            {
                Fkey[3] = false;
            }
            else
            {
                Fkey[3] = true;
            }
            if (mbln有効[0] == false)
            {
                Fkey[5] = true;
                Fkey[6] = true;
                Fkey[7] = true;
                Fkey[8] = true;
            }
            else
            {
                Fkey[5] = false;
                Fkey[6] = false;
                Fkey[7] = false;
                Fkey[8] = false;
            }

            subFkey_Function();
        }

        /// <summary>
        /// Prepares the shared lookup dialog for the item's master number, shows it modally, and on
        /// acceptance keeps a formatted code and a name for `txt項目_HomeSet`. The previous result
        /// and flag are cleared first, so a cancelled dialog leaves nothing to apply.
        /// </summary>
        void subHome_Key_Down(int intTag)
        {
            // Item number → master number comes from the item definition. For example, item 3 may
            // map to master 3, and item 4 to master 4.
            int intMaster = ModSETMF_Out_Main.gudt項目Data[intTag].mintHome;

            mstrCd = "";
            mstrNm = "";
            mintHomeFlag = 0;

            // The dialog object is shared through the main module, so every input condition below
            // must be set again on each call. Otherwise values from an earlier lookup would stay
            // in effect.
            frmMASTER_GET.mfrmMASTER_GET frmMs_Get = ModSETMF_Out_Main.gFrmMs_Get;

            switch (intMaster)
            {
                // For master 4 the lookup is narrowed by store code when the store item is shown.
                // With both store boxes shown, the range is passed only when the two store boxes
                // hold the same text. With only the From box shown, its value is used as both
                // ends, so "12" becomes 12 to 12. `Conversion.Val` turns non-numeric text into 0.
                case 4:
                    if (ModSETMF_Out_Main.gudt項目Data[3].mintFlag == 1)
                    {
                        frmMs_Get.mblnInCond1_Flag = true;
                        frmMs_Get.mstrInCond1_Name = "店舗コード";
                        if (ModSETMF_Out_Main.gudt項目Data[3].mintToTxtFlag == 1)
                        {
                            if (txt03店舗From.Text == txt03店舗To.Text)
                            {
                                frmMs_Get.mlngInCond1_From = Conversions.ToLong(Conversion.Val(this.txt03店舗From.Text));
                                frmMs_Get.mlngInCond1_To = Conversions.ToLong(Conversion.Val(this.txt03店舗To.Text));
                            }
                        }
                        else
                        {
                            frmMs_Get.mlngInCond1_From = Conversions.ToLong(Conversion.Val(this.txt03店舗From.Text));
                            frmMs_Get.mlngInCond1_To = Conversions.ToLong(Conversion.Val(this.txt03店舗From.Text));
                        }
                    }
                    break;
                // Follows the same pattern as master 4, but here the store range is passed only
                // when the two product boxes hold the same text.
                case 10:
                    if (ModSETMF_Out_Main.gudt項目Data[3].mintFlag == 1)
                    {
                        frmMs_Get.mblnInCond1_Flag = true;
                        frmMs_Get.mstrInCond1_Name = "店舗コード";
                        if (ModSETMF_Out_Main.gudt項目Data[3].mintToTxtFlag == 1)
                        {
                            if (txt10商品From.Text == txt10商品To.Text)
                            {
                                frmMs_Get.mlngInCond1_From = Conversions.ToLong(Conversion.Val(txt03店舗From.Text));
                                frmMs_Get.mlngInCond1_To = Conversions.ToLong(Conversion.Val(txt03店舗To.Text));
                            }
                        }
                        else
                        {
                            frmMs_Get.mlngInCond1_From = Conversions.ToLong(Conversion.Val(this.txt03店舗From.Text));
                            frmMs_Get.mlngInCond1_To = Conversions.ToLong(Conversion.Val(this.txt03店舗From.Text));
                        }
                    }
                    break;
                // Here the guard is the product item's flags, and the store range is passed when
                // the product From text sorts at or before the To text in a binary string
                // comparison.
                case 17:
                    if (ModSETMF_Out_Main.gudt項目Data[C_商品].mintFlag == 1)
                    {
                        frmMs_Get.mblnInCond1_Flag = true;
                        frmMs_Get.mstrInCond1_Name = "店舗コード";
                        if (ModSETMF_Out_Main.gudt項目Data[C_商品].mintToTxtFlag == 1)
                        {
                            if (Operators.CompareString(txt10商品From.Text, txt10商品To.Text, false) <= 0)
                            {
                                frmMs_Get.mlngInCond1_From = Conversions.ToLong(Conversion.Val(txt03店舗From.Text));
                                frmMs_Get.mlngInCond1_To = Conversions.ToLong(Conversion.Val(txt03店舗To.Text));
                            }
                        }
                        else
                        {
                            frmMs_Get.mlngInCond1_From = Conversions.ToLong(Conversion.Val(this.txt03店舗From.Text));
                            frmMs_Get.mlngInCond1_To = Conversions.ToLong(Conversion.Val(this.txt03店舗From.Text));
                        }
                    }
                    break;
                // Any other master has no first condition, and all of its values are cleared.
                default:
                    frmMs_Get.mblnInCond1_Flag = false;
                    frmMs_Get.mstrInCond1_Name = "";
                    frmMs_Get.mlngInCond1_From = 0L;
                    frmMs_Get.mlngInCond1_To = 0L;
                    break;
            }
            // The second condition is always cleared here.
            frmMs_Get.mblnInCond2_Flag = false;
            frmMs_Get.mstrInCond2_Name = "";
            frmMs_Get.mlngInCond2_From = 0L;
            frmMs_Get.mlngInCond2_To = 0L;
            frmMs_Get.mintInMaster = intMaster;
            frmMs_Get.mintInKaisya = ModSETMF_Out_Main.gintIni会社;

            // Tells `subTANTO_Get` that the next focus check comes from the lookup and should be
            // skipped.
            mblnChk_Cancel = true;

            if (frmMs_Get.mblnInCond1_Flag)
            {
                // The dialog is made taller when it has to show condition rows.
                frmMs_Get.Height = 500;
                if (frmMs_Get.mblnInCond2_Flag)
                {
                    frmMs_Get.Height = 525;
                }
            }

            frmMs_Get.ShowDialog();

            if (frmMs_Get.mblnOutFlag)
            {
                mintHomeFlag = 1;
                // The switch uses the master number the dialog holds after it closes. Each case
                // sets how many digits the code is formatted to; `#` keeps at least the one `0`
                // digit, so 0 gives "0" and 123 gives "123". After the values are stored, focus
                // moves to the next control. A master with no case here still sets the flag, with
                // an empty code.
                switch (frmMs_Get.mintInMaster)
                {
                    case 3:
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "####0");
                        mstrNm = ModSETMF_Out_Main.gFrmMs_Get.mstrOutNM;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                    case 4:
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "###0");
                        mstrNm = ModSETMF_Out_Main.gFrmMs_Get.mstrOutNM;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                    case 5:
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "###0");
                        mstrNm = ModSETMF_Out_Main.gFrmMs_Get.mstrOutNM;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                    case 6:
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "###0");
                        mstrNm = ModSETMF_Out_Main.gFrmMs_Get.mstrOutNM;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                    case 7:
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "###0");
                        mstrNm = ModSETMF_Out_Main.gFrmMs_Get.mstrOutNM;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                    case 8:
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "#####0");
                        mstrNm = ModSETMF_Out_Main.gFrmMs_Get.mstrOutNM;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                    case 9:
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "########0");
                        mstrNm = ModSETMF_Out_Main.gFrmMs_Get.mstrOutNM;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                    case 10:
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "############0");
                        mstrNm = ModSETMF_Out_Main.gFrmMs_Get.mstrOutNM;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                    case 14:
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "####0");
                        mstrNm = ModSETMF_Out_Main.gFrmMs_Get.mstrOutNM;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                    case 17:
                        // Master 17 has no name, so mstrNm is set to null and any name label is
                        // cleared.
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "#0");
                        mstrNm = null;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                    case 22:
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "############0");
                        mstrNm = ModSETMF_Out_Main.gFrmMs_Get.mstrOutNM;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                    case 23:
                        mstrCd = Strings.Format(frmMs_Get.mlngOutCD, "###0");
                        mstrNm = ModSETMF_Out_Main.gFrmMs_Get.mstrOutNM;
                        SelectNextControl(this.ActiveControl, true, true, true, true);
                        break;
                }
            }
            else if (intTag == 0)
            {
                // Only when the lookup was not accepted and the item number passed in is 0 is the
                // function-key panel redrawn.
                subFkey_Function();
            }
        }

        void subTANTO_Get(bool blnCheck)
        {
            // Starts in the error state, and only `subTANTO_OK` clears it.
            mblnERR_On = true;

            bool blnReInput = false;
            long lngTantoCd = 0;

            // When the check follows a lookup (cancel flag set), the message is skipped. In every
            // case the flag is reset at the end, so only one check is skipped.
            if (!mblnChk_Cancel)
            {
                if (blnReInput)
                {
                    if (!blnCheck)
                    {
                        subTANTO_OK(lngTantoCd);
                    }
                }
                else
                {
                    ModSETMF_Out_Main.gobjCommDB.FncGET_MSG(87, 87);
                    mblnERR_On = true;
                }
            }
            mblnChk_Cancel = false;
        }

        /// <summary>
        /// Stores the accepted staff code in the shared module, clears the error state, and
        /// rebuilds the whole screen through `sub画面項目セット処理`, which also resets all conditions and
        /// the grid.
        /// </summary>
        void subTANTO_OK(long lngTANTO)
        {
            ModSETMF_Out_Main.glngIni担当者 = lngTANTO;
            mblnERR_On = false;
            sub画面項目セット処理();
        }

        void subOutData_Set()
        {
            // Only master 17 returns a result. The code comes from the first grid cell and the
            // name from the second, so the first two selected columns must be those two. Mode 0
            // closes the form once they are set. It needs a current row; `CurrentRow` is null when
            // the grid has no rows.
            switch (mintInMaster)
            {
                case 17:
                    mblnOutFlag = true;
                    mlngOutCD = Conversions.ToInteger(dgvBody.CurrentRow.Cells[0].Value);
                    mstrOutNM = dgvBody.CurrentRow.Cells[1].Value.ToString();
                    if (mintInMode == 0)
                    {
                        Close();
                    }
                    break;
            }

        }
        #endregion 基底処理

        /// <summary>
        /// Fills in title, path, file name and filter on the shared DB object, lets it run the file
        /// dialog, then acts on the status it returns: 0 writes the file, 1 is a cancel, 2 is a
        /// non-CSV name, and anything else is an error.
        /// </summary>
        void subＣＳＶ書出処理()
        {
            ModSETMF_Out_Main.gobjCommDB.mstrCSV_Write_Title = "セット物マスターＣＳＶ書出し";
            // When the last-used-path setting is 1, the dialog opens where the previous export
            // went. Otherwise it opens at the configured default folder.
            if (ModSETMF_Out_Main.gintIniCSV_WRITE_Last == 1)
            {
                ModSETMF_Out_Main.gobjCommDB.mstrCSV_Write_Path = ModSETMF_Out_Main.gstrIniCSV_WRITE_PATHLast;
            }
            else
            {
                ModSETMF_Out_Main.gobjCommDB.mstrCSV_Write_Path = ModSETMF_Out_Main.gstrIniCSV_WRITE_PATH;
            }
            ModSETMF_Out_Main.gobjCommDB.mstrCSV_Write_Name = "セット物MF(SETMF).csv";
            ModSETMF_Out_Main.gobjCommDB.mstrCSV_Write_Filter = "CSVファイル(*.csv)|*.CSV";
            ModSETMF_Out_Main.gobjCommDB.mstrCSV_Write_Filter_Chk = ".CSV";

            ModSETMF_Out_Main.gobjCommDB.pfcCSV_Write_Main();

            int intReturn = ModSETMF_Out_Main.gobjCommDB.mintCSV_Write_Status;
            if (intReturn == 0)
            {
                //ＣＳＶ書出し中のメッセージ表示
                CntFP.mcntFPstrMsg = "ＣＳＶ書出し中です。";
                CntFP.cntsubFP_Disp(5);

                // The header is written first and the rows only after it succeeds. A failure
                // partway through stops the process, with no finish message and no change to the
                // last path.
                if (fncCSV_Write_Head())
                {
                    if (fncCSV_Write_Item())
                    {
                        ModSETMF_Out_Main.gobjCommDB.psbログ出力(ModSETMF_Out_Main.gstrPGMID + ",商品マスターcsv出力 ,担当者 : " + Strings.Format(ModSETMF_Out_Main.glngIni担当者, "000000000000"));
                        CntFP.mcntFPstrMsg = "ＣＳＶ書出し終了しました。";
                        CntFP.cntsubFP_Disp(5);
                        // The last-used path is remembered only after every row has been written.
                        ModSETMF_Out_Main.gstrIniCSV_WRITE_PATHLast = ModSETMF_Out_Main.gobjCommDB.mstrCSV_Write_Path;
                    }
                }
            }
            else if (intReturn == 1)
            {
                Interaction.MsgBox("ＣＳＶ書込み　キャンセル　されました。 ", MsgBoxStyle.OkOnly, "キャンセル");
            }
            else if (intReturn == 2)
            {
                Interaction.MsgBox("ＣＳＶ書込み　ＣＳＶではありません。 ", MsgBoxStyle.OkOnly, "キャンセル");
            }
            else
            {
                Interaction.MsgBox("ＣＳＶ書込み　エラーが検出されました。 ", MsgBoxStyle.OkOnly, "キャンセル");
            }
        }

        /// <summary>
        /// ＣＳＶ書出しヘッダー部
        /// </summary>
        /// <returns></returns>
        private bool fncCSV_Write_Head()
        {
            // Writes the system title line and then calls `fncCSV_Write_Title`, so it returns true
            // only when both writes succeed.
            bool functionReturnValue = false;

            //システムタイトル行
            string strWriteData = "セット物マスター(SETMF)\r\n";

            // This first write passes false as the second argument. All later writes (header and
            // rows) pass true.
            if (ModSETMF_Out_Main.gobjCommDB.pfcCSV_Write_Item(ModSETMF_Out_Main.gstrPGMID, false, strWriteData))
            {
                if (fncCSV_Write_Title())
                {
                    functionReturnValue = true;
                }
                else
                {
                    functionReturnValue = false;
                }
            }
            else
            {
                Interaction.MsgBox("ＣＳＶ書込みでエラーが発生しました");
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// ＣＳＶ書出しタイトル部
        /// </summary>
        /// <returns></returns>
        private bool fncCSV_Write_Title()
        {

            bool functionReturnValue = false;

            // Removes every "Dummy," from the report header definition before writing it, so those
            // placeholder columns do not appear in the file.
            string strWriteData = Strings.Replace(mXml画面定義.Xml帳票ヘッダー, "Dummy,", "");

            if (ModSETMF_Out_Main.gobjCommDB.pfcCSV_Write_Item(ModSETMF_Out_Main.gstrPGMID, true, strWriteData))
            {
                functionReturnValue = true;
            }
            else
            {
                Interaction.MsgBox("ＣＳＶ書込みでエラーが発生しました");
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// ＣＳＶ書出し明細部
        /// </summary>
        /// <returns></returns>
        private bool fncCSV_Write_Item()
        {

            
            bool functionReturnValue = false;
            // Columns are taken from the table itself, so the CSV holds the same fields the search
            // selected, in the same order.
            int intCols = ModSETMF_Out_Main.gDBTable.Columns.Count;
            int intCnt欄 = 0;
            int intCnt_Cnt = 0;

            // Sets the progress total to the row count and the progress position to 0. Inside the
            // loop the position is updated through the main module's panel.
            CntFP.mcntFPintPbar[0] = ModSETMF_Out_Main.gDBTable.Rows.Count;
            CntFP.mcntFPintPbar[1] = intCnt_Cnt;

            // Starts true, so an empty table writes no rows and still counts as success.
            functionReturnValue = true;
            foreach (DataRow row in ModSETMF_Out_Main.gDBTable.Rows)
            {
                intCnt_Cnt++;
                ModSETMF_Out_Main.gcntFP.mcntFPintPbar[1] = intCnt_Cnt;
                ModSETMF_Out_Main.gcntFP.cntsubFP_Disp(6);
                string strItemWrite = "";
                for (intCnt欄 = 0; intCnt欄 <= intCols - 1; intCnt欄++)
                {
                    // Each value is followed by a comma, so the line ends with one. For example, a
                    // row of 1, 100 and 2 gives "1,100,2,". Values are written as they are, with
                    // no quoting, and a DBNull value becomes an empty field.
                    strItemWrite = strItemWrite + row[intCnt欄].ToString() + ",";
                }
                if (ModSETMF_Out_Main.gobjCommDB.pfcCSV_Write_Item(ModSETMF_Out_Main.gstrPGMID, true, strItemWrite))
                {
                    
                }
                else
                {
                    Interaction.MsgBox("ＣＳＶ書込みでエラーが発生しました");
                    functionReturnValue = false;
                    // The loop stops at the first failed row and returns false. Rows written
                    // before it stay in the file.
                    break;
                }
            }

            return functionReturnValue;
        }
      
        #region "店舗マスター呼出し"
        /// <summary>
        /// Both store boxes set item 3 and open the same lookup. Which box gets the result is
        /// decided later by `txt項目_HomeSet` through its sender.
        /// </summary>
        void txt03店舗From_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 3;
            subHome_Key_Down(intTag);
        }

        void txt03店舗To_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 3;
            subHome_Key_Down(intTag);
        }
        #endregion

        #region "商品大分類マスター呼出し"
        /// <summary>
        /// Every handler pair below follows this pattern: the item number goes into `intTag` and
        /// then to `subHome_Key_Down`.
        /// </summary>
        void txt04大分類From_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 4;
            subHome_Key_Down(intTag);
        }

        void txt04大分類To_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 4;
            subHome_Key_Down(intTag);
        }
        #endregion

        #region "商品分類マスター呼出し"
        void txt05分類From_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 5;
            subHome_Key_Down(intTag);
        }

        void txt05分類To_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 5;
            subHome_Key_Down(intTag);
        }
        #endregion

        #region "商品部門マスター呼出し"
        void txt06部門From_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 6;
            subHome_Key_Down(intTag);
        }

        void txt06部門To_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 6;
            subHome_Key_Down(intTag);
        }
        #endregion


        #region "仕入先マスター呼出し"
        void txt07仕入From_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 7;
            subHome_Key_Down(intTag);
        }

        void txt07仕入To_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 7;
            subHome_Key_Down(intTag);
        }
        #endregion

        #region "メーカーマスター呼出し"
        void txt08メーカーFrom_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 8;
            subHome_Key_Down(intTag);
        }

        void txt08メーカーTo_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 8;
            subHome_Key_Down(intTag);
        }
        #endregion

        #region "クラスコードマスター呼出し"
        void txt09クラスFrom_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 9;
            subHome_Key_Down(intTag);
        }

        void txt09クラスTo_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 9;
            subHome_Key_Down(intTag);
        }
        #endregion

        #region "商品マスター呼出し"
        /// <summary>
        /// Product, register and destination-store items use the named constants from the shared
        /// screen class rather than plain numbers.
        /// </summary>
        void txt10商品From_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = C_商品;
            subHome_Key_Down(intTag);
        }

        void txt10商品To_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = C_商品;
            subHome_Key_Down(intTag);
        }
        #endregion

        #region "担当者マスター呼出し"
        void txt11担当From_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 11;
            subHome_Key_Down(intTag);
        }

        void txt11担当To_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 11;
            subHome_Key_Down(intTag);
        }
        #endregion

        #region "客母マスター呼出し"
        void txt12顧客From_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 12;
            subHome_Key_Down(intTag);
        }

        void txt12顧客To_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = 12;
            subHome_Key_Down(intTag);
        }
        #endregion
        #region "レジ番号マスター呼出し"
        void txt15レジ番号From_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = C_レジ番号;
            subHome_Key_Down(intTag);
        }

        void txt15レジ番号To_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = C_レジ番号;
            subHome_Key_Down(intTag);
        }
        #endregion

        #region "移動先店舗コードマスター呼出し"
        void txt23移動先店舗From_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = C_移動先店舗;
            subHome_Key_Down(intTag);
        }

        void txt23移動先店舗To_DoubleClick(object sender, System.EventArgs e)
        {
            intTag = C_移動先店舗;
            subHome_Key_Down(intTag);
        }
        #endregion

        /// <summary>
        /// The SELECT is built only for master 17. Any other number leaves `mstrSQL` empty.
        /// `mstrSQL_Order` is not cleared here; it is set again only inside the master 17 case.
        /// </summary>
        void subNewSQL_Set(int intMaster)
        {
            mstrSQL = "";
            mstrSQL_Main = "";
            mstrSQL_Where = "";

            int intCnt欄 = 0;
            string strSELECT = null;

            switch (intMaster)
            {
                case 17:
                    // "SELECT\r\n" plus 7 spaces makes 15 characters. The length check below uses
                    // that to tell whether a column has already been added.
                    mstrSQL_Main += "SELECT\r\n" + Strings.Space(7);
                    // Flags start at index 2. Indexes above 10 match no case, keep a null
                    // expression, and are skipped.
                    for (intCnt欄 = 2; intCnt欄 <= mbln有効.Length - 1; intCnt欄++)
                    {
                        if (mbln有効[intCnt欄])
                        {
                            strSELECT = null;
                            switch (intCnt欄)
                            {
                                case 2:
                                    strSELECT = "NVL(S.TENPO,     0) AS TENPO ";
                                    break;
                                case 3:
                                    strSELECT = "NVL(S.CD,        0) AS CD ";
                                    break;
                                case 4:
                                    strSELECT = "NVL(S.GYO,       0) AS GYO ";
                                    break;
                                case 5:
                                    strSELECT = "NVL(S.JAN,       0) AS JAN ";
                                    break;
                                case 6:
                                    strSELECT = "NVL(S.KOSU,      0) AS KOSU ";
                                    break;
                                case 7:
                                    // Price columns default to 0.0 and code columns to 0, so null
                                    // values never reach the grid or the CSV.
                                    strSELECT = "NVL(S.UKIN,    0.0) AS UKIN ";
                                    break;
                                case 8:
                                    strSELECT = "NVL(S.UKINS,   0.0) AS UKINS ";
                                    break;
                                case 9:
                                    strSELECT = "NVL(S.DKIN,    0.0) AS DKIN ";
                                    break;
                                case 10:
                                    strSELECT = "NVL(S.DKINS,   0.0) AS DKINS ";
                                    break;
                            }
                            if (Operators.CompareString(strSELECT, null, false) != 0)
                            {
                                // The first enabled column follows the 15-character prefix
                                // directly, and each later one is preceded by "   , ". For
                                // example, with TENPO and CD enabled the text becomes "SELECT\r\n"
                                // + 7 spaces + "NVL(S.TENPO,...) AS TENPO \r\n   , NVL(S.CD,...)
                                // AS CD \r\n".
                                if (mstrSQL_Main.Length > 15)
                                {
                                    mstrSQL_Main = mstrSQL_Main + "   , " + strSELECT + "\r\n";
                                }
                                else
                                {
                                    mstrSQL_Main = mstrSQL_Main + strSELECT + "\r\n";
                                }
                            }
                        }
                    }
                    mstrSQL_Main += "  FROM SETMF S \r\n";

                    // Sorts by whichever two columns are selected first and second, not by fixed
                    // names. With TENPO and CD enabled, that sorts by store and then code.
                    mstrSQL_Order = "  ORDER BY 1, 2 ";

                    mstrSQL = mstrSQL_Main + mstrSQL_Order;
                    break;
            }
        }

        /// <summary>
        /// `==` binds before `|`, and `|` before `&amp;&amp;`, so the range copy runs when the copy
        /// flag is 1 and the key is Return or Tab. An empty From box leaves the To box as it is.
        /// </summary>
        private void txt01日付From_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (ModSETMF_Out_Main.gudt項目Data[1].mintCopyFlag == 1 && e.KeyCode == System.Windows.Forms.Keys.Return | e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                if (txt01日付From.Text != "")
                {
                    this.txt01日付To.Text = txt01日付From.Text;
                }
            }
        }

        private void txt02時間From_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {

            // Same copy rule as the date item, using the time item's copy flag.
            if (ModSETMF_Out_Main.gudt項目Data[2].mintCopyFlag == 1 && e.KeyCode == System.Windows.Forms.Keys.Return | e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                if (txt02時間From.Text != "")
                {
                    this.txt02時間To.Text = txt02時間From.Text;
                }
            }
        }

        private void txt03店舗From_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (ModSETMF_Out_Main.gudt項目Data[3].mintCopyFlag == 1 && e.KeyCode == System.Windows.Forms.Keys.Return | e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                // For code items, "0" also counts as empty and is not copied, so an unset From box
                // does not narrow the To end of the range.
                if (txt03店舗From.Text != "" && txt03店舗From.Text != "0")
                {
                    this.txt03店舗To.Text = txt03店舗From.Text;
                }
            }
        }

        private void txt04大分類From_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (ModSETMF_Out_Main.gudt項目Data[4].mintCopyFlag == 1 && e.KeyCode == System.Windows.Forms.Keys.Return | e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                if (txt04大分類From.Text != "" && txt04大分類From.Text != "0")
                {
                    this.txt04大分類To.Text = txt04大分類From.Text;
                }
            }
        }

        private void txt05分類From_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (ModSETMF_Out_Main.gudt項目Data[5].mintCopyFlag == 1 && e.KeyCode == System.Windows.Forms.Keys.Return | e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                // The same copy rule applies to each code item from here down, each checking its
                // own item's copy flag.
                if (txt05分類From.Text != "" && txt05分類From.Text != "0")
                {
                    this.txt05分類To.Text = txt05分類From.Text;
                }
            }
        }

        private void txt06部門From_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (ModSETMF_Out_Main.gudt項目Data[6].mintCopyFlag == 1 && e.KeyCode == System.Windows.Forms.Keys.Return | e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                if (txt06部門From.Text != "" && txt06部門From.Text != "0")
                {
                    this.txt06部門To.Text = txt06部門From.Text;
                }
            }
        }

        private void txt07仕入From_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (ModSETMF_Out_Main.gudt項目Data[7].mintCopyFlag == 1 && e.KeyCode == System.Windows.Forms.Keys.Return | e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                if (txt07仕入From.Text != "" && txt07仕入From.Text != "0")
                {
                    this.txt07仕入To.Text = txt07仕入From.Text;
                }
            }
        }

        private void txt08メーカーFrom_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (ModSETMF_Out_Main.gudt項目Data[8].mintCopyFlag == 1 && e.KeyCode == System.Windows.Forms.Keys.Return | e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                if (txt08メーカーFrom.Text != "" && txt08メーカーFrom.Text != "0")
                {
                    this.txt08メーカーTo.Text = txt08メーカーFrom.Text;
                }
            }
        }

        private void txt09クラスFrom_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (ModSETMF_Out_Main.gudt項目Data[9].mintCopyFlag == 1 && e.KeyCode == System.Windows.Forms.Keys.Return | e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                if (txt09クラスFrom.Text != "" && txt09クラスFrom.Text != "0")
                {
                    this.txt09クラスTo.Text = txt09クラスFrom.Text;
                }
            }
        }

        private void txt10商品From_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {

            // The product item reads its copy flag through the `C_商品` constant, the same index its
            // lookup uses.
            if (ModSETMF_Out_Main.gudt項目Data[C_商品].mintCopyFlag == 1 && e.KeyCode == System.Windows.Forms.Keys.Return | e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                if (txt10商品From.Text != "" && txt10商品From.Text != "0")
                {
                    this.txt10商品To.Text = txt10商品From.Text;
                }
            }
        }

        private void txt11担当From_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (ModSETMF_Out_Main.gudt項目Data[11].mintCopyFlag == 1 && e.KeyCode == System.Windows.Forms.Keys.Return | e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                // The staff item copies on the same rule: a non-empty From value other than "0"
                // goes into To.
                if (txt11担当From.Text != "" && txt11担当From.Text != "0")
                {
                    this.txt11担当To.Text = txt11担当From.Text;
                }
            }
        }
    }
}
