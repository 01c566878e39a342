/*
 * URL scheme prefixes for video sources, covering streaming assets, local files, HTTP, RTMP and
 * RTSP.
 */
namespace VideoPlayer
{
	public class VideoPath
	{
		public const string PATHPREFIX_STREAMASSET = "streamasset://";
		public const string PATHPREFIX_RTMP = "rtmp://";
		public const string PATHPREFIX_FILE = "file://";
		public const string PATHPREFIX_HTTP = "http://";
		public const string PATHPREFIX_RTSP = "rtsp://";
	}
}
