/*
 * Constant strings with project page, contact, author and version details; as const fields, their
 * values are compiled into any code that uses them.
 */
namespace SrpEngine.WebGL
{
	public static class Settings
	{
		public const string GITHUB = "https://github.com/sample-dev/UnityWebSocket";
		public const string QQ_GROUP = "0000000000";
		public const string QQ_GROUP_LINK = "https://qm.qq.com/cgi-bin/qm/qr?k=QQ_GROUP_KEY_PLACEHOLDER";
		public const string EMAIL = "sample-dev@mail.example";
		public const string AUHTOR = "sample-dev";
		public const string VERSION = "2.6.4";
	}
}
