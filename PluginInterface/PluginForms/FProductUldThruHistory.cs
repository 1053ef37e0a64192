/*
 * A ledger form that inherits all its behaviour from FProductMovesBase and changes only its title
 * and the HasCost switch.
 */
namespace PluginForms
{
    /// <summary>出入明細: the base ledger's moves and running balance only, no costing.</summary>
    public class FProductUldThruHistory : FProductMovesBase
    {
        public FProductUldThruHistory()
        {
            InitializeComponent();
        }

        protected override bool HasCost { get { return false; } }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FProductUldThruHistory
            // 
            this.Name = "FProductUldThruHistory";
            this.Text = "出入明細";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
