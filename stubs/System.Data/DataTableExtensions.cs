// Stand-in for System.Data.DataSetExtensions' DataTable.AsDataView, which Mono's build throws
// PlatformNotSupportedException on.
namespace System.Data
{
    public static class DataTableExtensions
    {
        public static DataView AsDataView(this DataTable table)
        {
            return new DataView(table);
        }
    }
}
