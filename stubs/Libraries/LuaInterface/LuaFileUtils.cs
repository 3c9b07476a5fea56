// Stand-in for ToLua's LuaInterface: LuaFileUtils (the loader behind require), NoToLuaAttribute and Debugger.
using System;
using System.IO;

namespace LuaInterface
{
	public partial class LuaFileUtils
	{
		// The loader require reads through; a subclass installs itself here.
		public static LuaFileUtils instance;
		public bool beZip;

		// Reads "name" or "name.lua" from disk, relative to the working folder; null when neither exists.
		// The script is bytes[offset, offset + length).
		public virtual byte[] ReadFile(string fileName, out int offset, out int length)
		{
			offset = 0;
			length = 0;
			string path = File.Exists(fileName) ? fileName : fileName.EndsWith(".lua") ? null : fileName + ".lua";
			if (path == null || !File.Exists(path)) return null;
			byte[] bytes = File.ReadAllBytes(path);
			length = bytes.Length;
			return bytes;
		}

		public virtual void UnloadTextAssets() { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed partial class NoToLuaAttribute : Attribute { }

	public static partial class Debugger
	{
		public static void Log(string format, object arg) { UnityEngine.Debug.Log(string.Format(format, arg)); }
	}
}
