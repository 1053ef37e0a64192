/*
 * OnBeginPrint rewinds the row cursor. Each OnPrintPage call draws labels from that cursor, three
 * per line, until the rows or the page height run out, then requests another page while rows
 * remain. row is the only state kept between pages.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace Sto_Product
{
    /// <summary>FPrintBarcode's report: one label per row of ds.Tables[0] (columns by position: 0 a number, 1 the text,
    /// 2 the barcode image bytes), three labels across, as many rows as fit, for FormPlugin.ShowPrint.</summary>
    public class repPrintBarcode : PrintDocument
    {
        public DataSet ds = new DataSet();
        int row;

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Without this reset, a second print or a print after a preview would start past the
            // last row and draw nothing.
            row = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            DataTable t = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
            Rectangle m = e.MarginBounds;
            // A 750-wide margin gives 250-wide cells. A 1000-tall margin fits 9 lines of 110, so a
            // page holds 27 labels.
            float w = m.Width / 3f, h = 110;
            using (Font font = new Font(FontFamily.GenericSansSerif, 8))
            {
                for (float y = m.Top; row < t.Rows.Count && y + h <= m.Bottom; y += h)
                    for (int c = 0; c < 3 && row < t.Rows.Count; c++, row++)
                    {
                        DataRow r = t.Rows[row];
                        float x = m.Left + c * w;
                        e.Graphics.DrawRectangle(Pens.LightGray, x, y, w - 6, h - 6);
                        e.Graphics.DrawString(Convert.ToString(r[1]), font, Brushes.Black, new RectangleF(x + 4, y + 4, w - 14, 28));
                        if (r[2] is byte[])
                            using (Image img = Image.FromStream(new MemoryStream((byte[])r[2])))
                                e.Graphics.DrawImage(img, x + 4, y + 34, Math.Min(w - 14, 150), 40);
                        if (!(r[0] is DBNull))
                            e.Graphics.DrawString(Convert.ToDecimal(r[0]).ToString("#,0.##"), font, Brushes.Black, x + 4, y + 80);
                    }
            }
            e.HasMorePages = row < t.Rows.Count;
        }
    }
}
