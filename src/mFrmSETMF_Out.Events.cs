/*
 * Handles leaving the range boxes for three ダミー items, the function-key actions, the drop-down
 * pickers for three master lists, and building the result grid's columns. Each LostFocus handler
 * reads and resets the form fields mblnChk_Cancel, mblnERR_On and mconCONTROL, and reports range
 * problems through the CntFP panel by loading a message with gobjCommDB.FncGET_MSG and showing it
 * with cntsubFP_Disp(5). Function keys go to CntFP_cntFkey_Down, which clears the progress display
 * and then runs clear, search, CSV, output or print; print, preview and PDF share one report
 * dialog and tell it the mode through gintPrintType. For PDF, subPDFFile_Out first runs the shared
 * file-save routine, and the dialog opens only if that returns status 0. Each combo pair widens
 * toward its code box while open, restores its saved bounds when closed, and copies the chosen
 * row's code and name into the box and label beside it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static ModSETMF.ModSETMF_Main;
using static ModSETMF.ModSETMF_Out_Main;
using static ClassLibrary1.cls共通処理;
using static FrmSetmf_Out.FrmSETMF_共通;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ClassLibrary1;

namespace FrmSetmf_Out
{
    public partial class mFrmSETMF_Out : Form
    {
        /// <summary>
        /// Checks the ダミー1 To box when it loses focus. An empty box is refilled with its initial To
        /// value, and then the From and To texts are compared. If From is greater, a range message
        /// is shown and focus is sent back here. Otherwise the panel message is cleared.
        /// </summary>
        private void txt28ダミー1To_LostFocus(object sender, EventArgs e)
        {
            // The flag starts false on each call, so afterwards it shows only the result of this
            // one check.
            this.mblnERR_On = false;
            // Stores the form's ActiveControl as it is at the moment this box loses focus.
            this.mconCONTROL = this.ActiveControl;
            // Validation is skipped when a cancel was requested or when this box is already in
            // error. This keeps one field's error from stacking a second message and a second
            // focus jump on top of it.
            if (!(this.mblnChk_Cancel | this.txt28ダミー1To.NnsErrValue))
            {
                // Operators.CompareString treats null as an empty string, so this branch runs for
                // an empty box. The box then gets the initial To value from gudt項目Data[C_ダミー1],
                // and focus stays here.
                if (Operators.CompareString(this.txt28ダミー1To.Text, null, false) == 0)
                {
                    this.txt28ダミー1To.Text = Conversions.ToString(gudt項目Data[C_ダミー1].mlngInitTo);
                    this.txt28ダミー1To.Focus();
                    this.mblnERR_On = true;
                }

                // This also runs after the refill above, so the refilled text is what gets
                // compared. The two texts are compared as strings with a binary comparison, not as
                // numbers.
                if (Operators.CompareString(this.txt28ダミー1From.Text, this.txt28ダミー1To.Text, false) > 0)
                {
                    // If FncGET_MSG returns false, mcntFPstrMsg keeps whatever text it held
                    // before, and cntsubFP_Disp(5) shows that text.
                    if (gobjCommDB.FncGET_MSG(16, 16))
                    {
                        CntFP.mcntFPstrMsg = gobjCommDB.mstrMsg_1;
                    }

                    CntFP.cntsubFP_Disp(5);
                    this.txt28ダミー1To.Focus();
                    this.mblnERR_On = true;
                }
                else
                {
                    // Clearing the text and redisplaying it removes a range message left by an
                    // earlier failed check once the range is in order.
                    CntFP.mcntFPstrMsg = "";
                    CntFP.cntsubFP_Disp(5);
                }
            }

            // The cancel flag is cleared on every way out, so one cancel request skips only one
            // validation.
            this.mblnChk_Cancel = false;
        }
        /// <summary>
        /// Only puts back the initial From value when the box is empty. No range check runs here,
        /// so a From above To is reported only when the To box loses focus.
        /// </summary>
        private void txt29ダミー2From_LostFocus(object sender, EventArgs e)
        {
            this.mblnERR_On = false;
            this.mconCONTROL = this.ActiveControl;
            if (!(this.mblnChk_Cancel | this.txt29ダミー2From.NnsErrValue))
            {
                // The empty text matches here because CompareString treats null as an empty
                // string.
                if (Operators.CompareString(this.txt29ダミー2From.Text, null, false) == 0)
                {
                    this.txt29ダミー2From.Text = Conversions.ToString(gudt項目Data[C_ダミー2].mlngInitFrom);
                    this.txt29ダミー2From.Focus();
                    this.mblnERR_On = true;
                }
            }

            this.mblnChk_Cancel = false;
        }
        /// <summary>
        /// Same steps as the ダミー1 To handler, using the ダミー2 boxes and the initial To value from
        /// gudt項目Data[C_ダミー2].
        /// </summary>
        private void txt29ダミー2To_LostFocus(object sender, EventArgs e)
        {
            this.mblnERR_On = false;
            this.mconCONTROL = this.ActiveControl;
            // Like the ダミー1 To handler, this checks its own NnsErrValue.
            if (!(this.mblnChk_Cancel | this.txt29ダミー2To.NnsErrValue))
            {
                if (Operators.CompareString(this.txt29ダミー2To.Text, null, false) == 0)
                {
                    this.txt29ダミー2To.Text = Conversions.ToString(gudt項目Data[C_ダミー2].mlngInitTo);
                    this.txt29ダミー2To.Focus();
                    this.mblnERR_On = true;
                }

                // Compares the two texts as strings, using whatever is in the To box after any
                // refill above.
                if (Operators.CompareString(this.txt29ダミー2From.Text, this.txt29ダミー2To.Text, false) > 0)
                {
                    if (gobjCommDB.FncGET_MSG(16, 16))
                    {
                        CntFP.mcntFPstrMsg = gobjCommDB.mstrMsg_1;
                    }

                    CntFP.cntsubFP_Disp(5);
                    this.txt29ダミー2To.Focus();
                    this.mblnERR_On = true;
                }
                else
                {
                    // Clears a range message left from an earlier failure once this pair is in
                    // order.
                    CntFP.mcntFPstrMsg = "";
                    CntFP.cntsubFP_Disp(5);
                }
            }

            this.mblnChk_Cancel = false;
        }
        /// <summary>
        /// Puts back the initial ダミー3 From value when the box is left empty. Checking the range is
        /// left to the To handler.
        /// </summary>
        private void txt30ダミー3From_LostFocus(object sender, EventArgs e)
        {
            this.mblnERR_On = false;
            this.mconCONTROL = this.ActiveControl;
            if (!(this.mblnChk_Cancel | this.txt30ダミー3From.NnsErrValue))
            {
                if (Operators.CompareString(this.txt30ダミー3From.Text, null, false) == 0)
                {
                    this.txt30ダミー3From.Text = Conversions.ToString(gudt項目Data[C_ダミー3].mlngInitFrom);
                    this.txt30ダミー3From.Focus();
                    this.mblnERR_On = true;
                }
            }

            this.mblnChk_Cancel = false;
        }
        /// <summary>
        /// Same steps as the other To handlers, using the ダミー3 boxes and gudt項目Data[C_ダミー3].
        /// </summary>
        private void txt30ダミー3To_LostFocus(object sender, EventArgs e)
        {
            this.mblnERR_On = false;
            this.mconCONTROL = this.ActiveControl;
            if (!(this.mblnChk_Cancel | this.txt30ダミー3To.NnsErrValue))
            {
                if (Operators.CompareString(this.txt30ダミー3To.Text, null, false) == 0)
                {
                    this.txt30ダミー3To.Text = Conversions.ToString(gudt項目Data[C_ダミー3].mlngInitTo);
                    this.txt30ダミー3To.Focus();
                    this.mblnERR_On = true;
                }

                // Text comparison of From against To. A greater From shows message 16 and keeps
                // focus in the To box.
                if (Operators.CompareString(this.txt30ダミー3From.Text, this.txt30ダミー3To.Text, false) > 0)
                {
                    if (gobjCommDB.FncGET_MSG(16, 16))
                    {
                        CntFP.mcntFPstrMsg = gobjCommDB.mstrMsg_1;
                    }

                    CntFP.cntsubFP_Disp(5);
                    this.txt30ダミー3To.Focus();
                    this.mblnERR_On = true;
                }
                else
                {
                    CntFP.mcntFPstrMsg = "";
                    CntFP.cntsubFP_Disp(5);
                }
            }

            this.mblnChk_Cancel = false;
        }

        /// <summary>
        /// Sets up the shared file-save routine in gobjCommDB for a PDF, runs it, shows a message
        /// chosen by the returned status, and returns that status unchanged.
        /// </summary>
        private int subPDFFile_Out()
        {
            gobjCommDB.mstrCSV_Write_Title = Strings.Replace(gHeaderTitle, "　", "") + "ＰＤＦ書出し";
            gobjCommDB.mstrCSV_Write_Path = gstrIniPDF_PATH;
            gobjCommDB.mstrCSV_Write_Name = Strings.Replace(gHeaderTitle, "　", "") + "_" + gstrPGMID + ".PDF";
            gobjCommDB.mstrCSV_Write_Filter = "PDFファイル(*.pdf)|*.PDF";
            // Filter_Chk holds the ".PDF" extension that goes with the filter set above.
            gobjCommDB.mstrCSV_Write_Filter_Chk = ".PDF";
            // pfcCSV_Write_Main uses the five mstrCSV_Write_* values set just above, so they must
            // be set before this call. Its outcome is read back afterwards from
            // mintCSV_Write_Status.
            gobjCommDB.pfcCSV_Write_Main();
            var intRetResult = gobjCommDB.mintCSV_Write_Status;
            // Each status is mapped to a message: 29 for 0, 19 for 1, 23 for 2, and 20 for any
            // other value.
            if (intRetResult == 0)
            {
                if (gobjCommDB.FncGET_MSG(29, 29))
                {
                    CntFP.mcntFPstrMsg = gobjCommDB.mstrMsg_1;
                }

                CntFP.cntsubFP_Disp(5);
            }
            else if (intRetResult == 1)
            {
                if (gobjCommDB.FncGET_MSG(19, 19))
                {
                    CntFP.mcntFPstrMsg = gobjCommDB.mstrMsg_1;
                }

                CntFP.cntsubFP_Disp(5);
            }
            else if (intRetResult == 2)
            {
                if (gobjCommDB.FncGET_MSG(23, 23))
                {
                    CntFP.mcntFPstrMsg = gobjCommDB.mstrMsg_1;
                }

                CntFP.cntsubFP_Disp(5);
            }
            else
            {
                if (gobjCommDB.FncGET_MSG(20, 20))
                {
                    CntFP.mcntFPstrMsg = gobjCommDB.mstrMsg_1;
                }

                CntFP.cntsubFP_Disp(5);
            }

            // The caller opens the PDF report only when this value is 0. Every other status has
            // already shown its message here.
            return intRetResult;
        }
        /// <summary>
        /// Runs the action for a function key number coming from the CntFP panel. Numbers not
        /// listed below do nothing beyond resetting the progress display.
        /// </summary>
        private void CntFP_cntFkey_Down(int e)
        {
            // The report dialog object is created before the switch, for every key. It is shown
            // and disposed only in the preview, print and PDF branches.
            var frm = new mFrmRptPrint();
            // Puts this form's panel into the global gcntFP, then sets progress element 1 to 0 and
            // redraws with mode 6, before any action runs.
            gcntFP = CntFP;
            gcntFP.mcntFPintPbar[1] = 0;
            gcntFP.cntsubFP_Disp(6);
            switch (e)
            {
                case 1: // 終了
                    {
                        // The shared connection is closed only when gblnDBOpen says it was opened,
                        // and this happens before the form closes.
                        if (gblnDBOpen)
                        {
                            gobjCommDB.mcnnMate.Close();
                        }

                        this.Close();
                        break;
                    }

                case 3: // クリア
                    {
                        sub画面初期化();
                        break;
                    }

                case 5: // プレビュー
                    {
                        // gintPrintType is set before ShowDialog so the dialog can read the mode.
                        // Preview uses 1, print uses 2 and PDF uses 3.
                        gintPrintType = 1;
                        frm.ShowDialog();
                        frm.Dispose();
                        break;
                    }

                case 6: // 印刷
                    {
                        gintPrintType = 2;
                        frm.ShowDialog();
                        frm.Dispose();
                        break;
                    }

                case 7: // PDF出力
                    {
                        var intRetResult = subPDFFile_Out();
                        // The PDF report runs only after a status 0 file selection. Every other
                        // status stops here, after subPDFFile_Out has already shown its message.
                        if (intRetResult == 0)
                        {
                            gintPrintType = 3;
                            frm.ShowDialog();
                            frm.Dispose();
                        }

                        break;
                    }

                case 8: // CSV出力
                    {
                        subＣＳＶ書出処理();
                        break;
                    }

                case 11: // 検索
                    {
                        sub検索処理();
                        break;
                    }

                case 12: // 実行
                    {
                        // mblnOutFlag is set only after subOutData_Set has returned.
                        subOutData_Set();
                        this.mblnOutFlag = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Binds both class combos to the same gdtbClass table, showing the NM column.
        /// </summary>
        private void subCbo09クラス_FT_Set()
        {
            {
                var withBlock = this.cbo09クラス_F;
                withBlock.DataSource = gdtbClass;
                withBlock.DisplayMember = "NM";
            }

            {
                var withBlock1 = this.cbo09クラス_T;
                withBlock1.DataSource = gdtbClass;
                withBlock1.DisplayMember = "NM";
            }
        }
        /// <summary>
        /// Widens the From class combo to the left while its list is open. The left edge moves to
        /// the code box's left, and the right edge stays where it was. For example, combo Left 200
        /// and Width 150 with the box at Left 100 gives Left 100 and Width 250, so the right edge
        /// stays at 350.
        /// </summary>
        private void cbo09クラス_F_DropDown(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo09クラス_F;
                // The original left and width go into fields shared with the To combo. This works
                // because only one list is open at a time, and each close or commit puts those
                // saved values back.
                intSaveClassLeft = withBlock.Left;
                intSaveClassSize = withBlock.Width;
                withBlock.SetBounds(this.txt09クラスFrom.Left, withBlock.Top, intSaveClassLeft - this.txt09クラスFrom.Left + withBlock.Size.Width, withBlock.Height);
                // The open list shows up to 10 items before it scrolls.
                withBlock.MaxDropDownItems = 10;
            }
        }
        private void cbo09クラス_F_DropDownClosed(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo09クラス_F;
                // Puts back the position and width saved when the list opened.
                withBlock.SetBounds(intSaveClassLeft, withBlock.Top, intSaveClassSize, withBlock.Height);
                withBlock.Refresh();
            }

            // Moves focus forward, counting only tab stops, to the control after txt09クラスFrom in
            // tab order, wrapping around at the end.
            this.SelectNextControl(this.txt09クラスFrom, true, true, true, true);
        }
        private void cbo09クラス_F_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The row is taken by SelectedIndex from gdtbClass. The combo is bound straight to
            // that table, so its item order is the table's row order.
            var dr_Cbo = gdtbClass.Rows[this.cbo09クラス_F.SelectedIndex];
            {
                var withBlock = this.cbo09クラス_F;
                // Restores the saved bounds here as well, so the combo is narrow again once a
                // choice is committed.
                withBlock.SetBounds(intSaveClassLeft, withBlock.Top, intSaveClassSize, withBlock.Height);
                withBlock.Refresh();
            }

            // With the format "####0" the code has no leading zeros and at least one digit. For
            // example, CD 42 gives "42" and CD 0 gives "0".
            this.txt09クラスFrom.Text = Strings.Format(Conversions.ToLong(dr_Cbo["CD"]), "####0");       // ｺﾝﾎﾞﾎﾞｯｸｽに対応するｺｰﾄﾞの設定
            this.lbl09クラスNmFrom.Text = dr_Cbo["NM"].ToString();                   // 名称ﾗﾍﾞﾙに名称を表示
            this.SelectNextControl(this.txt09クラスFrom, true, true, true, true);
        }
        /// <summary>
        /// Does the same widening for the To class combo, measured from txt09クラスTo, and uses the
        /// same shared save fields.
        /// </summary>
        private void cbo09クラス_T_DropDown(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo09クラス_T;
                intSaveClassLeft = withBlock.Left;
                intSaveClassSize = withBlock.Width;
                withBlock.SetBounds(this.txt09クラスTo.Left, withBlock.Top, intSaveClassLeft - this.txt09クラスTo.Left + withBlock.Size.Width, withBlock.Height);
                withBlock.MaxDropDownItems = 10;
            }
        }
        private void cbo09クラス_T_DropDownClosed(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo09クラス_T;
                withBlock.SetBounds(intSaveClassLeft, withBlock.Top, intSaveClassSize, withBlock.Height);
                withBlock.Refresh();
            }

            this.SelectNextControl(this.txt09クラスTo, true, true, true, true);
        }
        private void cbo09クラス_T_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Reads the chosen row from gdtbClass by index, as the From handler does, then
            // restores the bounds and fills the To code and name.
            var dr_Cbo = gdtbClass.Rows[this.cbo09クラス_T.SelectedIndex];
            {
                var withBlock = this.cbo09クラス_T;
                withBlock.SetBounds(intSaveClassLeft, withBlock.Top, intSaveClassSize, withBlock.Height);
                withBlock.Refresh();
            }

            this.txt09クラスTo.Text = Strings.Format(Conversions.ToInteger(dr_Cbo["CD"]), "####0");            // ｺﾝﾎﾞﾎﾞｯｸｽに対応するｺｰﾄﾞの設定
            this.lbl09クラスNmTo.Text = dr_Cbo["NM"].ToString();                        // 名称ﾗﾍﾞﾙに名称を表示
            this.SelectNextControl(this.txt09クラスTo, true, true, true, true);
        }

        /// <summary>
        /// Binds each F/T combo pair to its master table only where gudt項目Data at index 3 to 9 has
        /// mintFlag 1. Pairs with other flag values keep whatever DataSource they already had.
        /// </summary>
        public void subコンボボックスデータ設定()
        {
            if (gudt項目Data[3].mintFlag == 1)
            {
                this.cbo03店舗_F.DataSource = gdtbTenpo;
                this.cbo03店舗_F.DisplayMember = "NM";
                this.cbo03店舗_T.DataSource = gdtbTenpo;
                this.cbo03店舗_T.DisplayMember = "NM";
            }

            if (gudt項目Data[4].mintFlag == 1)
            {
                this.cbo04大分類_F.DataSource = gdtbDbnri;
                this.cbo04大分類_F.DisplayMember = "NM";
                this.cbo04大分類_T.DataSource = gdtbDbnri;
                this.cbo04大分類_T.DisplayMember = "NM";
            }

            if (gudt項目Data[5].mintFlag == 1)
            {
                this.cbo05分類_F.DataSource = gdtbBunri;
                this.cbo05分類_F.DisplayMember = "NM";
                this.cbo05分類_T.DataSource = gdtbBunri;
                this.cbo05分類_T.DisplayMember = "NM";
            }

            if (gudt項目Data[6].mintFlag == 1)
            {
                this.cbo06部門_F.DataSource = gdtbBumon;
                this.cbo06部門_F.DisplayMember = "NM";
                this.cbo06部門_T.DataSource = gdtbBumon;
                this.cbo06部門_T.DisplayMember = "NM";
            }

            if (gudt項目Data[7].mintFlag == 1)
            {
                this.cbo07仕入_F.DataSource = gdtbSiire;
                this.cbo07仕入_F.DisplayMember = "NM";
                this.cbo07仕入_T.DataSource = gdtbSiire;
                this.cbo07仕入_T.DisplayMember = "NM";
            }

            if (gudt項目Data[8].mintFlag == 1)
            {
                this.cbo08メーカー_F.DataSource = gdtbMaker;
                this.cbo08メーカー_F.DisplayMember = "NM";
                this.cbo08メーカー_T.DataSource = gdtbMaker;
                this.cbo08メーカー_T.DisplayMember = "NM";
            }

            if (gudt項目Data[9].mintFlag == 1)
            {
                this.cbo09クラス_F.DataSource = gdtbClass;
                this.cbo09クラス_F.DisplayMember = "NM";
                this.cbo09クラス_T.DataSource = gdtbClass;
                this.cbo09クラス_T.DisplayMember = "NM";
            }
        }

        /// <summary>
        /// Rebuilds all dgvBody columns. Items 2 to 10 of mbln有効 are each tied to one fixed column,
        /// and the enabled ones are added left to right in index order. Widths are percentages of
        /// the usable grid width.
        /// </summary>
        private void subデータグリッド編集(bool blnOver)
        {
            double dblAdj;                              // 列幅調整値
            int intSetColumn;                           // ｻｲｽﾞ変更列
            DataGridViewTextBoxColumn diagTextCol;
            if (blnOver)
            {
                // Widths are given as percentages of the usable grid width. When blnOver is true,
                // 20 pixels are also subtracted, which reserves room for a vertical scrollbar.
                // For example, width 1000 with row headers 40 gives dblAdj 9.6, so the 店舗 column
                // gets round(9.6*6) = 58 px.
                dblAdj = (this.dgvBody.Width - this.dgvBody.RowHeadersWidth - 20) / 100d;
            }
            else
            {
                dblAdj = (this.dgvBody.Width - this.dgvBody.RowHeadersWidth) / 100d;
            }

            // Columns are removed from the last one to the first, so each RemoveAt index is still
            // valid as the collection shrinks.
            for (var intCol = this.dgvBody.Columns.Count - 1; intCol >= 0; intCol--)
            {
                this.dgvBody.Columns.RemoveAt(intCol);
            }

            intSetColumn = 0;

            // diagTextCol stays null unless a case below builds one, so an enabled index above 10
            // adds no column.
            diagTextCol = null;
            // The loop starts at index 2, so items 0 and 1 never add a column.
            for (var intItem = 2; intItem <= mbln有効.Length - 1; intItem++)
            {
                if (this.mbln有効[intItem])
                {
                    switch (intItem)
                    {
                        case 2:
                            {
                                diagTextCol = new DataGridViewTextBoxColumn();
                                {
                                    var withBlock1 = diagTextCol;
                                    withBlock1.Name = "TENPO";
                                    withBlock1.DataPropertyName = "TENPO";
                                    withBlock1.SortMode = DataGridViewColumnSortMode.Automatic;
                                    withBlock1.Width = (int)Math.Round(dblAdj * 6d);
                                    // "00000" pads the shop value to five digits. For example, 42
                                    // is shown as "00042".
                                    withBlock1.DefaultCellStyle.Format = "00000";
                                    withBlock1.HeaderText = "店舗*";
                                    withBlock1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                }

                                break;
                            }

                        case 3:
                            {
                                diagTextCol = new DataGridViewTextBoxColumn();
                                {
                                    var withBlock2 = diagTextCol;
                                    withBlock2.Name = "CD";
                                    withBlock2.DataPropertyName = "CD";
                                    withBlock2.SortMode = DataGridViewColumnSortMode.Automatic;
                                    withBlock2.Width = (int)Math.Round(dblAdj * 12.3d);
                                    // The 13 zeros pad the code to thirteen digits. For example,
                                    // 123 is shown as "0000000000123".
                                    withBlock2.DefaultCellStyle.Format = "0000000000000";
                                    withBlock2.HeaderText = "ｾｯﾄｺｰﾄﾞ*";
                                    withBlock2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                }

                                break;
                            }

                        case 4:
                            {
                                diagTextCol = new DataGridViewTextBoxColumn();
                                {
                                    var withBlock3 = diagTextCol;
                                    withBlock3.Name = "GYO";
                                    withBlock3.DataPropertyName = "GYO";
                                    withBlock3.SortMode = DataGridViewColumnSortMode.Automatic;
                                    withBlock3.Width = (int)Math.Round(dblAdj * 8d);
                                    // "#0" shows a whole number with at least one digit and no
                                    // padding. For example, 7 is shown as "7".
                                    withBlock3.DefaultCellStyle.Format = "#0";
                                    withBlock3.HeaderText = "行番号";
                                    withBlock3.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                }

                                break;
                            }

                        case 5:
                            {
                                diagTextCol = new DataGridViewTextBoxColumn();
                                {
                                    var withBlock4 = diagTextCol;
                                    withBlock4.Name = "JAN";
                                    withBlock4.DataPropertyName = "JAN";
                                    withBlock4.SortMode = DataGridViewColumnSortMode.Automatic;
                                    withBlock4.Width = (int)Math.Round(dblAdj * 12.3d);
                                    withBlock4.DefaultCellStyle.Format = "0000000000000";
                                    withBlock4.HeaderText = "商品コード";
                                    withBlock4.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                }

                                break;
                            }

                        case 6:
                            {
                                diagTextCol = new DataGridViewTextBoxColumn();
                                {
                                    var withBlock5 = diagTextCol;
                                    withBlock5.Name = "KOSU";
                                    withBlock5.DataPropertyName = "KOSU";
                                    // The quantity and money columns (items 6 to 10) cannot be
                                    // sorted. The shop, code, line and item-code columns sort
                                    // automatically.
                                    withBlock5.SortMode = DataGridViewColumnSortMode.NotSortable;
                                    withBlock5.Width = (int)Math.Round(dblAdj * 12.3d);
                                    // Two decimals with thousands separators. For example, 1234.5
                                    // is shown as "1,234.50".
                                    withBlock5.DefaultCellStyle.Format = "#,##0.00";
                                    withBlock5.HeaderText = "数量";
                                    withBlock5.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                }

                                break;
                            }

                        case 7:
                            {
                                diagTextCol = new DataGridViewTextBoxColumn();
                                {
                                    var withBlock6 = diagTextCol;
                                    withBlock6.Name = "UKIN";
                                    withBlock6.DataPropertyName = "UKIN";
                                    withBlock6.SortMode = DataGridViewColumnSortMode.NotSortable;
                                    withBlock6.Width = (int)Math.Round(dblAdj * 12.3d);
                                    // In this verbatim string the backslash pair escapes itself,
                                    // so one literal backslash comes before the number. For
                                    // example, 1234.5 is shown as "\1,234.50".
                                    withBlock6.DefaultCellStyle.Format = @"\\#,##0.00";
                                    withBlock6.HeaderText = "売価";
                                    withBlock6.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                }

                                break;
                            }

                        case 8:
                            {
                                diagTextCol = new DataGridViewTextBoxColumn();
                                {
                                    var withBlock7 = diagTextCol;
                                    withBlock7.Name = "UKINS";
                                    withBlock7.DataPropertyName = "UKINS";
                                    withBlock7.SortMode = DataGridViewColumnSortMode.NotSortable;
                                    withBlock7.Width = (int)Math.Round(dblAdj * 12.3d);
                                    withBlock7.DefaultCellStyle.Format = @"\\#,##0.00";
                                    withBlock7.HeaderText = "売価(総額)";
                                    withBlock7.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                }

                                break;
                            }

                        case 9:
                            {
                                diagTextCol = new DataGridViewTextBoxColumn();
                                {
                                    var withBlock8 = diagTextCol;
                                    withBlock8.Name = "DKIN";
                                    withBlock8.DataPropertyName = "DKIN";
                                    withBlock8.SortMode = DataGridViewColumnSortMode.NotSortable;
                                    withBlock8.Width = (int)Math.Round(dblAdj * 12.3d);
                                    withBlock8.DefaultCellStyle.Format = @"\\#,##0.00";
                                    withBlock8.HeaderText = "原価";
                                    withBlock8.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                }

                                break;
                            }

                        case 10:
                            {
                                diagTextCol = new DataGridViewTextBoxColumn();
                                {
                                    var withBlock9 = diagTextCol;
                                    withBlock9.Name = "DKINS";
                                    withBlock9.DataPropertyName = "DKINS";
                                    withBlock9.SortMode = DataGridViewColumnSortMode.NotSortable;
                                    withBlock9.Width = (int)Math.Round(dblAdj * 12.3d);
                                    withBlock9.DefaultCellStyle.Format = @"\\#,##0.00";
                                    withBlock9.HeaderText = "原価(総額)";
                                    withBlock9.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                }

                                break;
                            }
                    }

                    // A column is inserted only when a case built one. It goes at intSetColumn,
                    // which always equals the number of columns added so far, so it lands at the
                    // right-hand end.
                    if (diagTextCol != null)
                    {
                        this.dgvBody.Columns.Insert(intSetColumn, diagTextCol);
                        // Resetting to null lets the next index decide on its own whether it adds
                        // a column.
                        diagTextCol = null;
                        intSetColumn++;
                    }
                }
            }

            // Marks that the grid's columns have been built.
            mblnDataGridSet = true;
        }
        /// <summary>
        /// Binds both maker combos to gdtbMaker, showing the NM column.
        /// </summary>
        private void subCbo08メーカー_FT_Set()
        {
            {
                var withBlock = this.cbo08メーカー_F;
                withBlock.DataSource = gdtbMaker;
                withBlock.DisplayMember = "NM";
            }

            {
                var withBlock1 = this.cbo08メーカー_T;
                withBlock1.DataSource = gdtbMaker;
                withBlock1.DisplayMember = "NM";
            }
        }
        /// <summary>
        /// Widens the From maker combo out to txt08メーカーFrom's left edge while the list is open. The
        /// original bounds are saved in maker fields that are shared with the To combo.
        /// </summary>
        private void cbo08メーカー_F_DropDown(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo08メーカー_F;
                intSaveMakerLeft = withBlock.Left;
                intSaveMakerSize = withBlock.Width;
                // New width = saved left − box left + old width, which keeps the right edge in
                // place. For example, Left 300 and Width 120 with the box at 180 gives Width 240.
                withBlock.SetBounds(this.txt08メーカーFrom.Left, withBlock.Top, intSaveMakerLeft - this.txt08メーカーFrom.Left + withBlock.Size.Width, withBlock.Height);
                withBlock.MaxDropDownItems = 10;
            }
        }
        /// <summary>
        /// Restores the saved maker bounds and moves focus past txt08メーカーFrom.
        /// </summary>
        private void cbo08メーカー_F_DropDownClosed(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo08メーカー_F;
                withBlock.SetBounds(intSaveMakerLeft, withBlock.Top, intSaveMakerSize, withBlock.Height);
                withBlock.Refresh();
            }

            this.SelectNextControl(this.txt08メーカーFrom, true, true, true, true);
        }
        /// <summary>
        /// Takes the committed row from gdtbMaker by index, restores the combo's size, puts the
        /// code formatted as "####0" and the NM name into the From box and label, then moves focus
        /// on.
        /// </summary>
        private void cbo08メーカー_F_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var dr_Cbo = gdtbMaker.Rows[this.cbo08メーカー_F.SelectedIndex];
            {
                var withBlock = this.cbo08メーカー_F;
                withBlock.SetBounds(intSaveMakerLeft, withBlock.Top, intSaveMakerSize, withBlock.Height);
                withBlock.Refresh();
            }

            this.txt08メーカーFrom.Text = Strings.Format(Conversions.ToLong(dr_Cbo["CD"]), "####0");       // ｺﾝﾎﾞﾎﾞｯｸｽに対応するｺｰﾄﾞの設定
            this.lbl08メーカーNmFrom.Text = dr_Cbo["NM"].ToString();                   // 名称ﾗﾍﾞﾙに名称を表示
            this.SelectNextControl(this.txt08メーカーFrom, true, true, true, true);
        }
        /// <summary>
        /// Does the same widening for the To maker combo, measured from txt08メーカーTo.
        /// </summary>
        private void cbo08メーカー_T_DropDown(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo08メーカー_T;
                intSaveMakerLeft = withBlock.Left;
                intSaveMakerSize = withBlock.Width;
                withBlock.SetBounds(this.txt08メーカーTo.Left, withBlock.Top, intSaveMakerLeft - this.txt08メーカーTo.Left + withBlock.Width, withBlock.Height);
                withBlock.MaxDropDownItems = 10;
            }
        }
        private void cbo08メーカー_T_DropDownClosed(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo08メーカー_T;
                withBlock.SetBounds(intSaveMakerLeft, withBlock.Top, intSaveMakerSize, withBlock.Height);
                withBlock.Refresh();
            }

            this.SelectNextControl(this.txt08メーカーTo, true, true, true, true);
        }
        /// <summary>
        /// Fills the To maker code and name from the row at the selected index, after putting back
        /// the saved bounds.
        /// </summary>
        private void cbo08メーカー_T_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var dr_Cbo = gdtbMaker.Rows[this.cbo08メーカー_T.SelectedIndex];
            {
                var withBlock = this.cbo08メーカー_T;
                withBlock.SetBounds(intSaveMakerLeft, withBlock.Top, intSaveMakerSize, withBlock.Height);
                withBlock.Refresh();
            }

            this.txt08メーカーTo.Text = Strings.Format(Conversions.ToInteger(dr_Cbo["CD"]), "####0");            // ｺﾝﾎﾞﾎﾞｯｸｽに対応するｺｰﾄﾞの設定
            this.lbl08メーカーNmTo.Text = dr_Cbo["NM"].ToString();                        // 名称ﾗﾍﾞﾙに名称を表示
            this.SelectNextControl(this.txt08メーカーTo, true, true, true, true);
        }
        /// <summary>
        /// Binds both supplier combos to gdtbSiire, showing the NM column.
        /// </summary>
        private void subCbo07仕入_FT_Set()
        {
            {
                var withBlock = this.cbo07仕入_F;
                withBlock.DataSource = gdtbSiire;
                withBlock.DisplayMember = "NM";
            }

            {
                var withBlock1 = this.cbo07仕入_T;
                withBlock1.DataSource = gdtbSiire;
                withBlock1.DisplayMember = "NM";
            }
        }
        /// <summary>
        /// Widens the From supplier combo to the left, out to txt07仕入From, keeping its right edge,
        /// and saves its bounds in the supplier fields shared with the To combo.
        /// </summary>
        private void cbo07仕入_F_DropDown(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo07仕入_F;
                intSaveSiireLeft = withBlock.Left;
                intSaveSiireSize = withBlock.Width;
                withBlock.SetBounds(this.txt07仕入From.Left, withBlock.Top, intSaveSiireLeft - this.txt07仕入From.Left + withBlock.Width, withBlock.Height);
                withBlock.MaxDropDownItems = 10;
            }
        }
        /// <summary>
        /// Restores the saved supplier bounds and moves focus to the tab stop after txt07仕入From.
        /// </summary>
        private void cbo07仕入_F_DropDownClosed(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo07仕入_F;
                withBlock.SetBounds(intSaveSiireLeft, withBlock.Top, intSaveSiireSize, withBlock.Height);
                withBlock.Refresh();
            }

            this.SelectNextControl(this.txt07仕入From, true, true, true, true);
        } 
        private void cbo07仕入_F_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var dr_Cbo = gdtbSiire.Rows[this.cbo07仕入_F.SelectedIndex];
            {
                var withBlock = this.cbo07仕入_F;
                withBlock.SetBounds(intSaveSiireLeft, withBlock.Top, intSaveSiireSize, withBlock.Height);
                withBlock.Refresh();
            }

            // The supplier format "#####0" also has no leading zeros. For example, CD 1203 gives
            // "1203".
            this.txt07仕入From.Text = Strings.Format(Conversions.ToLong(dr_Cbo["CD"]), "#####0");       // ｺﾝﾎﾞﾎﾞｯｸｽに対応するｺｰﾄﾞの設定
            this.lbl07仕入NmFrom.Text = dr_Cbo["NM"].ToString();                     // 名称ﾗﾍﾞﾙに名称を表示
            this.SelectNextControl(this.txt07仕入From, true, true, true, true);
        }
        /// <summary>
        /// Does the same widening for the To supplier combo, measured from txt07仕入To.
        /// </summary>
        private void cbo07仕入_T_DropDown(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo07仕入_T;
                intSaveSiireLeft = withBlock.Left;
                intSaveSiireSize = withBlock.Width;
                withBlock.SetBounds(this.txt07仕入To.Left, withBlock.Top, intSaveSiireLeft - this.txt07仕入To.Left + withBlock.Width, withBlock.Height);
                withBlock.MaxDropDownItems = 10;
            }
        }
        private void cbo07仕入_T_DropDownClosed(object sender, EventArgs e)
        {
            {
                var withBlock = this.cbo07仕入_T;
                withBlock.SetBounds(intSaveSiireLeft, withBlock.Top, intSaveSiireSize, withBlock.Height);
                withBlock.Refresh();
            }

            this.SelectNextControl(this.txt07仕入To, true, true, true, true);
        }
        /// <summary>
        /// Fills the To supplier code and name from the row at the selected index in gdtbSiire,
        /// after restoring the saved bounds, then moves focus past txt07仕入To.
        /// </summary>
        private void cbo07仕入_T_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var dr_Cbo = gdtbSiire.Rows[this.cbo07仕入_T.SelectedIndex];
            {
                var withBlock = this.cbo07仕入_T;
                withBlock.SetBounds(intSaveSiireLeft, withBlock.Top, intSaveSiireSize, withBlock.Height);
                withBlock.Refresh();
            }

            this.txt07仕入To.Text = Strings.Format(Conversions.ToInteger(dr_Cbo["CD"]), "#####0");       // ｺﾝﾎﾞﾎﾞｯｸｽに対応するｺｰﾄﾞの設定
            this.lbl07仕入NmTo.Text = dr_Cbo["NM"].ToString();                       // 名称ﾗﾍﾞﾙに名称を表示
            this.SelectNextControl(this.txt07仕入To, true, true, true, true);
        }
    }
}
