/*
 * Resolves integer ids to strings, taking them either from a list on a settings object or from a
 * packed byte buffer. Buffer entries are decoded on first request and then cached in the strings
 * array. A separate fixed ring of runtime strings hands out ids that wrap around once capacity is
 * reached. One of the two Read methods must run before GetString, and each one also resets the
 * ring.
 */
using System.Text;
using System;
using UnityEngine;

namespace SrpEngine.WebGL
{
    public class StringPool
    {
        public static int luaStrCount = 0;
        public static int luaStrSize = 0;

        static int                  maxLuaStrCount = 2000;
        static string[]             strings;
        static byte[]               stringBuffer;
        /// <summary>
        /// Ring of runtime strings indexed by the ids that LuaStringToId returns; its capacity is
        /// maxLuaStrCount.
        /// </summary>
        static string[]             luaStrings;

        static void Initialize()
        {
            luaStrCount = 0;
            luaStrSize = 0;
            luaStrings = new string[maxLuaStrCount];
        }

        public static void ReadDataInSo(WebGLStringPoolSetting setting)
        {
            Initialize();

            // Every entry is copied up front, so GetString returns these strings directly and
            // never touches stringBuffer.
            strings = new string[setting.strings.Count];
            for (int i = 0; i < setting.strings.Count; i++)
            {
                strings[i] = setting.strings[i];
            }
        }

        public static void ReadDataInBuffer(byte[] buffer, int offset, int size)
        {
            Initialize();
          
            int start = offset;
            int end = offset + size;
            int stringCount = BitConverter.ToInt32(buffer, start);
            start += 4;
            // The array starts with all entries null, so the first GetString for each index
            // decodes it from the copied buffer.
            strings = new string[stringCount];
            var sharedBuffer= WebGLSharedBuffers.Allocate(end - start, "StringPoolBuffer");
            Buffer.BlockCopy(buffer, start, sharedBuffer.bytes, 0, sharedBuffer.Length);
            stringBuffer = sharedBuffer.bytes;
        }

        public static string GetString(int index)
        {
            if (index < 0 || index >= strings.Length)
            {
                return string.Empty;
            }

            string str = strings[index];
            if (!String.IsNullOrEmpty(str))
            {
                return str;
            }

            // The copied buffer starts with a table of 4-byte offsets, one per string, and each
            // length is the next offset minus this one. For example, with offsets 12, 15 and 20 in
            // a 24-byte buffer, index 1 has length 5, and index 2, the last, has 24 - 20 = 4.
            int offsetPos = BitConverter.ToInt32(stringBuffer, index * 4);
            int length = 0;
            if (index == strings.Length - 1)
            {
                length = stringBuffer.Length - offsetPos;
            }
            else
            {
                length = BitConverter.ToInt32(stringBuffer, (index + 1) * 4) - offsetPos;
            }

            str = Encoding.Default.GetString(stringBuffer, offsetPos, length);
            strings[index] = str;
            return str;
        }

		public static string IdToLuaString(int id)
		{
			if(id < 0 || id >= maxLuaStrCount)
			{
				return string.Empty;
			}

			return luaStrings[id];
		}

		public static int LuaStringToId(string str)
		{
			if(string.IsNullOrEmpty(str))
			{
				return -1;
			}

			// When the ring is full, counting restarts at slot 0 and overwrites the oldest string,
			// so after 2000 calls the next id is 0 again.
			if(luaStrCount >= maxLuaStrCount)
			{
				luaStrCount = 0;
			}
			int id = luaStrCount;

			int size = str.Length;
			if (!string.IsNullOrEmpty(luaStrings[id]))
			{
				// luaStrSize holds the total character count of the strings stored in the ring, so
				// the length of the string being replaced is taken off first.
				luaStrSize -= luaStrings[id].Length;
			}
			luaStrSize += size;
			luaStrings[id] = str;
			luaStrCount++;

			return id;
		}
	}
}
