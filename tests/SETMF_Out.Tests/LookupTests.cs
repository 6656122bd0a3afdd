/*
 * Tests the double-click lookup on the screen's code boxes. Each test starts the screen through Ui
 * and raises a double-click on a box. Inside Ui.Modal it then answers the mfrmMASTER_GET dialog
 * with a grid double-click, Return or Escape. Once the dialog has closed, the assertions check the
 * box text and, for the supplier box, its name label. The expected rows and codes are those of the
 * masters loaded at start.
 */
using System;
using System.Windows.Forms;
using ClassLibrary1;
using frmMASTER_GET;
using Xunit;

namespace SETMF_Out.Tests
{
    /// <summary>Double-click lookups: mfrmMASTER_GET lists the master and the picked code lands in the box.</summary>
    public class LookupTests
    {
        /// <summary>
        /// Invokes the dialog's non-public ProcessCmdKey through reflection, so the key takes the
        /// dialog's command-key path without a real keystroke reaching the window.
        /// </summary>
        static void Press(mfrmMASTER_GET dlg, Keys key)
        {
            // A default Message is enough here; the key itself travels in the second argument.
            var message = new Message();
            typeof(mfrmMASTER_GET).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(dlg, new object[] { message, key });
        }

        [Fact]
        public void DoubleClick_StoreAndSupplier_PickedRowLandsInBoxAndLabel() => Ui.Run(() =>
        {
            var frm = Ui.Start();
            var box = Ui.Get<cntNnsTextBox>(frm, "txt03店舗From");
            int rows = 0;
            Ui.Modal(() => Ui.Raise(box, "OnDoubleClick", EventArgs.Empty), f =>
            {
                var dlg = (mfrmMASTER_GET)f;
                rows = dlg.dgvList.Rows.Count;
                // The current cell is set before the event is raised, so both the grid's current
                // row and the event's row index 1 point at the second row.
                dlg.dgvList.CurrentCell = dlg.dgvList.Rows[1].Cells[0];
                Ui.Raise(dlg.dgvList, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 1));
            });
            Assert.Equal(3, rows);
            // Row index 1 is the second store of the three listed, whose code is "2".
            Assert.Equal("2", box.Text);

            // Return is pressed without choosing a row, so the row that is current when the dialog
            // opens is handed back: supplier 123 with its name in the To label.
            Ui.Modal(() => Ui.Raise(Ui.Get<cntNnsTextBox>(frm, "txt07仕入To"), "OnDoubleClick", EventArgs.Empty), f => Press((mfrmMASTER_GET)f, Keys.Return));
            Assert.Equal("123", Ui.Get<cntNnsTextBox>(frm, "txt07仕入To").Text);
            Assert.Equal("東京食品", Ui.Get<Label>(frm, "lbl07仕入NmTo").Text);
            frm.Close();
        });

        [Fact]
        public void DoubleClick_Item_ListsSetCodesOfStoreRange_EscLeavesBox() => Ui.Run(() =>
        {
            var frm = Ui.Start();
            // Narrowing the store range to 1 ～ 1 limits the item lookup to set codes of store 1.
            Ui.Get<cntNnsTextBox>(frm, "txt03店舗From").Text = "1";
            Ui.Get<cntNnsTextBox>(frm, "txt03店舗To").Text = "1";
            var box = Ui.Get<cntNnsTextBox>(frm, "txt10商品From");
            string listed = "", cond = "";
            Ui.Modal(() => Ui.Raise(box, "OnDoubleClick", EventArgs.Empty), f =>
            {
                var dlg = (mfrmMASTER_GET)f;
                foreach (DataGridViewRow row in dlg.dgvList.Rows) listed += row.Cells["CD"].Value + ",";
                cond = dlg.lblCond.Text;
                dlg.dgvList.CurrentCell = dlg.dgvList.Rows[1].Cells[0];
                Press(dlg, Keys.Return);
            });
            // Only the two set codes of store 1 are listed, in ascending order; codes found only
            // under other stores are left out.
            Assert.Equal("2000000000017,2000000000024,", listed);
            Assert.Equal("店舗コード : 1 ～ 1", cond);
            Assert.Equal("2000000000024", box.Text);

            // Escape closes the dialog without a pick, so the box keeps its previous value.
            Ui.Modal(() => Ui.Raise(box, "OnDoubleClick", EventArgs.Empty), f => Press((mfrmMASTER_GET)f, Keys.Escape));
            Assert.Equal("2000000000024", box.Text);

            // A blank From store is shown as 0 in the dialog's condition label, the same value the
            // screen starts with.
            Ui.Get<cntNnsTextBox>(frm, "txt03店舗From").Text = "";
            Ui.Modal(() => Ui.Raise(box, "OnDoubleClick", EventArgs.Empty), f => { cond = ((mfrmMASTER_GET)f).lblCond.Text; Press((mfrmMASTER_GET)f, Keys.Escape); });
            Assert.Equal("店舗コード : 0 ～ 1", cond);
            frm.Close();
        });
    }
}
