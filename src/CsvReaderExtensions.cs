using CsvHelper;

/// <summary>
/// CsvReader members the table rows call that CsvHelper 30 no longer has.
/// </summary>
public static class CsvReaderExtensions
{
	/// <summary>
	/// True when the current record has no field with text (a blank line or only separators).
	/// </summary>
	public static bool IsRecordEmpty(this CsvReader reader)
	{
		string[] record = reader.Parser.Record;
		if (record == null)
			return true;

		foreach (string field in record)
		{
			if (!string.IsNullOrEmpty(field))
				return false;
		}
		return true;
	}
}
