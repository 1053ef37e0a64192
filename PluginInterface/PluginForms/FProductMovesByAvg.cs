namespace PluginForms
{
    /// <summary>異動明細 of an average-cost warehouse: the base ledger, goods issued at the moving average.</summary>
    public class FProductMovesByAvg : FProductMovesBase
    {
        public FProductMovesByAvg()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FProductMovesByAvg
            // 
            this.Name = "FProductMovesByAvg";
            this.Text = "異動明細（移動平均）";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
