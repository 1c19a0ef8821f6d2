// ItemInfo.cs imports this namespace; no table type lives in it.
namespace RuntimeTableData
{
}
