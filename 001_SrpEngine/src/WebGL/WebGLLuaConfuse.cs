/*
 * Holds a name-mapping table for Lua files, loaded from a binary blob, and translates requested
 * file names through it when Lua is read from asset bundles. The blob can hold a regular section
 * and, after a marker pair, a section used when isOpenProfile is set.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SrpEngine.WebGL
{
    public class WebGLLuaConfuse
    {
        //LuaBundle是否使用加密文件读取
        public static bool isReadLuaInAssetBundle = true;
        
        //lua文件名混淆-映射表 {"xx/ddd"->"a/b"}
        private static Dictionary<string, string> oldNewDic = new Dictionary<string, string>();

        //Profile特殊标识
        //如果资源中没有此标记，直接走默认文件
        //如果第一个是此标记，说明这个数据段是OpenProfile专用的，即可以debug调试 （精简ProfileView代码等）
        //如果第二个是此标记，说明这个数据段是常规混淆，没有profile的东西
        public static string openProfileConfuseSplitFlag = "----openprofile----";
        //Profile-lua文件混淆-映射表
        private static Dictionary<string, string> oldNewInProfileDic = new Dictionary<string, string>();
        
        public static bool isOpenProfile;

        /// <summary>
        /// Each record is two strings, each preceded by a 16-bit byte length. A record whose two
        /// strings both equal the marker switches all following records into the profile table.
        /// Both tables are cleared first, and a duplicate old name keeps its first mapping.
        /// </summary>
        public static void ReadDataInBuffer(byte[] buffer, int offset, int size)
        {
            oldNewDic.Clear();
            oldNewInProfileDic.Clear();
            int pos = offset;
            int endPos = offset + size;
            bool isInProfileSection = false;
            while (pos < endPos)
            {
                short len = BitConverter.ToInt16(buffer, pos);
                pos += 2;
                string old = Encoding.Default.GetString(buffer, pos, len);
                pos += len;
                len = BitConverter.ToInt16(buffer, pos);
                pos += 2;
                string now = Encoding.Default.GetString(buffer, pos, len);
                pos += len; 
                if (old == openProfileConfuseSplitFlag && now == openProfileConfuseSplitFlag)
                {
                    isInProfileSection = true;
                }
                else
                {
                    if (isInProfileSection)
                    {
                        oldNewInProfileDic.TryAdd(old, now);
                    }
                    else
                    {
                        oldNewDic.TryAdd(old, now);
                    }
                }
            }
        }

        public static string TryGetNewName(string oldName)
        {
            if (!isReadLuaInAssetBundle)
            {
                return oldName;
            }

            string newName = oldName;
            // Only one table is consulted, chosen by isOpenProfile; a name missing from it is
            // returned unchanged.
            if (isOpenProfile)
            {
                if (oldNewInProfileDic.TryGetValue(oldName, out newName))
                {
                    return newName;
                }
            }
            else
            {
                if (oldNewDic.TryGetValue(oldName, out newName))
                {
                    return newName;
                }
            }
            return oldName;
        }

    }
}
