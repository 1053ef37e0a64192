// Stand-in for the DevExpress WinForms suite (XtraEditors.Repository/Controls/Mask), own code written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// This stub's MaskType has only four members; the library's enum has more, such as Simple and
    /// Regular.
    /// </summary>
    public enum MaskType { None, DateTime, Numeric, RegEx }

    public partial class MaskProperties
    {
        public string EditMask { get; set; } = "";
        public MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Only five button kinds exist in this stub; the library's ButtonPredefines also has others,
    /// such as OK, Minus, Up, Down, Left and Right.
    /// </summary>
    public enum ButtonPredefines { Glyph, Plus, Combo, Ellipsis, Delete }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    /// <summary>
    /// The library's PictureSizeMode also has StretchHorizontal and StretchVertical, which this
    /// stub lacks.
    /// </summary>
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze }
    /// <summary>
    /// This stub's BorderStyles has only four members; the library's enum also has others, such as
    /// HotFlat, UltraFlat and Style3D.
    /// </summary>
    public enum BorderStyles { Default, NoBorder, Simple, Flat }

    public partial class EditorButton
    {
        bool enabled = true;
        internal EditorButtonCollection Owner;
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
        public bool Enabled { get => enabled; set { enabled = value; Owner?.Changed(); } }
    }

    public partial class EditorButtonCollection : DevExpress.Utils.ItemList<EditorButton>
    {
        internal DevExpress.XtraEditors.Repository.RepositoryItem Repo;
        internal bool HasDefault; // the item's default button, replaced by the first Add/AddRange
        void DropDefault() { if (HasDefault) { list.Clear(); HasDefault = false; } }
        internal void Changed() => Repo?.OnPropertiesChanged();
        public int Add(EditorButton b) { DropDefault(); b.Owner = this; list.Add(b); Changed(); return list.Count - 1; }
        public void AddRange(EditorButton[] buttons) { DropDefault(); foreach (var b in buttons) { b.Owner = this; list.Add(b); } Changed(); }
        public void Clear() { list.Clear(); Changed(); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public partial class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public LookUpColumnInfo(string fieldName, int width, string caption) : this(fieldName, caption) { Width = width; }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment)
            : this(fieldName, caption) { Width = width; FormatType = formatType; FormatString = formatString; Visible = visible; Alignment = alignment; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 20;
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public bool Visible { get; set; } = true;
        public HorzAlignment Alignment { get; set; }
    }

    public partial class LookUpColumnInfoCollection : DevExpress.Utils.ItemList<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] columns) => list.AddRange(columns);
    }

    public partial class ComboBoxItemCollection : IEnumerable
    {
        readonly List<object> list = new List<object>();
        public int Count => list.Count;
        public object this[int index] => list[index];
        public int Add(object item) { list.Add(item); return list.Count - 1; }
        public void AddRange(object[] items) => list.AddRange(items);
        public void Clear() => list.Clear();
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Editor settings; CreateEditor builds an editor that uses this item as its Properties.</summary>
    public partial class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly; string nullText = ""; int initCount;
        internal BaseEdit OwnerEdit;
        public RepositoryItem() { }
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnPropertiesChanged(); } }
        public string NullText { get => nullText; set { nullText = value ?? ""; OnPropertiesChanged(); } }

        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler EditValueChanged;

        internal void RaiseKeyDown(object sender, KeyEventArgs e) => KeyDown?.Invoke(sender, e);
        internal void RaiseKeyPress(object sender, KeyPressEventArgs e) => KeyPress?.Invoke(sender, e);
        internal void RaiseEditValueChanged(object sender, EventArgs e) => EditValueChanged?.Invoke(sender, e);

        protected virtual BaseEdit NewEditor() => new BaseEdit();

        /// <summary>A new editor that uses this item as its Properties (so its events reach this item's events too).</summary>
        public virtual BaseEdit CreateEditor()
        {
            var ed = NewEditor();
            ed.SetProperties(this);
            return ed;
        }

        /// <summary>Text shown for a value: DisplayFormat applied (or the mask when UseMaskAsDisplayFormat).</summary>
        public virtual string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return "";
            if (DisplayFormat.FormatType != FormatType.None && !string.IsNullOrEmpty(DisplayFormat.FormatString))
                return DisplayFormat.GetDisplayText(editValue);
            return Convert.ToString(editValue);
        }

        internal protected virtual void OnPropertiesChanged() { if (initCount == 0) OwnerEdit?.OnPropertiesChanged(); }
        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0) initCount--; OnPropertiesChanged(); }
    }

    /// <summary>A container's list of repository items (GridControl.RepositoryItems, BarManager.RepositoryItems).</summary>
    public partial class RepositoryItemCollection : DevExpress.Utils.ItemList<RepositoryItem>
    {
        public int Add(RepositoryItem item) { list.Add(item); return list.Count - 1; }
        public void AddRange(RepositoryItem[] items) => list.AddRange(items);
    }

    public partial class RepositoryItemTextEdit : RepositoryItem
    {
        public RepositoryItemTextEdit() { }
        public MaskProperties Mask { get; } = new MaskProperties();
        public string NullValuePrompt { get; set; }
        protected override BaseEdit NewEditor() => new TextEdit();

        public override string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return "";
            if ((DisplayFormat.FormatType == FormatType.None || string.IsNullOrEmpty(DisplayFormat.FormatString))
                && Mask.UseMaskAsDisplayFormat && Mask.MaskType == MaskType.Numeric && !string.IsNullOrEmpty(Mask.EditMask))
                return new FormatInfo { FormatType = FormatType.Numeric, FormatString = Mask.EditMask }.GetDisplayText(editValue);
            return base.GetDisplayText(editValue);
        }
        internal bool IsNumericMask => Mask.MaskType == MaskType.Numeric;
    }

    public partial class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        protected override BaseEdit NewEditor() => new MemoEdit();
    }

    public partial class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection { Repo = this };
            Buttons.AddRange(new[] { new EditorButton(DefaultButtonKind) });
            Buttons.HasDefault = true;
        }
        protected virtual ButtonPredefines DefaultButtonKind => ButtonPredefines.Ellipsis;
        public EditorButtonCollection Buttons { get; }
        public TextEditStyles TextEditStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) => ButtonClick?.Invoke(sender, e);
        protected override BaseEdit NewEditor() => new ButtonEdit();
    }

    public partial class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        protected override ButtonPredefines DefaultButtonKind => ButtonPredefines.Combo;
        public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;
        public int PopupWidth { get; set; }
    }

    public partial class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        object dataSource; string valueMember = "", displayMember = "";
        public object DataSource { get => dataSource; set { dataSource = value; OnPropertiesChanged(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? ""; OnPropertiesChanged(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? ""; OnPropertiesChanged(); } }

        internal IList Rows()
        {
            object ds = dataSource;
            if (ds is IListSource ls) ds = ls.GetList();
            return ds as IList ?? new object[0];
        }
        internal static object Field(object row, string field)
        {
            if (row == null || string.IsNullOrEmpty(field)) return row;
            var pd = TypeDescriptor.GetProperties(row).Find(field, true);
            return pd == null ? null : pd.GetValue(row);
        }
        internal static bool SameValue(object a, object b)
        {
            bool an = a == null || a is DBNull, bn = b == null || b is DBNull;
            if (an || bn) return an && bn;
            if (Equals(a, b)) return true;
            try
            {
                if (!(a is string) && !(b is string) && a is IConvertible && b is IConvertible)
                    return Convert.ToDecimal(a) == Convert.ToDecimal(b);
            }
            catch { }
            return string.Equals(Convert.ToString(a), Convert.ToString(b));
        }
        /// <summary>The data-source row whose ValueMember equals value (null when none).</summary>
        public object GetDataSourceRowByKeyValue(object value)
        {
            if (value == null || value is DBNull) return null;
            foreach (var r in Rows()) if (SameValue(Field(r, ValueMember), value)) return r;
            return null;
        }
        public override string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return "";
            var row = GetDataSourceRowByKeyValue(editValue);
            if (row == null) return "";
            var v = Field(row, string.IsNullOrEmpty(DisplayMember) ? ValueMember : DisplayMember);
            return base.GetDisplayText(v);
        }
    }

    public partial class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        protected override BaseEdit NewEditor() => new LookUpEdit();
    }

    public partial class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        protected override BaseEdit NewEditor() => new ComboBoxEdit();
    }

    public partial class RepositoryItemCalcEdit : RepositoryItemPopupBase
    {
        protected override BaseEdit NewEditor() => new CalcEdit();
    }

    public partial class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit() { DisplayFormat.FormatType = EditFormat.FormatType = FormatType.DateTime; DisplayFormat.FormatString = EditFormat.FormatString = "d"; }
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        protected override BaseEdit NewEditor() => new DateEdit();
        public override string GetDisplayText(object editValue)
        {
            if (editValue is DateTime d)
            {
                var f = string.IsNullOrEmpty(DisplayFormat.FormatString) ? Mask.EditMask : DisplayFormat.FormatString;
                return string.IsNullOrEmpty(f) ? d.ToShortDateString() : d.ToString(f);
            }
            return base.GetDisplayText(editValue);
        }
    }

    public partial class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        public string Caption { get => caption; set { caption = value ?? ""; OnPropertiesChanged(); } }
        protected override BaseEdit NewEditor() => new CheckEdit();
        public override string GetDisplayText(object editValue) => CheckEdit.ToBool(editValue) ? "Checked" : "Unchecked";
    }

    public partial class RepositoryItemPictureEdit : RepositoryItem
    {
        PictureSizeMode sizeMode;
        public PictureSizeMode SizeMode { get => sizeMode; set { sizeMode = value; OnPropertiesChanged(); } }
        protected override BaseEdit NewEditor() => new PictureEdit();
        public override string GetDisplayText(object editValue) => "";
    }
}
