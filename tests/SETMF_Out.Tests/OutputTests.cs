/*
 * Tests the search and output keys. F11 fills dgvBody from SETMF, and F12 hands the current row
 * back and closes the screen. F8 writes CSV, F7 writes PDF, F6 prints and F5 previews. Each test
 * starts the screen and presses F11 first so the grid has rows. It then drives the save dialog,
 * message box or report window that opens through Ui.Modal. Output goes to fresh temp folders, so
 * earlier runs leave nothing that a check could find.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FrmSetmf_Out;
using ModSETMF;
using PdfSharp.Pdf.IO;
using Xunit;

namespace SETMF_Out.Tests
{
    /// <summary>F11 検索, F12 実行, and what hands the list out: F8 CSV, F7 PDF, F6 printer, F5 preview.</summary>
    public class OutputTests
    {
        /// <summary>
        /// The GUID in "N" format gives a folder name of 32 hex digits with no hyphens, unique for
        /// each call.
        /// </summary>
        static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Loads message number no through gobjCommDB and returns mstrMsg_1, so expected status
        /// texts come from the same source the screen uses.
        /// </summary>
        static string Msg(int no)
        {
            ModSETMF_Out_Main.gobjCommDB.FncGET_MSG(no, no);
            return ModSETMF_Out_Main.gobjCommDB.mstrMsg_1;
        }

        [Fact]
        public void F11_ListsSetmfInOrderWithFormats_F12_HandsOutCurrentRow() => Ui.Run(() =>
        {
            var frm = Ui.Start();
            Ui.Key(frm, 11);
            var grid = Ui.Get<DataGridView>(frm, "dgvBody");
            Assert.Equal(5, grid.Rows.Count);
            Assert.Equal(new[] { "店舗*", "ｾｯﾄｺｰﾄﾞ*", "行番号", "商品コード", "数量", "売価", "売価(総額)", "原価", "原価(総額)" },
                grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            // Row index 1 as displayed: the store padded to five digits, quantity with two
            // decimals and prices with a \ sign. The totals are quantity times price: 3 × 98 = 294
            // and 3 × 60 = 180.
            Assert.Equal(new object[] { "00001", "2000000000017", "2", "4901234567818", "3.00", @"\98.00", @"\294.00", @"\60.00", @"\180.00" },
                grid.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue));
            // Rows are ordered by store, then set code, then line number.
            Assert.Equal(new[] { "1/2000000000017/1", "1/2000000000017/2", "1/2000000000024/1", "2/2000000000017/1", "3/2000000000031/1" },
                grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "/" + r.Cells[1].Value + "/" + r.Cells[2].Value));
            // F12 becomes enabled only once a search has filled the grid; at start it is off.
            Assert.True(Ui.Get<ClassLibrary1.cntFP>(frm, "CntFP").btnFkey[12].Enabled);

            grid.CurrentCell = grid.Rows[2].Cells[0];
            Ui.Key(frm, 12);
            Assert.True(frm.mblnOutFlag);
            // mlngOutCD carries the store and mstrOutNM the set code of the current row, and the
            // screen disposes itself after handing them out.
            Assert.Equal(1L, frm.mlngOutCD);
            Assert.Equal("2000000000024", frm.mstrOutNM);
            Assert.True(frm.IsDisposed);
        });

        [Fact]
        public void F8_WritesCsv_CancelAndNotCsvShowTheirBoxes_NextDialogStartsInLastFolder() => Ui.Run(() =>
        {
            var frm = Ui.Start();
            string first = NewFolder(), other = NewFolder();
            // Seeds the last CSV folder with first; the check at the second F8 shows that saving
            // into other replaced it.
            ModSETMF_Out_Main.gstrIniCSV_WRITE_PATHLast = first;
            Ui.Key(frm, 11);
            string boxes = "";
            // Message boxes are recorded by their text and closed; any other modal window is taken
            // to be the save dialog.
            Action<Form, string> answer = (f, name) =>
            {
                if (f.GetType().Name == "MessageBoxForm") { boxes += Ui.Get<string>(f, "msgbox_text") + "|"; f.Close(); }
                else Ui.Save(f, name);
            };

            Ui.Modal(() => Ui.Key(frm, 8), f => answer(f, Path.Combine(other, "set.csv")));
            Assert.Equal("", boxes);
            Assert.Equal("ＣＳＶ書出し終了しました。", Ui.Message(frm));
            string[] lines = File.ReadAllLines(Path.Combine(other, "set.csv"));
            // Seven lines: a title, a header and the five grid rows.
            Assert.Equal(7, lines.Length);
            Assert.Equal("セット物マスター(SETMF)", lines[0]);
            Assert.Equal("店舗,セットコード,行番号,商品コード,数量,売価,売価(総額),原価,原価(総額)", lines[1]);
            // CSV values drop the grid's padding and \ sign, and each data line ends with a
            // trailing comma.
            Assert.Equal("1,2000000000017,1,4901234567894,2.00,120.00,240.00,80.00,160.00,", lines[2]);
            Assert.Contains("商品マスターcsv出力", File.ReadAllText(Path.Combine(ModSETMF_Out_Main.gobjCommDB.mstrLOG_PATH, "SETMF_Out.log")));

            string start = null;
            // The timer calls back every 300 ms while a window is open, so ?? keeps the path read
            // on the first tick, before the dialog is answered.
            Ui.Modal(() => Ui.Key(frm, 8), f => { start = start ?? ModSETMF_Out_Main.gobjCommDB.mstrCSV_Write_Path; answer(f, null); });
            Assert.Equal(other, start);
            Assert.Equal("ＣＳＶ書込み　キャンセル　されました。 |", boxes);

            boxes = "";
            Ui.Modal(() => Ui.Key(frm, 8), f => answer(f, Path.Combine(other, "set.txt")));
            // A name not ending in .csv brings up a message box, and no file is written.
            Assert.Equal("ＣＳＶ書込み　ＣＳＶではありません。 |", boxes);
            Assert.False(File.Exists(Path.Combine(other, "set.txt")));
            frm.Close();
        });

        [Fact]
        public void F7_WritesPdfPages_CancelWritesNothingAndShowsMessage() => Ui.Run(() =>
        {
            var frm = Ui.Start();
            string folder = NewFolder();
            Ui.Key(frm, 11);
            Ui.Modal(() => Ui.Key(frm, 7), f => Ui.Save(f, Path.Combine(folder, "set.PDF")));
            Assert.Equal(Msg(29), Ui.Message(frm));
            // Five rows fit on a single PDF page.
            Assert.Equal(1, PdfReader.Open(Path.Combine(folder, "set.PDF"), PdfDocumentOpenMode.Import).PageCount);

            Ui.Modal(() => Ui.Key(frm, 7), f => Ui.Save(f, null));
            Assert.Equal(Msg(19), Ui.Message(frm));
            // Cancelling writes nothing, so the folder holds only the earlier PDF.
            Assert.Single(Directory.GetFiles(folder));
            frm.Close();
        });

        [Fact]
        public void F6_PrintsOnDefaultPrinter_F5_PreviewsFirstPage() => Ui.Run(() =>
        {
            // The check counts files in the user's PDF folder before and after, so the default
            // printer must write its output there.
            string spool = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            int before = Directory.Exists(spool) ? Directory.GetFiles(spool).Length : 0;
            var frm = Ui.Start();
            Ui.Key(frm, 11);
            // No window needs answering here; the empty callback only lets Modal pump messages
            // while printing runs.
            Ui.Modal(() => Ui.Key(frm, 6), f => { });
            // Printing finishes after the key returns, so the folder is polled up to 60 times at
            // 500 ms, 30 s in all.
            for (int i = 0; i < 60 && (!Directory.Exists(spool) || Directory.GetFiles(spool).Length == before); i++)
            {
                System.Threading.Thread.Sleep(500);
            }
            Assert.Equal(before + 1, Directory.GetFiles(spool).Length);

            int pages = 0;
            Ui.Modal(() => Ui.Key(frm, 5), f =>
            {
                // The callback repeats on each tick, so it waits until the report window has laid
                // out a page (mintPage > 0) before reading it and closing the window.
                if (f is mFrmRptPrint rpt && rpt.mintPage > 0) { pages = rpt.mintPage; f.Close(); }
            });
            Assert.Equal(1, pages);
            frm.Close();
        });
    }
}
