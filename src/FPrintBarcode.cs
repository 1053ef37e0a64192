/*
 * Lets a user choose a product, choose or type one of its barcodes, enter a count, and print that
 * many barcode labels. Picking a product loads its barcodes into the combo and selects the first
 * one. Typing a barcode that is not in the list looks up its product instead, and the allowSync
 * flag stops these two handlers from triggering each other. Printing builds an in-memory table
 * with one row per label, holding two product columns and a Code 128 image stored as GIF bytes,
 * and shows it through a report.
 */
namespace Sto_Product
{
    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Repository;
    using PluginInterface;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Drawing.Imaging;


    public class FPrintBarcode : FormPlugin
    {
        /// <summary>
        /// Set to Return when Enter is pressed in the barcode box; the KeyPress handler rewrites
        /// the typed character only while this holds one of the keys D0 to D9.
        /// </summary>
        private Keys lastKey;
        private IContainer components;
        private PanelControl panelBottom;
        private SimpleButton btnClose;
        private SimpleButton btnPrint;
        /// <summary>
        /// Shared by the load step and both sync handlers, which fill their query results into it
        /// under fixed table names.
        /// </summary>
        private DataSet dataSet = new DataSet();
        private string productTableName = q.bw(-1959576144);
        /// <summary>
        /// Set to false while one handler writes the other control's value, so that control's
        /// EditValueChanged returns without querying; set back to true afterwards.
        /// </summary>
        private bool allowSync = true;
        private LabelControl lblBarcode;
        private LabelControl lblProduct;
        private CalcEdit calcQuantity;
        private LabelControl lblQuantity;
        private ComboBoxEdit cboBarcode;
        private LookUpEdit lookUpProduct;

        public FPrintBarcode()
        {
            this.InitializeComponent();
            // The print button's icon comes from the shared resource manager and is cast to Image.
            this.btnPrint.Image = (Image)_static.rm.GetObject(q.bw(-1959568119));
        }

        private void ResetTopMost()
        {
            base.TopMost = false;
        }

        private void FPrintBarcode_Load(object sender, EventArgs e)
        {
            // Fills the product table with a query whose text includes the active warehouse id;
            // the lookup is then bound to it, so the lookup's value and display columns must exist
            // in that table.
            FormPlugin.DBRes.Fill(this.dataSet, q.bw(-1959576189) + FormPlugin.DefaultSettings.active_warehouse_id.ToString() + q.bw(-1959576914), this.productTableName);
            this.lookUpProduct.Properties.DataSource = this.dataSet.Tables[this.productTableName];

        }
        private void cboBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the quantity box, which extends the Enter chain product,
            // barcode, quantity, print.
            if (e.KeyCode == Keys.Return)
            {
                this.lastKey = Keys.Return;
                this.calcQuantity.Select();
            }
        }

