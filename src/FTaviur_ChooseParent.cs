namespace Sto_Product
{
    /// <summary>
    /// Выбор родителя для FTaviur_Manage: тот же выбор по дереву склада, что и FTaviur. Вызывающий задаёт
    /// warehouse_id и текущего родителя в iChoosed_ID и после OK читает выбранного родителя из iChoosed_ID.
    /// </summary>
    public class FTaviur_ChooseParent : FTaviur
    {
        /// <summary>Редактируемая запись (-1 для новой).</summary>
        public int iTaviur_ID = -1;

        public FTaviur_ChooseParent()
        {
            this.Text = "Выбор родителя";
        }
    }
}
