namespace com.fennovan.gui.mods.web
{
	/// <summary>The download options of a web download task.</summary>
	public class WebDownload
	{
		/// <summary>Download a file only when the local copy is older than the remote one.</summary>
		public const string DOWNLOAD_LOCAL_FILE_TIMESTAMP = "WebDownload.DOWNLOAD_LOCAL_FILE_TIMESTAMP";
	}
}