        private void cboBarcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Maps the last key to its digit character whatever character the keyboard produced;
            // for example, D5 gives '5'. Other keys leave KeyChar unchanged.
            if ((this.lastKey >= Keys.D0) && (this.lastKey <= Keys.D9))
            {
                switch (this.lastKey)
                {
                    case Keys.D0:
                        e.KeyChar = '0';
                        return;

                    case Keys.D1:
                        e.KeyChar = '1';
                        return;

                    case Keys.D2:
                        e.KeyChar = '2';
                        return;

                    case Keys.D3:
                        e.KeyChar = '3';
                        return;

                    case Keys.D4:
                        e.KeyChar = '4';
                        return;

                    case Keys.D5:
                        e.KeyChar = '5';
                        return;

                    case Keys.D6:
                        e.KeyChar = '6';
                        return;

                    case Keys.D7:
                        e.KeyChar = '7';
                        return;

                    case Keys.D8:
                        e.KeyChar = '8';
                        return;

                    case Keys.D9:
                        e.KeyChar = '9';
                        return;
                }
            }
        }

        private void lookUpProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // SelectAll after focusing means typing replaces the barcode that was filled in
                // from the product.
                this.cboBarcode.Select();
                this.cboBarcode.SelectAll();
            }
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // A zero count is rejected before the product and barcode are checked.
            if (this.calcQuantity.Value == 0)
            {
                FormPlugin.SetOrShowErrMsg(q.bw(-1959577581));
                return;
            }

            // Needs both a selected product and a non-blank barcode; the message starts with the
            // trimmed barcode text, which can be empty.
            if (FormPlugin.NULL.Contains(this.lookUpProduct.EditValue) || this.cboBarcode.Text.Trim() == string.Empty)
            {
                FormPlugin.SetOrShowErrMsg(this.cboBarcode.Text.Trim() + q.bw(-1959577510));
                return;
            }

            repPrintBarcode report = new repPrintBarcode();
          
            DataTable labels = new DataTable();
            labels.Columns.Add(q.bw(-1959564743), typeof(decimal));
            labels.Columns.Add(q.bw(-1959564084), typeof(string));
            labels.Columns.Add(q.bw(-1959577375), typeof(byte[]));

            // Compares an int with a decimal, so a fractional count rounds up; for example, 2.5
            // runs for i = 0, 1 and 2 and gives 3 labels. The barcode is drawn again for each row.
            for (int i = 0; i < this.calcQuantity.Value; i++)
            {
                DataRow row = labels.NewRow();
                row[q.bw(-1959564743)] = this.lookUpProduct.GetColumnValue(q.bw(-1959564743));
                row[q.bw(-1959564084)] = this.lookUpProduct.GetColumnValue(q.bw(-1959564084));
                // The using disposes each rendered image once its bytes have been copied into the
                // row.
                using (Image barcode = this.ShowBarcode(this.cboBarcode.Text.Trim()))
                    row[q.bw(-1959577375)] = imageToByteArray(barcode);
                labels.Rows.Add(row);
            }

            report.ds.Tables.Add( labels);

            FormPlugin.ShowPrint(report);

        }
        /// <summary>
        /// Saves the image as GIF into a memory stream and returns a copy of the stream's contents.
        /// </summary>
        public byte[] imageToByteArray(System.Drawing.Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            imageIn.Save(ms, ImageFormat.Gif);
            return ms.ToArray();
        }
        /// <summary>
        /// Draws the text as Code 128 at 150 by 20 with no margin; PureBarcode leaves out the
        /// readable text under the bars.
        /// </summary>
        public Image ShowBarcode(string EncodeData )
        {
            ZXing.BarcodeWriter _Writer = new ZXing.BarcodeWriter();
            _Writer.Format = ZXing.BarcodeFormat.CODE_128;
            _Writer.Options.Margin = 0;
            _Writer.Options.Height = 20;
            _Writer.Options.Width = 150;
            _Writer.Options.PureBarcode = true;
            using (Image Code_bit = _Writer.Write(EncodeData))   // ใช้คำสั่ง Write เพื่อ Encode
            return new Bitmap(Code_bit);  // ให้ return ของฟังก์ชั่นนี้เป็น Image Type ไป Show ได้เลย
            }
        private void calcQuantity_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Calls the print handler directly; it ignores the null sender and args.
                this.btnPrint_Click(null, null);
            }
        }

        /// <summary>
        /// A cleared product blanks the barcode text. Otherwise the product's column value is
        /// passed as an NVarChar(200) parameter, and the parameter is registered before Fill runs
        /// the query. The barcodes found replace the combo items, and the first one is shown; with
        /// no rows, the text is blanked.
        /// </summary>
        private void lookUpProduct_EditValueChanged(object sender, EventArgs e)
        {
            if (this.allowSync)
            {
                if (FormPlugin.NULL.Contains(this.lookUpProduct.EditValue))
                {
                    this.allowSync = false;
                    this.cboBarcode.Text = string.Empty;
                    this.allowSync = true;
                }
                else
                {
                    this.allowSync = false;
                    this.cboBarcode.Properties.Items.Clear();
                    FormPlugin.DBRes.AddParam(new SqlParameter(q.bw(-1959572469), SqlDbType.NVarChar, 200)).Value = this.lookUpProduct.GetColumnValue(q.bw(-1959563820));
                    FormPlugin.DBRes.Fill(this.dataSet, q.bw(-1959577360), q.bw(-1959564125));
                    if (this.dataSet.Tables[q.bw(-1959564125)].Rows.Count > 0)
                    {
                        foreach (DataRow row in this.dataSet.Tables[q.bw(-1959564125)].Rows)
                        {
                            this.cboBarcode.Properties.Items.Add(row[q.bw(-1959569109)]);
                        }
                        if (this.cboBarcode.Properties.Items.Count > 0)
                        {
                            this.cboBarcode.Text = this.cboBarcode.Properties.Items[0].ToString();
                        }
                    }
                    else
                    {
                        this.cboBarcode.Text = string.Empty;
                    }
                    this.allowSync = true;
                }
            }
        }

        /// <summary>
        /// Blank text clears the product. Text that does not come from the list (SelectedIndex &lt;
        /// 0, so it was typed or scanned) is looked up, and the first matching row's value-member
        /// column becomes the product. With no match, the product is cleared. A value picked from
        /// the list skips the lookup.
        /// </summary>
        private void cboBarcode_EditValueChanged(object sender, EventArgs e)
        {
            if (this.allowSync)
            {
                if (this.cboBarcode.Text.Trim() == string.Empty)
                {
                    this.allowSync = false;
                    // Sync is off here, so clearing the product does not also clear the barcode
                    // text.
                    this.lookUpProduct.EditValue = null;
                    this.allowSync = true;
                }
                else if (this.cboBarcode.SelectedIndex < 0)
                {
                    this.allowSync = false;
                    FormPlugin.DBRes.AddParam(new SqlParameter(q.bw(-1959577340), SqlDbType.NVarChar, 200)).Value = this.cboBarcode.Text.Trim();
                    FormPlugin.DBRes.Fill(this.dataSet, q.bw(-1959577324), q.bw(-1959564125));
                    if (this.dataSet.Tables[q.bw(-1959564125)].Rows.Count > 0)
                    {
                        // Sync is off here, so setting the product keeps the typed barcode instead
                        // of reloading the list and replacing it with its first entry.
                        this.lookUpProduct.EditValue = this.dataSet.Tables[q.bw(-1959564125)].Rows[0][q.bw(-1959562569)];
                    }
                    else
                    {
                        this.lookUpProduct.EditValue = null;
                    }
                    this.allowSync = true;
                }
            }
        }

        /// <summary>
        /// Disposes designer components only when called from Dispose, then defers to the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab order runs product, barcode, quantity, print, matching the Enter chain. The quantity
        /// defaults to 10. Close is the CancelButton, so Esc closes the form. The lookup's
        /// ValueMember is the same column the barcode lookup reads to set the product.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelBottom = new PanelControl();
            this.btnClose = new SimpleButton();
            this.btnPrint = new SimpleButton();
            this.lblBarcode = new LabelControl();
            this.lblProduct = new LabelControl();
            this.calcQuantity = new CalcEdit();
            this.lblQuantity = new LabelControl();
            this.cboBarcode = new ComboBoxEdit();
            this.lookUpProduct = new LookUpEdit();
            ((ISupportInitialize)this.panelBottom).BeginInit();
            this.panelBottom.SuspendLayout();
            ((ISupportInitialize)this.calcQuantity.Properties).BeginInit();
            ((ISupportInitialize)this.cboBarcode.Properties).BeginInit();
            ((ISupportInitialize)this.lookUpProduct.Properties).BeginInit();
            base.SuspendLayout();
            this.panelBottom.Controls.Add(this.btnClose);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new Point(0, 160);
            this.panelBottom.Name = q.bw(-1959560162);
            this.panelBottom.Size = new Size(0x178, 0x26);
            this.panelBottom.TabIndex = 5;
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(0x121, 8);
            this.btnClose.Name = q.bw(-1959560122);
            this.btnClose.Size = new Size(0x4b, 0x17);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = q.bw(-1959569394);
            this.btnPrint.Location = new Point(0x80, 0x65);
            this.btnPrint.Name = q.bw(-1959569363);
            this.btnPrint.Size = new Size(100, 0x17);
            this.btnPrint.TabIndex = 3;
            this.btnPrint.Text = q.bw(-1959569373);
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            this.lblBarcode.Location = new Point(0x48, 0x34);
            this.lblBarcode.Name = q.bw(-1959577196);
            this.lblBarcode.Size = new Size(50, 13);
            this.lblBarcode.TabIndex = 0x2f;
            this.lblBarcode.Text = q.bw(-1959577119);
            this.lblProduct.Location = new Point(0x36, 0x1a);
            this.lblProduct.Name = q.bw(-1959560549);
            this.lblProduct.Size = new Size(0x44, 13);
            this.lblProduct.TabIndex = 46;
            this.lblProduct.Text = q.bw(-1959577144);
            this.calcQuantity.EditValue = new decimal(new int[] { 10, 0, 0, 0 });
            this.calcQuantity.Location = new Point(0x80, 0x4b);
            this.calcQuantity.Name = q.bw(-1959578065);
            this.calcQuantity.Properties.DisplayFormat.FormatString = q.bw(-1959578054);
            this.calcQuantity.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.calcQuantity.Properties.EditFormat.FormatString = q.bw(-1959578054);
            this.calcQuantity.Properties.EditFormat.FormatType = FormatType.Numeric;
            this.calcQuantity.Properties.Mask.EditMask = q.bw(-1959578054);
            this.calcQuantity.Size = new Size(100, 20);
            this.calcQuantity.TabIndex = 2;
            this.calcQuantity.KeyDown += new KeyEventHandler(this.calcQuantity_KeyDown);
            this.lblQuantity.Location = new Point(0x1c, 0x4e);
            this.lblQuantity.Name = q.bw(-1959560026);
            this.lblQuantity.Size = new Size(0x5e, 13);
            this.lblQuantity.TabIndex = 50;
            this.lblQuantity.Text = q.bw(-1959578061);
            this.cboBarcode.Location = new Point(0x80, 0x31);
            this.cboBarcode.Name = q.bw(-1959578010);
            this.cboBarcode.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.cboBarcode.Size = new Size(0xe4, 20);
            this.cboBarcode.TabIndex = 1;
            this.cboBarcode.EditValueChanged += new EventHandler(this.cboBarcode_EditValueChanged);
            this.cboBarcode.KeyDown += new KeyEventHandler(this.cboBarcode_KeyDown);
            this.cboBarcode.KeyPress += new KeyPressEventHandler(this.cboBarcode_KeyPress);
            this.lookUpProduct.Location = new Point(0x80, 0x17);
            this.lookUpProduct.Name = q.bw(-1959577994);
            this.lookUpProduct.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.lookUpProduct.Properties.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo(q.bw(-1959564084), 150, q.bw(-1959572084)), new LookUpColumnInfo(q.bw(-1959563820), 100, q.bw(-1959572055)), new LookUpColumnInfo(q.bw(-1959572152), 100, q.bw(-1959572125)) });
            this.lookUpProduct.Properties.DisplayMember = q.bw(-1959564084);
            this.lookUpProduct.Properties.NullText = string.Empty ;
            this.lookUpProduct.Properties.PopupWidth = 350;
            this.lookUpProduct.Properties.ValueMember = q.bw(-1959562569);
            this.lookUpProduct.Size = new Size(0xe4, 20);
            this.lookUpProduct.TabIndex = 0;
            this.lookUpProduct.EditValueChanged += new EventHandler(this.lookUpProduct_EditValueChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnClose;
            base.ClientSize = new Size(0x178, 0xc6);
            base.Controls.Add(this.lookUpProduct);
            base.Controls.Add(this.cboBarcode);
            base.Controls.Add(this.lblQuantity);
            base.Controls.Add(this.calcQuantity);
            base.Controls.Add(this.lblBarcode);
            base.Controls.Add(this.lblProduct);
            base.Controls.Add(this.btnPrint);
            base.Controls.Add(this.panelBottom);
            base.Name = q.bw(-1959578041);
            base.ShowIcon = false;
            this.Text = q.bw(-1959578029);
            base.Load += new EventHandler(this.FPrintBarcode_Load);
            ((ISupportInitialize)this.panelBottom).EndInit();
            this.panelBottom.ResumeLayout(false);
            ((ISupportInitialize)this.calcQuantity.Properties).EndInit();
            ((ISupportInitialize)this.cboBarcode.Properties).EndInit();
            ((ISupportInitialize)this.lookUpProduct.Properties).EndInit();
            base.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
