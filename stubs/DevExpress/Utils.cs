// Stand-in for the DevExpress WinForms suite (DevExpress.Utils), own code written from the project's callers.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum DefaultBoolean { True, False, Default }

    public partial class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";

        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return "";
            string f = FormatString ?? "";
            if (FormatType == FormatType.Numeric && value is string s && decimal.TryParse(s, out var d)) value = d;
            if (FormatType == FormatType.DateTime && value is string s2 && DateTime.TryParse(s2, out var dt)) value = dt;
            if (f.Length == 0 || FormatType == FormatType.None) return Convert.ToString(value);
            try
            {
                if (f.Contains("{0")) return string.Format(f, value);
                return value is IFormattable fm ? fm.ToString(f, null) : value.ToString();
            }
            catch (FormatException) { return value.ToString(); }
        }
    }

    public partial class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public partial class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    public partial class AppearanceObject
    {
        /// <summary>
        /// Setting BackColor, ForeColor or Font in this stub leaves the matching Options flag
        /// unchanged, unlike DevExpress, where setting them turns UseBackColor, UseForeColor or
        /// UseFont on.
        /// </summary>
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }
}

namespace DevExpress.Utils
{
    /// <summary>What the stand-in's typed collections share: a list, its count, index and enumeration.</summary>
    public abstract class ItemList<T> : System.Collections.Generic.IEnumerable<T>
    {
        protected internal readonly System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
        public int Count => list.Count;
        public T this[int index] => list[index];
        public System.Collections.Generic.IEnumerator<T> GetEnumerator() => list.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}
