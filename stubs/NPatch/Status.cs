// Plain stand-in of the NPatch patch launcher's progress status (written from the game's patch handlers).
namespace NPatch
{
	/// <summary>
	/// Sizes in bytes: the whole patch and the current task, each with how much is done.
	/// </summary>
	public class Status
	{
		public string totalStatus = string.Empty;
		public long totalSize;
		public long totalDownloadSize;
		public long totalProcessedSize;
		public long taskSize;
		public long taskProcessedSize;
	}
}
