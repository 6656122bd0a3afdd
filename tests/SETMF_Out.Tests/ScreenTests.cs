/*
 * Tests the screen apart from its output: start-up values and key states, and box visibility
 * driven by gudt項目Data flags. It also covers F3 reset and F1 close, Enter copying From to To, the
 * range checks on the ダミー boxes and the master combos. Some tests change the shared static
 * ModSETMF_Out_Main.gudt項目Data before building a form, so they can only work because the assembly
 * turns off parallel test runs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ClassLibrary1;
using FrmSetmf_Out;
using ModSETMF;
using Xunit;

namespace SETMF_Out.Tests
{
    /// <summary>The screen itself: start, F1, F3, Enter copy, ダミー range checks, combos.</summary>
    public class ScreenTests
    {
        /// <summary>
        /// Looks up a box by its field name through reflection.
        /// </summary>
        static cntNnsTextBox Box(mFrmSETMF_Out frm, string name) => Ui.Get<cntNnsTextBox>(frm, name);

        /// <summary>Focus leaves the box (it is focused first, so no other box's check runs instead).</summary>
        static void Leave(mFrmSETMF_Out frm, string name)
        {
            Box(frm, name).Focus();
            Ui.Raise(Box(frm, name), "OnLostFocus", EventArgs.Empty);
        }

        [Fact]
        public void Start_ShowsTitleItemsInitialValuesAndKeys() => Ui.Run(() =>
        {
            var frm = Ui.Start();
            Assert.Equal("セット物マスター出力", frm.Text);
            Assert.Equal("0", Box(frm, "txt03店舗From").Text);
            Assert.Equal("99999", Box(frm, "txt03店舗To").Text);
            Assert.Equal("9999", Box(frm, "txt28ダミー1To").Text);
            var fp = Ui.Get<cntFP>(frm, "CntFP");
            Assert.Equal("F11\r\n検索", fp.btnFkey[11].Text);
            // At start F1, F5 to F8 and F11 are enabled; F12 needs a search and F3 stays off.
            Assert.Equal(new[] { true, false, false, false, true, true, true, true, false, false, true, false },
                new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }.Select(k => fp.btnFkey[k].Enabled));
            frm.Close();

            // mintFlag 0 on item 2 hides both time boxes, and mintToTxtFlag 0 on item 12 hides
            // only the customer To box.
            ModSETMF_Out_Main.gudt項目Data[2].mintFlag = 0;
            ModSETMF_Out_Main.gudt項目Data[12].mintToTxtFlag = 0;
            // Built directly with new, so the form reads the flags as just changed.
            frm = new mFrmSETMF_Out();
            frm.Show();
            Assert.False(Box(frm, "txt02時間From").Visible);
            Assert.True(Box(frm, "txt12顧客From").Visible);
            Assert.False(Box(frm, "txt12顧客To").Visible);
            Assert.True(Box(frm, "txt03店舗To").Visible);
            frm.Close();
        });

        [Fact]
        public void F1_ClosesConnectionAndScreen_F3_ResetsIt() => Ui.Run(() =>
        {
            var frm = Ui.Start();
            Ui.Key(frm, 11);
            Box(frm, "txt03店舗From").Text = "7";
            Ui.Key(frm, 3);
            // F3 restores the start value 0, empties the grid and turns off F12 and F3 itself.
            Assert.Equal("0", Box(frm, "txt03店舗From").Text);
            Assert.Equal(0, Ui.Get<DataGridView>(frm, "dgvBody").Rows.Count);
            Assert.False(Ui.Get<cntFP>(frm, "CntFP").btnFkey[12].Enabled);
            Assert.False(Ui.Get<cntFP>(frm, "CntFP").btnFkey[3].Enabled);

            Ui.Key(frm, 1);
            Assert.True(frm.IsDisposed);
            // F1 disposes the screen and leaves the database connection closed.
            Assert.Equal(System.Data.ConnectionState.Closed, ModSETMF_Out_Main.gobjCommDB.mcnnMate.State);
        });

        [Fact]
        public void Enter_CopiesFromToTo_WhereCopyFlagIsOne() => Ui.Run(() =>
        {
            var frm = Ui.Start();
            string[] names = { "01日付", "02時間", "03店舗", "04大分類", "05分類", "06部門", "07仕入", "08メーカー", "09クラス", "10商品", "11担当" };
            foreach (string name in names)
            {
                Box(frm, "txt" + name + "From").Text = "12";
                Ui.Raise(Box(frm, "txt" + name + "From"), "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal("12", Box(frm, "txt" + name + "To").Text);
            }
            // A From of 0 is not copied, so the To box keeps the 12 from before.
            Box(frm, "txt04大分類From").Text = "0";
            Ui.Raise(Box(frm, "txt04大分類From"), "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal("12", Box(frm, "txt04大分類To").Text);
            // Copy flag 0 on item 5 stops the copy; the To box keeps 12 although From is now 3.
            ModSETMF_Out_Main.gudt項目Data[5].mintCopyFlag = 0;
            Box(frm, "txt05分類From").Text = "3";
            Ui.Raise(Box(frm, "txt05分類From"), "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal("12", Box(frm, "txt05分類To").Text);
            frm.Close();
        });

        [Fact]
        public void Dummy_LostFocus_RefillsBlanksAndChecksTextOrder() => Ui.Run(() =>
        {
            var frm = Ui.Start();
            ModSETMF_Out_Main.gobjCommDB.FncGET_MSG(16, 16);
            string msg16 = ModSETMF_Out_Main.gobjCommDB.mstrMsg_1;
            Assert.NotEqual("", msg16);

            // Leaving a blank From box fills it with 0.
            Box(frm, "txt29ダミー2From").Text = "";
            Leave(frm, "txt29ダミー2From");
            Assert.Equal("0", Box(frm, "txt29ダミー2From").Text);

            foreach (string name in new[] { "28ダミー1", "29ダミー2", "30ダミー3" })
            {
                // From 5 and To 10 count as out of order: compared as text, "5" sorts after "10",
                // so message 16 is shown and mblnERR_On is set.
                Box(frm, "txt" + name + "From").Text = "5";
                Box(frm, "txt" + name + "To").Text = "10";
                Leave(frm, "txt" + name + "To");
                Assert.Equal(msg16, Ui.Message(frm));
                Assert.True(Ui.Get<bool>(frm, "mblnERR_On"));

                // Leaving a blank To fills it with 9999, which sorts after "5", so the error
                // message is cleared.
                Box(frm, "txt" + name + "To").Text = "";
                Leave(frm, "txt" + name + "To");
                Assert.Equal("9999", Box(frm, "txt" + name + "To").Text);
                Assert.Equal("", Ui.Message(frm));
            }
            frm.Close();
        });

        [Fact]
        public void Combos_ListMastersAndPickWritesCodeAndName() => Ui.Run(() =>
        {
            var frm = Ui.Start();
            // The store combo lists three entries and the department combo two.
            Assert.Equal(3, Ui.Get<ComboBox>(frm, "cbo03店舗_F").Items.Count);
            Assert.Equal(2, Ui.Get<ComboBox>(frm, "cbo06部門_T").Items.Count);
            foreach (var (combo, box, label, code, name) in new[] {
                ("cbo07仕入_F", "txt07仕入From", "lbl07仕入NmFrom", "456", "大阪物産"),
                ("cbo08メーカー_T", "txt08メーカーTo", "lbl08メーカーNmTo", "20", "川口飲料"),
                ("cbo09クラス_F", "txt09クラスFrom", "lbl09クラスNmFrom", "12", "季節") })
            {
                var cbo = Ui.Get<ComboBox>(frm, combo);
                int width = cbo.Width;
                // Opening the drop-down widens the combo; after the pick it is back to its old
                // width.
                Ui.Raise(cbo, "OnDropDown", EventArgs.Empty);
                Assert.True(cbo.Width > width);
                // Index 1 picks the second master entry, whose code goes into the box and whose
                // name goes into the label.
                cbo.SelectedIndex = 1;
                Ui.Raise(cbo, "OnSelectionChangeCommitted", EventArgs.Empty);
                Assert.Equal(code, Box(frm, box).Text);
                Assert.Equal(name, Ui.Get<Label>(frm, label).Text);
                Assert.Equal(width, cbo.Width);
            }
            frm.Close();
        });
    }
}
