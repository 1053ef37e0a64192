/*
 * Runs one upload or delete against the file archive behind a marquee bar, then closes itself with
 * DialogResult.OK or Cancel. The caller sets Action and file_name and shows the form modally; the
 * work runs in the Shown handler on the UI thread, after the window is visible. Any Action other
 * than "删除中" uploads: the local file is stored on the server under a new random name, then a
 * sys_file_archive row records that name, the original name, the size and UserID, and its new id
 * lands in archive_id. A delete treats file_name as a server name and touches no row. Errors end
 * up in SetOrShowErrMsg.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Windows.Forms;
using PluginInterface;

namespace FOnlineFileStaffs
{
    /// <summary>
    /// 文件存档的上传/删除进度窗口。Action = "上传中"：把本地文件 file_name 上传到文件存档，
    /// 在 sys_file_archive 记录并返回 archive_id；Action = "删除中"：删除服务器上名为 file_name 的文件。
    /// 成功时以 DialogResult.OK 关闭。
    /// </summary>
    public partial class FUploadFileProcess : FormPlugin
    {
        private DataSet ds = new DataSet();
        public string file_name = string.Empty;
        public string Action = string.Empty;
        /// <summary>
        /// Stays -1 unless the insert succeeds.
        /// </summary>
        public int archive_id = -1;

        public FUploadFileProcess()
        {
            InitializeComponent();
        }

        private void LoadEvent(object sender, EventArgs e)
        {
            // Shows only the name part of the path.
            lbAction.Text = Action + "…… " + Path.GetFileName(file_name);
            isLoading = false;
        }

        private void ShownEvent(object sender, EventArgs e)
        {
            // The handler blocks the UI thread until the work ends, so the label and bar are
            // painted now or not at all.
            this.Refresh();
            try
            {
                if (Action == "删除中")
                {
                    Send("DELETE", file_name, null);
                }
                else
                {
                    byte[] data = File.ReadAllBytes(file_name);
                    // E.g. "C:\docs\photo.JPG" becomes 32 hex digits + ".JPG", so uploads never
                    // collide on the server.
                    string server_name = Guid.NewGuid().ToString("N") + Path.GetExtension(file_name);
                    Send("POST", server_name, data);

                    // These parameters sit in the shared DBRes queue and are consumed by the next
                    // Fill, so no other Fill may run between here and the insert below.
                    FormPlugin.DBRes.AddParam(new SqlParameter("@filename", SqlDbType.NVarChar, 260)).Value = server_name;
                    FormPlugin.DBRes.AddParam(new SqlParameter("@name", SqlDbType.NVarChar, 260)).Value = Path.GetFileName(file_name);
                    FormPlugin.DBRes.AddParam(new SqlParameter("@file_size", SqlDbType.BigInt)).Value = data.LongLength;
                    FormPlugin.DBRes.AddParam(new SqlParameter("@user_id", SqlDbType.Int)).Value = FormPlugin.UserID;
                    // SCOPE_IDENTITY returns the new row's id as the single cell of dt_archive;
                    // Fill has already reported its own error, so only the result is set here.
                    if (!FormPlugin.DBRes.Fill(ds, "INSERT INTO sys_file_archive(filename,name,file_size,user_id) VALUES(@filename,@name,@file_size,@user_id);SELECT SCOPE_IDENTITY()", "dt_archive", CommandType.Text, false, base.Conn, null))
                    {
                        this.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    // SCOPE_IDENTITY comes back as a decimal, hence the conversion.
                    archive_id = Convert.ToInt32(ds.Tables["dt_archive"].Rows[0][0]);
                }
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Removing 中 from Action gives the verb, e.g. "上传中" becomes "上传失败：" followed by
                // the message.
                FormPlugin.SetOrShowErrMsg(Action.Replace("中", string.Empty) + "失败：" + ex.Message);
                this.DialogResult = DialogResult.Cancel;
            }
        }

        // 文件存档地址：DownloadURL + Folder + "?filename=" + 服务器文件名
        private void Send(string method, string server_name, byte[] data)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(FormPlugin.DefaultSettings.FileArchive_DownloadURL + FormPlugin.DefaultSettings.FileArchive_Folder + "?filename=" + Uri.EscapeDataString(server_name));
            req.Method = method;
            if (data != null)
            {
                // The length must be set before the request stream is opened; it cannot change
                // afterwards.
                req.ContentLength = data.Length;
                using (Stream s = req.GetRequestStream())
                {
                    s.Write(data, 0, data.Length);
                }
            }
            // A non-success HTTP status throws a WebException here, which ShownEvent catches;
            // closing the response frees the connection.
            req.GetResponse().Close();
        }

        protected override void Dispose(bool disposing)
        {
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
            this.lbAction = new DevExpress.XtraEditors.LabelControl();
            this.pbProcess = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lbAction
            // 
            this.lbAction.Location = new System.Drawing.Point(12, 12);
            this.lbAction.Name = "lbAction";
            this.lbAction.Size = new System.Drawing.Size(296, 13);
            this.lbAction.TabIndex = 0;
            this.lbAction.Text = "上传中……";
            // 
            // pbProcess
            // 
            this.pbProcess.Location = new System.Drawing.Point(12, 34);
            this.pbProcess.Name = "pbProcess";
            this.pbProcess.Size = new System.Drawing.Size(296, 18);
            this.pbProcess.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbProcess.TabIndex = 1;
            // 
            // FUploadFileProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 66);
            this.ControlBox = false;
            this.Controls.Add(this.lbAction);
            this.Controls.Add(this.pbProcess);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FUploadFileProcess";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "文件存档";
            this.Load += new System.EventHandler(this.LoadEvent);
            this.Shown += new System.EventHandler(this.ShownEvent);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lbAction;
        private System.Windows.Forms.ProgressBar pbProcess;
    }
}
