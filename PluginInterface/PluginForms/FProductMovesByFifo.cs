using System;
using System.Collections.Generic;

namespace PluginForms
{
    /// <summary>異動明細 of a FIFO (is_stk) warehouse: each receipt is a lot; goods issued take the oldest lots first
    /// (beyond the stock, at the last cost).</summary>
    public class FProductMovesByFifo : FProductMovesBase
    {
        List<decimal[]> lots = new List<decimal[]>();

        public FProductMovesByFifo()
        {
            InitializeComponent();
        }

        protected override void Reset() { lots.Clear(); }

        protected override void Receive(decimal qty, decimal price) { lots.Add(new[] { qty, price }); }

        protected override decimal Issue(decimal qty)
        {
            decimal cost = 0;
            while (qty > 0 && lots.Count > 0)
            {
                decimal take = Math.Min(qty, lots[0][0]);
                cost += take * lots[0][1];
                qty -= take;
                lots[0][0] -= take;
                if (lots[0][0] <= 0) lots.RemoveAt(0);
            }
            return cost + qty * LastCost;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FProductMovesByFifo
            // 
            this.Name = "FProductMovesByFifo";
            this.Text = "異動明細（先進先出）";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
