// Stand-in for the DevExpress WinForms suite (XtraEditors forms, labels, buttons, panels), own code written from the project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>Form with an Appearance (BackColor/ForeColor/Font applied when UseXxx is set).</summary>
    public partial class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        protected override void OnLoad(EventArgs e) { Apply(); base.OnLoad(e); }
        void Apply()
        {
            if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor && !Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseFont && Appearance.Font != null) Font = Appearance.Font;
        }
    }

    /// <summary>Label; Appearance Font/ForeColor/BackColor/HAlignment applied when painting; sizes itself unless AutoSizeMode is Vertical/None.</summary>
    public partial class LabelControl : Label
    {
        LabelAutoSizeMode autoSizeMode;
        public LabelControl() { AutoSize = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal; } }
        protected override void OnCreateControl() { Apply(); base.OnCreateControl(); }
        protected override void OnPaint(PaintEventArgs e) { Apply(); base.OnPaint(e); }
        void Apply()
        {
            var a = Appearance;
            if (a.Font != null && !Equals(Font, a.Font)) Font = a.Font;
            if (!a.ForeColor.IsEmpty && ForeColor != a.ForeColor) ForeColor = a.ForeColor;
            if (!a.BackColor.IsEmpty && BackColor != a.BackColor) BackColor = a.BackColor;
            var ta = a.TextOptions.HAlignment == HorzAlignment.Center ? ContentAlignment.TopCenter
                : a.TextOptions.HAlignment == HorzAlignment.Far ? ContentAlignment.TopRight : ContentAlignment.TopLeft;
            if (TextAlign != ta) TextAlign = ta;
        }
    }

    /// <summary>Push button (a real Button): Image shown before the text, DialogResult, PerformClick.</summary>
    public partial class SimpleButton : Button
    {
        public SimpleButton() { TextImageRelation = TextImageRelation.ImageBeforeText; }
        public BorderStyles ButtonStyle { get; set; }
        public string ToolTip { get; set; }
    }

    /// <summary>Panel; BorderStyle as the editors' BorderStyles.</summary>
    public partial class PanelControl : Panel, ISupportInitialize
    {
        public new BorderStyles BorderStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
