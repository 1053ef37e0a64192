/*
 * Shows a dialog that creates or edits one record with a name, a code, a note, a warehouse id and
 * an optional parent. Callers set iTaviur_ID and warehouse_id before showing it; -1 in iTaviur_ID
 * means a new record. On load, an existing record is read into the editors and parentId, and Save
 * checks the name and code before running an insert or an update on the shared connection. The
 * parent is held only in parentId, where -1 means none, and changes only through the editor's two
 * buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;

namespace Sto_Product
{
	public class FTaviur_Manage : PluginInterface.FormPlugin
	{
		private System.ComponentModel.IContainer components;
		private PanelControl panelButtons;
		private SimpleButton btnSave;
		private SimpleButton btnCancel;
		private TextEdit txtCode;
		private LabelControl lblCode;
		private LabelControl lblName;
		private TextEdit txtName;
		private MemoEdit memoNote;
		private LabelControl lblNote;
        private ButtonEdit btnParent;
        private DataSet dataSet = new DataSet();
        private LabelControl lblParent;
        /// <summary>
        /// After a successful insert this holds the value from ExecuteScalar, so a later Save from
        /// the same dialog takes the update branch.
        /// </summary>
        public int iTaviur_ID = -1;
        public int warehouse_id = -1;

		/// <summary>
		/// Saved as DBNull while -1, so the record has no parent.
		/// </summary>
		private int parentId = -1;
        public FTaviur_Manage()
		{
			InitializeComponent();
            btnSave.Image = (Image)PluginInterface._static.rm.GetObject(q.bw(-1959563736));
            btnCancel.Image = (Image)PluginInterface._static.rm.GetObject(q.bw(-1959563741));
		}
        private int GetParentId()
        {
            return parentId;
        }
        private void SetParentId(int id)
        {
            parentId = id;
            // With -1 the text is simply cleared. With any other id, the first column of the first
            // result row becomes the display text.
            if (id == -1)
            {
                btnParent.Text = string.Empty;
            }
            else
            {
                if (!PluginInterface.FormPlugin.DBRes.Fill(this.dataSet, q.bw(-1959585860) + id.ToString(), q.bw(-1959585807))) return;
                // Expects at least one row, because indexing Rows[0] on an empty table throws.
                btnParent.Text = this.dataSet.Tables[q.bw(-1959585807)].Rows[0][0].ToString();
            }
        }

        private void DisableTopMost()
        {
            TopMost = false;
        }

        private void FTaviur_Manage_Load(object sender, EventArgs e)
		{
            if (this.iTaviur_ID == -1)
			{
				Text = q.bw(-1959585828);
			}
			else
			{
				Text = q.bw(-1959586803);
                if (!PluginInterface.FormPlugin.DBRes.Fill(this.dataSet, q.bw(-1959586708) + this.iTaviur_ID.ToString(), q.bw(-1959586723))) return;
                this.txtName.Text = this.dataSet.Tables[q.bw(-1959586723)].Rows[0][q.bw(-1959564084)].ToString();
                this.txtCode.Text = this.dataSet.Tables[q.bw(-1959586723)].Rows[0][q.bw(-1959581057)].ToString();
                this.memoNote.Text = this.dataSet.Tables[q.bw(-1959586723)].Rows[0][q.bw(-1959564790)].ToString();
                // Only values not in FormPlugin.NULL are converted. Otherwise warehouse_id keeps
                // the value the caller set.
                if (!PluginInterface.FormPlugin.NULL.Contains(this.dataSet.Tables[q.bw(-1959586723)].Rows[0][q.bw(-1959574712)]))
                {
                    this.warehouse_id = System.Convert.ToInt32(this.dataSet.Tables[q.bw(-1959586723)].Rows[0][q.bw(-1959574712)]);
                }
                if (!PluginInterface.FormPlugin.NULL.Contains(this.dataSet.Tables[q.bw(-1959586723)].Rows[0][q.bw(-1959585713)]))
				{
                    this.SetParentId(System.Convert.ToInt32(this.dataSet.Tables[q.bw(-1959586723)].Rows[0][q.bw(-1959585713)]));
				}
			}
            // When the form is not editable, Save stays disabled, so only Cancel can close the
            // dialog.
            this.btnSave.Enabled = base.isEditable;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// Both checks append to one string, so a record missing its name and its code reports
			// both in a single message.
			string errors = string.Empty;
            if (this.txtName.Text.Trim() == string.Empty)
			{
				errors += q.bw(-1959586734);
			}
            if (this.txtCode.Text.Trim() == string.Empty)
			{
				errors += q.bw(-1959586587);
			}
			if (errors != string.Empty)
			{
                PluginInterface.FormPlugin.SetOrShowErrMsg(errors);
			}
			else
			{
                SqlCommand cmd = new SqlCommand(string.Empty, base.Conn);
                if (this.iTaviur_ID == -1)
				{
					cmd.CommandText = q.bw(-1959586498);
				}
				else
				{
                    cmd.CommandText = q.bw(-1959586329) + this.iTaviur_ID.ToString();
				}
                cmd.Parameters.Add(q.bw(-1959562451), SqlDbType.NVarChar, 200).Value = base.ConvertAsciiToUnicode(this.txtName.Text.Trim());
                cmd.Parameters.Add(q.bw(-1959587254), SqlDbType.NVarChar, 200).Value = base.ConvertAsciiToUnicode(this.txtCode.Text.Trim());
                cmd.Parameters.Add(q.bw(-1959562463), SqlDbType.NVarChar, 200).Value = base.ConvertAsciiToUnicode(this.memoNote.Text.Trim());
                cmd.Parameters.Add(q.bw(-1959572460), SqlDbType.Int).Value = this.warehouse_id;
                // Starts as DBNull and is replaced only for a real parent. For example, parentId 5
                // sends 5, while -1 sends NULL.
                cmd.Parameters.Add(q.bw(-1959587234), SqlDbType.Int).Value = DBNull.Value;
                if (this.GetParentId() > -1)
                {
                    cmd.Parameters[q.bw(-1959587234)].Value = this.GetParentId();
                }
                cmd.Parameters.Add(q.bw(-1959565990), SqlDbType.Int).Value = PluginInterface.FormPlugin.UserID;
				try
				{
                    if (this.iTaviur_ID == -1)
					{
                        // The new id stays on the form, so after DialogResult.OK the caller can
                        // read it.
                        this.iTaviur_ID = Convert.ToInt32(cmd.ExecuteScalar());
					}
					else
					{
						cmd.ExecuteNonQuery();
					}
				}
				catch (SqlException ex)
				{
                    // The dialog stays open because DialogResult is not set, so the user can
                    // correct the input and retry.
                    PluginInterface.FormPlugin.SetOrShowErrMsg(q.bw(-1959587153) + ex.Message);
                    cmd.Dispose();
					return;
				}
				cmd.Dispose();
				// Setting DialogResult closes the modal dialog with OK.
				base.DialogResult = DialogResult.OK;
			}
		}

        private void btnParent_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The Plus button clears the parent. The first editor button, which defaults to an
            // ellipsis, opens the chooser.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
            {
                this.SetParentId(-1);
            }
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                // The chooser gets the current record, warehouse and parent. Only an OK result
                // replaces parentId, so cancelling keeps the old parent.
                FTaviur_ChooseParent chooser = new FTaviur_ChooseParent();
                chooser.Conn = base.Conn;
                chooser.iTaviur_ID = this.iTaviur_ID;
                chooser.warehouse_id = this.warehouse_id;
                chooser.iChoosed_ID = this.GetParentId();
                if (chooser.ShowDialog() == DialogResult.OK)
                {
                    this.SetParentId(chooser.iChoosed_ID);
                }
                chooser.Dispose();
            }
        }
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The text box is set to DisableTextEditor, so the parent can change only through its
		/// buttons. AcceptButton makes Enter run Save, and the Cancel button closes with
		/// DialogResult.Cancel without saving.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelButtons = new PanelControl();
			this.btnSave = new SimpleButton();
			this.btnCancel = new SimpleButton();
			this.txtCode = new TextEdit();
			this.lblCode = new LabelControl();
			this.lblName = new LabelControl();
			this.txtName = new TextEdit();
			this.memoNote = new MemoEdit();
			this.lblNote = new LabelControl();
            this.btnParent = new ButtonEdit();
            this.lblParent = new LabelControl();
            this.panelButtons.BeginInit();
			this.panelButtons.SuspendLayout();
			this.txtCode.Properties.BeginInit();
			this.txtName.Properties.BeginInit();
			this.memoNote.Properties.BeginInit();
            this.btnParent.Properties.BeginInit();
            base.SuspendLayout();
			this.panelButtons.Controls.Add(this.btnSave);
			this.panelButtons.Controls.Add(this.btnCancel);
			this.panelButtons.Dock = DockStyle.Bottom;
			this.panelButtons.Location = new Point(0, 174);
			this.panelButtons.Name = q.bw(-1959560162);
			this.panelButtons.Size = new Size(303, 39);
			this.panelButtons.TabIndex = 4;

			this.btnSave.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnSave.Location = new Point(65, 8);
			this.btnSave.Name = q.bw(-1959560086);
			this.btnSave.Size = new Size(149, 23);
			this.btnSave.TabIndex = 0;
			this.btnSave.Text = q.bw(-1959560065);
			this.btnSave.Click += new EventHandler(this.btnSave_Click);

			this.btnCancel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(220, 8);
			this.btnCancel.Name = q.bw(-1959560122);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = q.bw(-1959560107);
            
			this.txtCode.Location = new Point(96, 24);
			this.txtCode.Name = q.bw(-1959585556);
			this.txtCode.Size = new Size(173, 20);
			this.txtCode.TabIndex = 0;
			this.lblCode.Location = new Point(57, 27);
			this.lblCode.Name = q.bw(-1959560549);
			this.lblCode.Size = new Size(33, 13);
			this.lblCode.TabIndex = 5;
			this.lblCode.Text = q.bw(-1959587098);
			this.lblName.Location = new Point(65, 49);
			this.lblName.Name = q.bw(-1959560026);
			this.lblName.Size = new Size(25, 13);
			this.lblName.TabIndex = 7;
			this.lblName.Text = q.bw(-1959587087);
			this.txtName.Location = new Point(96, 46);
			this.txtName.Name = q.bw(-1959559983);
			this.txtName.Size = new Size(173, 20);
			this.txtName.TabIndex = 1;

			this.memoNote.Location = new Point(96, 90);
			this.memoNote.Name = q.bw(-1959560045);
			this.memoNote.Size = new Size(173, 64);
			this.memoNote.TabIndex = 3;
            this.lblNote.Location = new Point(32, 92);
			this.lblNote.Name = q.bw(-1959559968);
			this.lblNote.Size = new Size(58, 13);
			this.lblNote.TabIndex = 9;
			this.lblNote.Text = q.bw(-1959559988);
            this.btnParent.Location = new Point(96, 68);
            this.btnParent.Name = q.bw(-1959587134);
            this.btnParent.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[ ] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.btnParent.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.btnParent.Size = new Size(173, 20);
            this.btnParent.TabIndex = 2;
            this.btnParent.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnParent_ButtonClick);
            this.lblParent.Location = new Point(19, 71);
            this.lblParent.Name = q.bw(-1959560483);
            this.lblParent.Size = new Size(71, 13);
            this.lblParent.TabIndex = 13;
            this.lblParent.Text = q.bw(-1959587118);
			base.AcceptButton = this.btnSave;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new Size(303, 213);
            this.Controls.Add(this.btnParent);
            this.Controls.Add(this.lblParent);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.memoNote);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.panelButtons);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = q.bw(-1959587021);
			base.ShowIcon = false;
			this.Text = q.bw(-1959575564);
			base.Load += new EventHandler(this.FTaviur_Manage_Load);
			this.panelButtons.EndInit();
			this.panelButtons.ResumeLayout(false);
			this.txtCode.Properties.EndInit();
			this.txtName.Properties.EndInit();
			this.memoNote.Properties.EndInit();
            this.btnParent.Properties.EndInit();
            base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
