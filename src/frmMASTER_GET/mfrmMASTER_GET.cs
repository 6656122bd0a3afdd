/*
 * Lookup dialog listing CD and NM from the master selected by mintInMaster. Each time it becomes
 * visible, it clears mblnOutFlag, builds the query, shows the optional condition and reloads the
 * grid. Double-clicking a row or pressing Enter copies CD and NM to mlngOutCD and mstrOutNM, sets
 * mblnOutFlag and closes. Escape closes with the flag still false. Callers set the input fields
 * before showing the form and read the output fields afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using ModSETMF;
using MySqlConnector;

namespace frmMASTER_GET
{
    /// <summary>
    /// マスター呼出し。mintInMaster のマスターの CD・NM を一覧し、選んだ行を mlngOutCD・mstrOutNM で返す。
    /// </summary>
    public class mfrmMASTER_GET : Form
    {
        public int mintInMaster;
        public int mintInKaisya;
        public bool mblnInCond1_Flag;
        public string mstrInCond1_Name = "";
        public long mlngInCond1_From;
        public long mlngInCond1_To;
        public bool mblnInCond2_Flag;
        public string mstrInCond2_Name = "";
        public long mlngInCond2_From;
        public long mlngInCond2_To;
        public bool mblnOutFlag;
        public long mlngOutCD;
        public string mstrOutNM = "";

        public Label lblCond = new Label();
        public DataGridView dgvList = new DataGridView();

        public mfrmMASTER_GET()
        {
            Text = "マスター呼出し";
            Size = new Size(420, 460);
            StartPosition = FormStartPosition.CenterScreen;
            lblCond.Dock = DockStyle.Top;
            dgvList.Dock = DockStyle.Fill;
            dgvList.ReadOnly = true;
            dgvList.AllowUserToAddRows = false;
            dgvList.RowHeadersVisible = false;
            dgvList.MultiSelect = false;
            dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // RowIndex is -1 on the header row, so double-clicking a header does nothing.
            dgvList.CellDoubleClick += (sender, e) => { if (e.RowIndex >= 0) subOut(); };
            Controls.Add(dgvList);
            Controls.Add(lblCond);
        }

        /// <summary>
        /// 表示の度にマスターを読み直す。
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Hiding the form also raises this event; only the visible case reloads.
            if (!Visible)
            {
                return;
            }
            mblnOutFlag = false;
            string strSQL;
            switch (mintInMaster)
            {
                // Numbers 3 and 23 both read TENPOMF.
                case 3: case 23: strSQL = "SELECT CD, NM FROM TENPOMF"; break;
                case 4: strSQL = "SELECT CD, NM FROM DBNRIMF"; break;
                case 5: strSQL = "SELECT CD, NM FROM BUNRIMF"; break;
                case 6: strSQL = "SELECT CD, NM FROM BUMONMF"; break;
                case 7: strSQL = "SELECT CD, NM FROM SIIREMF"; break;
                case 8: strSQL = "SELECT CD, NM FROM MAKERMF"; break;
                case 9: strSQL = "SELECT CD, NM FROM CLASSMF"; break;
                case 10: strSQL = "SELECT CD, NM FROM TANTOMF"; break;
                case 14: strSQL = "SELECT CD, NM FROM REGIMF"; break;
                case 22: strSQL = "SELECT CD, NM FROM KOKYAKUMF"; break;
                case 17:
                    // Lists distinct CD values from SETMF with an empty NM. When mblnInCond1_Flag
                    // is set, TENPO is limited to mlngInCond1_From..mlngInCond1_To.
                    strSQL = "SELECT DISTINCT CD, '' AS NM FROM SETMF";
                    if (mblnInCond1_Flag)
                    {
                        strSQL += " WHERE TENPO BETWEEN @f AND @t";
                    }
                    break;
                // An unknown number returns no rows but the same CD and NM columns.
                default: strSQL = "SELECT 0 AS CD, '' AS NM FROM DUAL WHERE 1 = 0"; break;
            }
            // The condition text shows only when the WHERE clause was added. For example, name 店舗
            // with 1 and 99 shows "店舗 : 1 ～ 99".
            lblCond.Text = strSQL.Contains("@f") ? mstrInCond1_Name + " : " + mlngInCond1_From + " ～ " + mlngInCond1_To : "";
            // Both parameters are always passed; a query without @f/@t ignores them. ORDER BY CD
            // is appended to every case.
            dgvList.DataSource = ModSETMF_Out_Main.gobjCommDB.fncGET_DataTable(strSQL + " ORDER BY CD",
                new MySqlParameter("@f", mlngInCond1_From), new MySqlParameter("@t", mlngInCond1_To));
            dgvList.Focus();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter takes the current row. When the list is empty, CurrentRow is null and Enter
            // passes on.
            if (keyData == Keys.Return && dgvList.CurrentRow != null)
            {
                subOut();
                return true;
            }
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        void subOut()
        {
            mlngOutCD = Conversions.ToLong(dgvList.CurrentRow.Cells["CD"].Value);
            // For master 17 the NM column is always '', so mstrOutNM comes back empty.
            mstrOutNM = dgvList.CurrentRow.Cells["NM"].Value.ToString();
            mblnOutFlag = true;
            Close();
        }
    }
}
