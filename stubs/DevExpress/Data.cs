// Stand-in for the DevExpress WinForms suite (DevExpress.Data), own code written from the project's callers.
namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public enum ColumnSortOrder { None, Ascending, Descending }

    public partial class CurrencyDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
}
