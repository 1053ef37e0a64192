// Stand-in for the DevExpress WinForms suite (XtraEditors), own code written from the project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    /// <summary>Base of all editors: a control holding EditValue, settings in Properties.</summary>
    public partial class BaseEdit : Control, ISupportInitialize
    {
        RepositoryItem props;
        object editValue;
        public BaseEdit() { props = CreateRepositoryItem(); props.OwnerEdit = this; Size = new Size(100, 20); }
        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();
        internal void SetProperties(RepositoryItem item) { props = item; item.OwnerEdit = this; OnPropertiesChanged(); }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual RepositoryItem Properties => props;
        /// <summary>
        /// ToolTip is only stored in this stub and never shown, unlike DevExpress, which displays
        /// it as the editor's hint when the pointer rests on it.
        /// </summary>
        public string ToolTip { get; set; }
        /// <summary>Set when EditValue changes (the grid resets it when it opens an editor).</summary>
        public bool IsModified { get; set; }

        public event EventHandler EditValueChanged;

        [Bindable(true)]
        public virtual object EditValue
        {
            get => editValue;
            set { if (Equals(editValue, value) && (value == null) == (editValue == null)) return; SetEditValueCore(value, true); }
        }

        /// <summary>Stores the value, shows it (updateText) and raises EditValueChanged.</summary>
        internal protected void SetEditValueCore(object value, bool updateText)
        {
            value = ConvertEditValue(value);
            if (Equals(editValue, value) && (value == null) == (editValue == null)) { if (updateText) UpdateDisplay(); return; }
            editValue = value;
            IsModified = true;
            if (updateText) UpdateDisplay();
            OnEditValueChanged();
        }
        protected virtual object ConvertEditValue(object value) => value;
        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            props.RaiseEditValueChanged(this, EventArgs.Empty);
        }

        /// <summary>Shows EditValue (display text, check state, image...).</summary>
        internal protected virtual void UpdateDisplay() { }
        /// <summary>Called when Properties change (ReadOnly, buttons, NullText, data source...).</summary>
        internal protected virtual void OnPropertiesChanged() => Ui(UpdateDisplay);

        protected override void Dispose(bool disposing) { if (props.OwnerEdit == this) props.OwnerEdit = null; base.Dispose(disposing); }
        internal void Ui(Action a)
        {
            if (IsHandleCreated && InvokeRequired) BeginInvoke(a); else a();
        }

        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); props.RaiseKeyDown(this, e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); props.RaiseKeyPress(this, e); }
        internal void Forward(Control c)
        {
            c.KeyDown += (s, e) => OnKeyDown(e);
            c.KeyUp += (s, e) => OnKeyUp(e);
            c.KeyPress += (s, e) => OnKeyPress(e);
            c.Click += (s, e) => OnClick(e);
            c.DoubleClick += (s, e) => OnDoubleClick(e);
            c.MouseDown += (s, e) => OnMouseDown(e);
            c.MouseUp += (s, e) => OnMouseUp(e);
            c.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            c.GotFocus += (s, e) => OnGotFocus(e);
            c.LostFocus += (s, e) => OnLostFocus(e);
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); UpdateDisplay(); }
        /// <summary>
        /// BeginInit does nothing in this stub, so settings applied before EndInit still refresh
        /// the display one by one; DevExpress's BeginInit holds off editor updates until EndInit.
        /// </summary>
        public virtual void BeginInit() { }
        public virtual void EndInit() { UpdateDisplay(); }
    }

    /// <summary>Single-line text editor on a TextBox; EditValue and Text kept in sync.</summary>
    public partial class TextEdit : BaseEdit
    {
        internal readonly TextBox box;
        bool updating, showingNull;
        public TextEdit()
        {
            SetStyle(ControlStyles.Selectable, false); // the inner TextBox takes the focus and the tab stop
            box = CreateBox();
            box.Dock = DockStyle.Fill;
            Controls.Add(box);
            box.TextChanged += (s, e) => { if (!updating) { showingNull = false; box.ForeColor = SystemColors.WindowText; OnUserText(box.Text); } };
            box.Enter += (s, e) => { if (showingNull) SetBoxText("", false); };
            box.Leave += (s, e) => UpdateDisplay();
            box.KeyPress += (s, e) => FilterKey(e);
            Forward(box);
            UpdateDisplay();
        }
        protected virtual TextBox CreateBox() => new TextBox();
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        public override string Text
        {
            get => box == null || showingNull ? "" : box.Text;
            set { if (box == null) return; box.Text = value ?? ""; }
        }
        public void SelectAll() => box.SelectAll();
        public void DeselectAll() => box.DeselectAll();
        public new bool Focus() => box.Focus();
        protected override void Select(bool directed, bool forward) => box.Select();
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (!box.Focused) box.Focus(); }
        protected override void OnTabStopChanged(EventArgs e) { base.OnTabStopChanged(e); box.TabStop = TabStop; }

        /// <summary>The text the user typed becomes EditValue.</summary>
        protected virtual void OnUserText(string text) => SetEditValueCore(ParseText(text), false);
        protected virtual object ParseText(string text)
        {
            if (Properties.IsNumericMask)
                return text.Length == 0 ? null : TryDecimal(text, out var d) ? (object)d : EditValue;
            return text;
        }
        internal static bool TryDecimal(string s, out decimal d) =>
            decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out d) || decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d);

        protected virtual bool NumericInput => Properties.IsNumericMask;
        /// <summary>
        /// Only numeric masks are checked here, and only key by key: digits, control keys, signs
        /// and separators all pass, so "1-2.,3" can be typed. DevExpress's masked input enforces
        /// the whole EditMask pattern as the user types.
        /// </summary>
        void FilterKey(KeyPressEventArgs e)
        {
            if (e.Handled || !NumericInput || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)) return;
            if ("-+.,".IndexOf(e.KeyChar) >= 0 || CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.IndexOf(e.KeyChar) >= 0) return;
            e.Handled = true;
        }

        protected virtual string DisplayText => Properties.GetDisplayText(EditValue);
        internal protected override void UpdateDisplay()
        {
            if (box == null) return;
            box.ReadOnly = Properties.ReadOnly || Properties is RepositoryItemButtonEdit be && be.TextEditStyle != TextEditStyles.Standard;
            var ap = Properties.Appearance;
            if (ap.Font != null) box.Font = ap.Font;
            box.TextAlign = ap.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : ap.TextOptions.HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
            bool isNull = EditValue == null || EditValue is DBNull;
            if (box.Focused && !isNull && box.Text.Length > 0 && Equals(ParseText(box.Text), EditValue)) return;
            if (isNull && !box.Focused && Properties.NullText.Length > 0) SetBoxText(Properties.NullText, true);
            else SetBoxText(DisplayText, false);
        }
        void SetBoxText(string t, bool nullText)
        {
            updating = true;
            try { showingNull = nullText; box.ForeColor = nullText ? SystemColors.GrayText : SystemColors.WindowText; if (box.Text != t) box.Text = t; }
            finally { updating = false; }
        }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); }
    }

    public partial class MemoEdit : TextEdit
    {
        protected override TextBox CreateBox() => new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, WordWrap = true };
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
    }

    /// <summary>Text editor with Properties.Buttons shown beside the text; PerformClick presses one.</summary>
    public partial class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel strip;
        ToolStripDropDown popup;
        public ButtonEdit()
        {
            strip = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
            Controls.Add(strip);
            strip.BringToFront(); box.BringToFront();
            box.DoubleClick += (s, e) => { if (PopupProps?.ShowDropDown == ShowDropDown.DoubleClick) ShowPopup(); };
            box.Click += (s, e) => { if (Properties.TextEditStyle != TextEditStyles.Standard && PopupProps?.ShowDropDown == ShowDropDown.SingleClick) ShowPopup(); };
            box.KeyDown += (s, e) => { if (!e.Handled && HasPopup && (e.KeyCode == Keys.F4 || e.Alt && e.KeyCode == Keys.Down)) { ShowPopup(); e.Handled = true; } };
            BuildButtons();
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        RepositoryItemPopupBase PopupProps => base.Properties as RepositoryItemPopupBase;

        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Presses an editor button as the user would: nothing when it or the editor is disabled;
        /// Combo opens the dropdown of popup editors, other kinds raise ButtonClick.</summary>
        public void PerformClick(EditorButton button)
        {
            if (button == null || !button.Enabled || !Enabled) return;
            if (button.Kind == ButtonPredefines.Combo && HasPopup) { if (!Properties.ReadOnly) ShowPopup(); return; }
            var e = new ButtonPressedEventArgs(button);
            ButtonClick?.Invoke(this, e);
            Properties.RaiseButtonClick(this, e);
        }

        internal protected override void OnPropertiesChanged() => Ui(() => { BuildButtons(); UpdateDisplay(); });
        void BuildButtons()
        {
            if (strip == null) return;
            strip.SuspendLayout();
            foreach (Control c in strip.Controls) c.Dispose();
            strip.Controls.Clear();
            foreach (var b in Properties.Buttons)
            {
                var btn = new Button { AccessibleName = ButtonText(b.Kind), Enabled = b.Enabled, Margin = Padding.Empty, TabStop = false,
                    Width = 20, Height = Math.Max(16, Height - 2), Tag = b };
                var eb = b;
                btn.Click += (s, e) => PerformClick(eb);
                btn.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, btn.AccessibleName, btn.Font, btn.ClientRectangle,
                    btn.Enabled ? SystemColors.ControlText : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.NoClipping);
                strip.Controls.Add(btn);
            }
            strip.ResumeLayout();
        }
        /// <summary>
        /// Kinds other than Combo, Ellipsis, Delete and Plus get a blank caption in this stub.
        /// DevExpress draws its own glyph for each predefined button kind.
        /// </summary>
        static string ButtonText(ButtonPredefines k) =>
            k == ButtonPredefines.Combo ? "▼" : k == ButtonPredefines.Ellipsis ? "..." : k == ButtonPredefines.Delete ? "X" : k == ButtonPredefines.Plus ? "+" : "";
        protected override void OnResize(EventArgs e) { base.OnResize(e); if (strip != null) foreach (Control c in strip.Controls) c.Height = Math.Max(16, Height - 2); }

        // ---- dropdown for popup editors ----
        protected virtual bool HasPopup => false;
        /// <summary>The control shown in the dropdown (list, calendar...).</summary>
        protected virtual Control CreatePopupControl(int width) => null;
        public bool IsPopupOpen => popup != null && popup.Visible;
        public virtual void ShowPopup()
        {
            if (!HasPopup || Properties.ReadOnly) return;
            ClosePopup();
            var pp = PopupProps;
            var c = CreatePopupControl(pp != null && pp.PopupWidth > 0 ? pp.PopupWidth : Width);
            if (c == null) return;
            var p = popup = new Drop { AutoSize = true, Padding = Padding.Empty };
            var host = new ToolStripControlHost(c) { AutoSize = false, Size = c.Size, Margin = Padding.Empty, Padding = Padding.Empty };
            p.Items.Add(host);
            p.Closed += (s, e) =>
            {   // closed by the user (click outside, Esc) or by ClosePopup: let go of the keyboard, give the focus back to the
                // editor, then dispose it (Mono crashes finalizing an undisposed one)
                Release(p);
                if (popup == p) popup = null;
                if (IsHandleCreated && Visible) Focus();
                if (IsHandleCreated) BeginInvoke((Action)p.Dispose); else p.Dispose();
            };
            if (!IsHandleCreated || !Visible) return;
            p.Show(this, new Point(0, Height));
            if (host.Size != c.Size) host.Size = c.Size;   // a calendar takes its size from the dropdown's font once shown
            c.Focus();
        }
        public virtual void ClosePopup()
        {
            var p = popup; popup = null;
            if (p == null) return;
            if (p.Visible) p.Close(); else p.Dispose();
        }
        protected override void OnHandleDestroyed(EventArgs e) { var p = popup; popup = null; if (p != null) { Release(p); p.Dispose(); } base.OnHandleDestroyed(e); }
        // Mono's ToolStripDropDown.Close, unlike its dismissal by a click outside or Esc, leaves the dropdown as the message loop's
        // keyboard capture, whose Handle the loop reads at the next key or click: a closed dropdown lets go of it.
        static readonly PropertyInfo keyboardActive = typeof(ToolStrip).GetProperty("KeyboardActive", BindingFlags.Instance | BindingFlags.NonPublic);
        static void Release(ToolStripDropDown p) => keyboardActive?.SetValue(p, false, null);
        /// <summary>A dropdown that leaves PageUp to Down (arrows, Home, End) to the list or calendar it shows: Mono's own would
        /// take them for moving among its items, which the hosted control then never sees.</summary>
        sealed class Drop : ToolStripDropDown
        {
            protected override bool ProcessDialogKey(Keys keyData) =>
                ((keyData & Keys.KeyCode) < Keys.PageUp || (keyData & Keys.KeyCode) > Keys.Down) && base.ProcessDialogKey(keyData);
        }
        /// <summary>The popup's content while it is open (tests can drive it).</summary>
        public Control PopupControl => popup != null && popup.Items.Count > 0 ? ((ToolStripControlHost)popup.Items[0]).Control : null;
    }

    /// <summary>Numeric editor: EditValue is a decimal, Value reads/writes it.</summary>
    public partial class CalcEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCalcEdit();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCalcEdit Properties => (RepositoryItemCalcEdit)base.Properties;
        /// <summary>
        /// Clearing the buttons, with HasPopup left false, leaves this stub with neither a dropdown
        /// button nor a calculator popup, unlike DevExpress, whose CalcEdit drops down a
        /// calculator.
        /// </summary>
        public CalcEdit() { Properties.Buttons.Clear(); }
        public decimal Value
        {
            get { var v = EditValue; if (v == null || v is DBNull) return 0m; try { return Convert.ToDecimal(v); } catch { return 0m; } }
            set => EditValue = value;
        }
        protected override bool NumericInput => true;
        protected override object ConvertEditValue(object value)
        {
            if (value == null || value is DBNull || value is decimal) return value;
            if (value is string s) return s.Trim().Length == 0 ? null : TryDecimal(s, out var d) ? (object)d : value;
            try { return Convert.ToDecimal(value); } catch { return value; }
        }
        protected override object ParseText(string text) => text.Trim().Length == 0 ? null : TryDecimal(text, out var d) ? (object)d : EditValue;
        protected override string DisplayText
        {
            get
            {
                var v = EditValue; var p = Properties;
                if (v == null || v is DBNull) return "";
                if ((p.DisplayFormat.FormatType == FormatType.None || string.IsNullOrEmpty(p.DisplayFormat.FormatString)) && !string.IsNullOrEmpty(p.Mask.EditMask))
                    return new FormatInfo { FormatType = FormatType.Numeric, FormatString = p.Mask.EditMask }.GetDisplayText(v);
                return p.GetDisplayText(v);
            }
        }
    }

    /// <summary>Lookup: a dropdown of the DataSource rows; choosing one sets EditValue to its ValueMember.</summary>
    public partial class LookUpEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
        protected override bool HasPopup => true;

        /// <summary>The selected row's value of fieldName (null when nothing is selected).</summary>
        public object GetColumnValue(string fieldName)
        {
            var row = Properties.GetDataSourceRowByKeyValue(EditValue);
            return row == null ? null : RepositoryItemLookUpEditBase.Field(row, fieldName);
        }
        protected override object ParseText(string text)
        {
            var p = Properties;
            foreach (var r in p.Rows())
                if (string.Equals(Convert.ToString(RepositoryItemLookUpEditBase.Field(r, p.DisplayMember)), text, StringComparison.OrdinalIgnoreCase))
                    return RepositoryItemLookUpEditBase.Field(r, p.ValueMember);
            return text.Length == 0 ? null : EditValue;
        }
        protected override Control CreatePopupControl(int width)
        {
            var p = Properties;
            // Column headers cannot be clicked here, so the dropdown rows keep DataSource order.
            // DevExpress's lookup dropdown sorts its rows when a column header is clicked.
            var lv = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, GridLines = true,
                HeaderStyle = p.ShowHeader ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.None };
            var cols = new System.Collections.Generic.List<LookUpColumnInfo>();
            foreach (var c in p.Columns) if (c.Visible) cols.Add(c);
            if (cols.Count == 0) { var f = string.IsNullOrEmpty(p.DisplayMember) ? p.ValueMember : p.DisplayMember; cols.Add(new LookUpColumnInfo(f, f)); }
            int total = 0; foreach (var c in cols) total += Math.Max(1, c.Width);
            lv.Width = width;
            foreach (var c in cols) lv.Columns.Add(c.Caption ?? c.FieldName, Math.Max(30, (width - 24) * Math.Max(1, c.Width) / total));
            var rows = p.Rows();
            foreach (var r in rows)
            {
                var it = new ListViewItem();
                for (int i = 0; i < cols.Count; i++)
                {
                    var fi = new FormatInfo { FormatType = cols[i].FormatType, FormatString = cols[i].FormatString };
                    var t = fi.GetDisplayText(RepositoryItemLookUpEditBase.Field(r, cols[i].FieldName));
                    if (i == 0) it.Text = t; else it.SubItems.Add(t);
                }
                it.Tag = r;
                lv.Items.Add(it);
                if (RepositoryItemLookUpEditBase.SameValue(RepositoryItemLookUpEditBase.Field(r, p.ValueMember), EditValue)) it.Selected = true;
            }
            lv.Height = Math.Min(Math.Max(rows.Count, 1), 7) * 20 + (p.ShowHeader ? 34 : 8);
            void pick() { if (lv.SelectedItems.Count > 0) { var r = lv.SelectedItems[0].Tag; ClosePopup(); EditValue = RepositoryItemLookUpEditBase.Field(r, p.ValueMember); } }
            lv.ItemActivate += (s, e) => pick();
            lv.MouseClick += (s, e) => pick();
            lv.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) pick(); else if (e.KeyCode == Keys.Escape) ClosePopup(); };
            return lv;
        }
    }

    /// <summary>Combo of Properties.Items; EditValue is the chosen item.</summary>
    public partial class ComboBoxEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        protected override bool HasPopup => true;
        /// <summary>Index of EditValue in Properties.Items (-1 when the text is not one of them).</summary>
        public int SelectedIndex
        {
            get { for (int i = 0; i < Properties.Items.Count; i++) if (Equals(Properties.Items[i], EditValue)) return i; return -1; }
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null;
        }
        protected override Control CreatePopupControl(int width)
        {
            var lb = new ListBox { IntegralHeight = false, Width = width, Font = Font };   // its own font, so ItemHeight below is the shown one
            foreach (var o in Properties.Items) lb.Items.Add(o);
            lb.SelectedIndex = SelectedIndex;
            lb.Height = Math.Min(Math.Max(lb.Items.Count, 1), 7) * lb.ItemHeight + 6;
            void pick() { if (lb.SelectedIndex >= 0) { var o = lb.SelectedItem; ClosePopup(); EditValue = o; } }
            lb.MouseClick += (s, e) => pick();
            lb.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) pick(); else if (e.KeyCode == Keys.Escape) ClosePopup(); };
            return lb;
        }
    }

    /// <summary>Date editor: EditValue is a DateTime; the dropdown is a calendar.</summary>
    public partial class DateEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;
        protected override bool HasPopup => true;
        protected override object ConvertEditValue(object value) =>
            value is string s ? (DateTime.TryParse(s, out var d) ? (object)d : null) : value;
        protected override object ParseText(string text)
        {
            if (text.Trim().Length == 0) return null;
            var f = Properties.Mask.EditMask;
            if (!string.IsNullOrEmpty(f) && DateTime.TryParseExact(text, f, CultureInfo.CurrentCulture, DateTimeStyles.None, out var d)) return d;
            return DateTime.TryParse(text, out d) ? (object)d : EditValue;
        }
        protected override Control CreatePopupControl(int width)
        {
            // The dropdown in this stub is a plain MonthCalendar without Today or Clear buttons,
            // which DevExpress's date popup shows by default.
            var cal = new MonthCalendar { MaxSelectionCount = 1 };
            if (EditValue is DateTime d) cal.SetDate(d);
            cal.DateSelected += (s, e) => { ClosePopup(); EditValue = (EditValue is DateTime old ? e.Start.Date + old.TimeOfDay : e.Start.Date); };
            return cal;
        }
    }

    /// <summary>Check box: Checked and EditValue (bool) in sync, CheckedChanged on change.</summary>
    public partial class CheckEdit : BaseEdit
    {
        readonly CheckBox cb;
        bool updating;
        public CheckEdit()
        {
            SetStyle(ControlStyles.Selectable, false);
            cb = new CheckBox { Dock = DockStyle.Fill, AutoCheck = true };
            Controls.Add(cb);
            cb.CheckedChanged += (s, e) => { if (!updating) EditValue = cb.Checked; };
            Forward(cb);
            base.EditValue = false;
        }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;
        public event EventHandler CheckedChanged;
        public bool Checked { get => ToBool(EditValue); set => EditValue = value; }
        public override string Text { get => Properties?.Caption ?? ""; set { if (Properties != null) Properties.Caption = value; } }

        internal static bool ToBool(object v)
        {
            if (v == null || v is DBNull) return false;
            if (v is bool b) return b;
            if (v is string s) return s == "1" || string.Equals(s.Trim(), "true", StringComparison.OrdinalIgnoreCase);
            try { return Convert.ToDecimal(v) != 0; } catch { return false; }
        }
        protected override object ConvertEditValue(object value) => value == null || value is DBNull ? value : ToBool(value);
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
        internal protected override void UpdateDisplay()
        {
            if (cb == null) return;
            updating = true;
            try
            {
                // A null or DBNull EditValue shows as unchecked in this stub. DevExpress can show
                // the grayed, indeterminate state for it when AllowGrayed is set.
                cb.Checked = Checked;
                cb.Text = Properties.Caption;
                cb.AutoCheck = !Properties.ReadOnly;
                if (Properties.Appearance.Font != null) cb.Font = Properties.Appearance.Font;
                if (!Properties.Appearance.ForeColor.IsEmpty) cb.ForeColor = Properties.Appearance.ForeColor;
            }
            finally { updating = false; }
        }
    }

    /// <summary>Image box painting Image (zoomed) or Properties.NullText when Image is null. Image may be set from a worker thread.</summary>
    public partial class PictureEdit : BaseEdit
    {
        /// <summary>
        /// This stub has no right-click menu for loading, saving, copying or pasting the image,
        /// unlike DevExpress, whose PictureEdit shows one by default.
        /// </summary>
        public PictureEdit() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true); BackColor = SystemColors.Window; }
        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;
        public Image Image { get => EditValue as Image; set => EditValue = value; }
        internal protected override void UpdateDisplay() => Ui(Invalidate);
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var r = ClientRectangle;
            try
            {
                var img = Image;
                if (img == null) { TextRenderer.DrawText(e.Graphics, Properties.NullText, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak); return; }
                int w = img.Width, h = img.Height;
                bool fit = Properties.SizeMode == PictureSizeMode.Zoom || Properties.SizeMode == PictureSizeMode.Squeeze && (w > r.Width || h > r.Height);
                if (Properties.SizeMode == PictureSizeMode.Stretch) { e.Graphics.DrawImage(img, r); return; }
                if (fit) { double k = Math.Min((double)r.Width / w, (double)r.Height / h); w = (int)(w * k); h = (int)(h * k); }
                e.Graphics.DrawImage(img, new Rectangle(r.X + (r.Width - w) / 2, r.Y + (r.Height - h) / 2, w, h));
            }
            catch (Exception) { } // image disposed or being replaced by the worker
        }
    }
}
