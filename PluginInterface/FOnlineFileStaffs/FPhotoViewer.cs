/*
 * Downloads one file from the file archive when the form loads and shows it in a picture edit,
 * with group_num added to the title when it is set. The address is DownloadURL + Folder +
 * "?filename=" + the escaped file_name, the same form FUploadFileProcess uses, so the caller sets
 * file_name to a server file name before showing the form. Any download or decode failure leaves
 * the picture empty and shows the error text in its place.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using PluginInterface;

namespace FOnlineFileStaffs
{
    /// <summary>
    /// 查看大图：从文件存档下载服务器文件 file_name 并显示。
    /// </summary>
    public partial class FPhotoViewer : FormPlugin
    {
        public string group_num = string.Empty;
        public DateTime systemdate;
        public string file_name = string.Empty;

        public FPhotoViewer()
        {
            InitializeComponent();
        }

        private void LoadEvent(object sender, EventArgs e)
        {
            // An empty group_num keeps the designer title.
            if (group_num != string.Empty)
            {
                this.Text = "查看大图 - " + group_num;
            }

            try
            {
                // Escaping keeps a space or '&' in the name from breaking the query string, e.g.
                // "a b.jpg" is sent as "a%20b.jpg".
                WebRequest wr = WebRequest.Create(FormPlugin.DefaultSettings.FileArchive_DownloadURL + FormPlugin.DefaultSettings.FileArchive_Folder + "?filename=" + Uri.EscapeDataString(file_name));
                using (WebResponse wrp = wr.GetResponse())
                using (Stream strm = wrp.GetResponseStream())
                {
                    // GDI+ 需要图片的流一直保持打开，所以先复制到内存流
                    MemoryStream ms = new MemoryStream();
                    strm.CopyTo(ms);
                    // CopyTo leaves the position at the end; without rewinding, FromStream would
                    // find no data.
                    ms.Position = 0;
                    pePhoto.Image = Image.FromStream(ms);
                }
            }
            catch (Exception ex)
            {
                // The error is shown inside the viewer instead of a message box, so the form still
                // opens.
                pePhoto.Properties.NullText = "照片下载失败：" + ex.Message;
            }
            // Cleared on success and failure alike.
            isLoading = false;
        }

        protected override void Dispose(bool disposing)
        {
            // The downloaded image belongs to this form and is released with it.
            if (disposing && pePhoto.Image != null)
            {
                pePhoto.Image.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.pePhoto = new DevExpress.XtraEditors.PictureEdit();
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pePhoto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pePhoto
            // 
            this.pePhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pePhoto.Location = new System.Drawing.Point(0, 0);
            this.pePhoto.Name = "pePhoto";
            this.pePhoto.Properties.NullText = "没有照片";
            this.pePhoto.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pePhoto.Size = new System.Drawing.Size(784, 515);
            this.pePhoto.TabIndex = 0;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 515);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(784, 46);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(683, 11);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(91, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "关闭";
            // 
            // FPhotoViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.pePhoto);
            this.Controls.Add(this.pnlBottom);
            this.Name = "FPhotoViewer";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "查看大图";
            this.Load += new System.EventHandler(this.LoadEvent);
            ((System.ComponentModel.ISupportInitialize)(this.pePhoto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.PictureEdit pePhoto;
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.SimpleButton btnClose;
    }
}
