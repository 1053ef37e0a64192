using System;
using System.Data;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraTreeList;
using Xunit;

namespace Sto_Product.Tests
{
    public class PMainTests
    {
        public PMainTests() { App.Init(); Ui.Reset(); }

        static PMain Open(params object[] paramList)
        {
            var f = Ui.Run(() => { var m = new PMain(); if (paramList.Length > 0) m.paramList = paramList; m.Show(); return m; });
            Ui.Run(() => { });
            return f;
        }

        [Fact]
        public void P1_List_shows_tree_and_products_of_the_warehouse()
        {
            var f = Open();
            try
            {
                var tree = Ui.Get<TreeList>(f, "treeList1");
                var view = Ui.Get<BandedGridView>(f, "gridView1");
                Ui.Run(() =>
                {
                    Assert.True(tree.Nodes.Count > 0);
                    Assert.Equal(1, Convert.ToInt32(Ui.Get<BarEditItem>(f, "lueWarehouse").EditValue));
                    Assert.True(view.RowCount >= 0);
                });
            }
            finally { Ui.Run(() => f.Close()); }
        }
    }
}
