/// <summary>
/// The namespace the string table code imports for its table data; the string tables themselves are
/// global types here, so it holds nothing.
/// </summary>
namespace StringTableData
{
}
