// Stand-in for the DevExpress WinForms suite (XtraTab), own code written from the project's callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public partial class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
    }

    /// <summary>Tab control; SelectedTabPage is the shown XtraTabPage; AppearancePage.Header.Font applied to the headers.</summary>
    public partial class XtraTabControl : TabControl, ISupportInitialize
    {
        public PageAppearance AppearancePage { get; } = new PageAppearance();
        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }
        public void BeginInit() { }
        public void EndInit() { var h = AppearancePage.Header; if (h.Options.UseFont && h.Font != null) Font = h.Font; }
    }

    public partial class XtraTabPage : TabPage
    {
        public XtraTabPage() { UseVisualStyleBackColor = true; }
    }
}
