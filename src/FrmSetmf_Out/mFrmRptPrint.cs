/*
 * Draws the rows of ModSETMF_Out_Main.gDBTable as a paged list under a title, a page number and
 * column headings. When shown, the form acts on gintPrintType. Mode 1 attaches the document to the
 * preview control, 2 prints and closes, and 3 turns each page into an image in a PDF and closes.
 * All three draw through fnc頁描画, which resumes from mintRow and advances it. Each pass must
 * therefore reset mintRow and mintPage before its first page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using ModSETMF;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace FrmSetmf_Out
{
    /// <summary>
    /// セット物マスター一覧(gDBTable)の帳票。gintPrintType 1:プレビュー 2:印刷 3:ＰＤＦ(mstrCSV_Write_File_Name)
    /// </summary>
    public class mFrmRptPrint : Form
    {
        public PrintDocument mdocPrint = new PrintDocument();
        public PrintPreviewControl ppcPreview = new PrintPreviewControl();
        public int mintPage;                    // 描いた頁数
        int mintRow;                            // 次に描く行

        public mFrmRptPrint()
        {
            Text = ModSETMF_Main.gHeaderTitle;
            Size = new Size(1000, 760);
            StartPosition = FormStartPosition.CenterScreen;
            mdocPrint.DocumentName = ModSETMF_Main.gHeaderTitle;
            mdocPrint.DefaultPageSettings.Margins = new Margins(40, 40, 40, 40);
            // BeginPrint runs at the start of every print or preview pass, so the same document
            // can be previewed or printed again from row 0.
            mdocPrint.BeginPrint += (sender, e) => { mintRow = 0; mintPage = 0; };
            mdocPrint.PrintPage += (sender, e) =>
            {
                if (ModSETMF_Main.gintPrintType == 2 && Type.GetType("Mono.Runtime") != null)
                {
                    e.Graphics.ScaleTransform(0.72f, 0.72f);    // Mono の印刷はポイント単位のため 1/100 インチに合わせる
                }
                // Returning true makes the print system request another page.
                e.HasMorePages = fnc頁描画(e.Graphics, e.MarginBounds);
            };
            ppcPreview.Dock = DockStyle.Fill;
            Controls.Add(ppcPreview);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            switch (ModSETMF_Main.gintPrintType)
            {
                case 1:
                    ppcPreview.Document = mdocPrint;
                    break;
                case 2:
                    mdocPrint.Print();
                    Close();
                    break;
                case 3:
                    subPDF出力(ModSETMF_Out_Main.gobjCommDB.mstrCSV_Write_File_Name);
                    Close();
                    break;
            }
        }

        /// <summary>
        /// １頁(表題・頁番号・列見出し・入るだけの行)を 1/100 インチ単位で描く。続きがあれば true。
        /// </summary>
        bool fnc頁描画(Graphics g, Rectangle rctPage)
        {
            DataTable dtb = ModSETMF_Out_Main.gDBTable;
            // Strings.Replace removes every "Dummy," entry: "Dummy,CD,NM" becomes the two headings
            // CD and NM.
            string[] strHead = Strings.Replace(mXml画面定義.Xml帳票ヘッダー, "Dummy,", "").Split(',');
            // All columns get equal width, using the larger of the heading count and the data
            // column count. For example, 747 units over 5 columns gives 149.4 per column.
            float sngWidth = rctPage.Width / (float)Math.Max(strHead.Length, dtb.Columns.Count);
            mintPage++;
            using (var fnt = new Font("IPAGothic", 8f))
            using (var fntTitle = new Font("IPAGothic", 14f))
            {
                float sngHeight = fnt.GetHeight(g) + 4f;
                g.DrawString(ModSETMF_Main.gHeaderTitle, fntTitle, Brushes.Black, rctPage.Left, rctPage.Top);
                g.DrawString(mintPage + " 頁", fnt, Brushes.Black, rctPage.Right - 60, rctPage.Top);
                float y = rctPage.Top + fntTitle.GetHeight(g) + 10f;
                for (int intCol = 0; intCol < strHead.Length; intCol++)
                {
                    g.DrawString(strHead[intCol], fnt, Brushes.Black, rctPage.Left + intCol * sngWidth, y);
                }
                y += sngHeight;
                g.DrawLine(Pens.Black, rctPage.Left, y, rctPage.Right, y);
                // y moves down one row before drawing, so testing y + 2 heights keeps the drawn
                // row above the bottom margin. An empty table yields one page with headings only.
                for (; mintRow < dtb.Rows.Count && y + sngHeight * 2 <= rctPage.Bottom; mintRow++)
                {
                    y += sngHeight;
                    for (int intCol = 0; intCol < dtb.Columns.Count; intCol++)
                    {
                        g.DrawString(dtb.Rows[mintRow][intCol].ToString(), fnt, Brushes.Black, rctPage.Left + intCol * sngWidth, y);
                    }
                }
            }
            return mintRow < dtb.Rows.Count;
        }

        /// <summary>
        /// 各頁を 200dpi の画像に描き、A4 の PDF 頁に貼って strFile に保存する。
        /// </summary>
        void subPDF出力(string strFile)
        {
            var pdf = new PdfDocument();
            // This path does not go through PrintDocument, so BeginPrint does not run and the
            // counters are reset here.
            mintRow = 0;
            mintPage = 0;
            bool blnMore = true;
            while (blnMore)
            {
                // 1654 x 2338 px at 200 dpi is 8.27 x 11.69 in, the A4 size used for the PDF page.
                using (var bmp = new Bitmap(1654, 2338))
                using (var stm = new MemoryStream())
                {
                    bmp.SetResolution(100f, 100f);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        g.PageUnit = GraphicsUnit.Pixel;
                        // With 100 dpi, pixel units and a 2x scale, one drawing unit becomes two
                        // pixels. The 1/100-inch layout of fnc頁描画 therefore lands at 200 px per
                        // inch.
                        g.ScaleTransform(2f, 2f);
                        // Mirrors the 40-unit printer margins: 827 - 80 = 747 and 1169 - 80 =
                        // 1089.
                        blnMore = fnc頁描画(g, new Rectangle(40, 40, 747, 1089));
                    }
                    bmp.Save(stm, ImageFormat.Png);
                    PdfPage page = pdf.AddPage();
                    page.Width = XUnit.FromInch(8.27);
                    page.Height = XUnit.FromInch(11.69);
                    using (XGraphics xg = XGraphics.FromPdfPage(page))
                    {
                        // The PNG is stretched over the whole page in points, so each PDF page
                        // holds only an image of the text.
                        xg.DrawImage(XImage.FromStream(stm), 0, 0, page.Width.Point, page.Height.Point);
                    }
                }
            }
            pdf.Save(strFile);
        }
    }
}
