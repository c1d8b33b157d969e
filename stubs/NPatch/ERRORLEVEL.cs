// Plain stand-in of the NPatch patch launcher's result codes (written from the game's patch windows, which use two generations of the names).
namespace NPatch
{
	/// <summary>
	/// OK and NONE both mean success: the title patch window checks one, the voice patch window the
	/// other. The other codes are what the windows tell apart; the number is shown to the user.
	/// </summary>
	public enum ERRORLEVEL
	{
		OK = 0,
		NONE = 0,

		INPUTERROR = 1,
		DetectedONSCAFF,
		DetectedONNOAHsTICKET,
		DetectedONHDIDMAC,
		DetectedONHVID,
		CACHEINFO_INITILIZATION_FAILED,
		LOCALVERSION_FILELOADING_FAILED,
		NETWORK_OPENURL_FAILED,
		NETWORK_REQUEST_FAILED,
		DATAFILE_DOWNLOAD_FAILED,
		WAIT_INTERNET_CONNECTION_TIMEOUT,
		TIMEOUT,
		DOWNLOAD_URLLIST_PARSING_FAILED,
		DOWNLOAD_LIST_CREATION_FAILED,
		ZIP_FILE_CREATION_FAILED,
		ZIP_EXTRACT_FAILED,
		EXTRACT_PATH_CREATION_FAILED,

		INPUT_ERROR = 101,
		SERVER_ERROR,
		INFOFILE_ERROR,
		TOTALSIZE_ERROR,
		DEFECTSIZE_ERROR,
		NET_VERIFYFAIL,
		NET_CONNECTFAIL,
		NET_INITFAIL,
		NET_CONNECTTIMEOUT,
		NET_CONNECTIONTIMEOUT,
		NET_SOCKETERROR,
		LOCAL_SAVEERROR,
		LOCAL_PACKCHECKFAIL,
		VERSION_ERROR,
		ALREADYUPDATED,
		LOCAL_ERROR,
		LOCAL_READLINEERROR,
	}
}
