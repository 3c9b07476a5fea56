/*
 * Turns tagged text into a string the text component can render, and records per-character data
 * for later drawing and queries. `ParseText` removes the custom tags button, line and flash,
 * turning them into layer bits per character. It replaces `[name]` emoji tags found in the lookup
 * with placeholder characters, optionally wrapped in size tags, and passes through other
 * angle-bracket tags only once a matching closing tag turns up. Each text holds a handle index
 * from `AllocEmojiTextHandle`. The handle stores maps keyed by visible character index or by
 * position in the produced string, and `AutoPadding` may add line breaks for long emojis. The
 * parser state is static and shared, so one parse writes into `curOperationHandle` at a time, and
 * the query methods read the handle tables afterwards.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace EmojiTextSpace
{
    public struct EmojiInfo
    {
        /// <summary>
        /// 贴图中的坐标(x)
        /// </summary>
        public float x;
        /// <summary>
        /// 贴图中的坐标(y)
        /// </summary>
        public float y;
        /// <summary>
        /// 贴图实际宽
        /// </summary>
        public float size_x;
        /// <summary>
        /// 贴图实际高
        /// </summary>
        public float size_y;
        /// <summary>
        /// 表情字符串长度
        /// </summary>
        public int emojiCount;
        /// <summary>
        /// 表情特效
        /// </summary>
        public int advanced;
        /// <summary>
        /// Default value with every field zero; it is written to out parameters when a lookup
        /// fails.
        /// </summary>
        private static EmojiInfo empty = new EmojiInfo();
        public static EmojiInfo Empty { get { return empty; } }

        /// <summary>
        /// The advanced field is a bit set: 1 normal, 2 big, 4 long, 8 ignore scale. More than one
        /// bit may be set.
        /// </summary>
        public bool IsNormalEmoji()
        {
            return (advanced & 1) > 0;
        }

        public bool IsBigEmoji()
        {
            return (advanced & 2) > 0;
        }

        public bool IsLongEmoji()
        {
            return (advanced & 4) > 0;
        }

        public bool IsIgnoreScale()
        {
            return (advanced & 8) > 0;
        }
    }

    public static class EmojiTextUtil
    {
        /// <summary>
        /// 表情图层
        /// </summary>
        private static readonly int emojiLayer = 1 << 0;
        /// <summary>
        /// 按钮图层
        /// </summary>
        private static readonly int buttonLayer = 1 << 1;
        /// <summary>
        /// 下划线图层
        /// </summary>
        private static readonly int underLineLayer = 1 << 2;
        /// <summary>
        /// 闪烁图成
        /// </summary>
        private static readonly int flashLayer = 1 << 3;

        /// <summary>
        /// 放置表情的占位符
        /// </summary>
        private static readonly char emojiChar = '品';

        /// <summary>
        /// 普通空格
        /// </summary>
        private static readonly char breakingSpace = ' ';

        /// <summary>
        /// 不可破坏的空格
        /// </summary>
        private static readonly char noBreakingSpace = '\u00A0';

        /// <summary>
        /// Emoji name to info, filled by `BuildEmojiLookUp`; while it is null, `ParseText` returns
        /// the content unchanged.
        /// </summary>
        private static Dictionary<string, EmojiInfo> emojiLookup = null;

        /// <summary>
        /// Custom tag names; a tag that matches here never reaches the output string.
        /// </summary>
        private static Dictionary<string, int> customLabel = new Dictionary<string, int>()
        {
            {"button",buttonLayer },
            {"line", underLineLayer},
            {"flash", flashLayer }
        };

        /// <summary>
        /// Holds the pending text of an unfinished `&lt;...&gt;` or `[...]`, starting with its
        /// opening bracket.
        /// </summary>
        private static StringBuilder builder = new StringBuilder();

        private static StringBuilder newContentBuilder = new StringBuilder();

        /// <summary>
        /// Layers active at the current parse position, stored as the bits whose count in
        /// `layerMaskCache` is above zero.
        /// </summary>
        private static int layerMask = 0;

        private static Dictionary<int, int> layerMaskCache = new Dictionary<int, int>();

        /// <summary>
        /// An opened, not yet resolved angle-bracket tag. `isUnityLable` becomes true only when a
        /// matching closing tag is found, and `hasChecked` marks it as resolved either way.
        /// </summary>
        private struct LableInfo
        {
            public string lable;

            public bool isUnityLable;

            public bool hasChecked;
        }

        /// <summary>
        /// 缓存页图的Label
        /// </summary>
        private static List<LableInfo> labelList = new List<LableInfo>();

        private struct CharInfo
        {
            /// <summary>
            /// 图层信息
            /// </summary>
            public int customLayer;
            /// <summary>
            /// 按钮索引
            /// </summary>
            public int buttonIndex;
            /// <summary>
            /// 线索引
            /// </summary>
            public int lineIndex;

            public CharInfo(int customLayer, int buttonIndex, int lineIndex)
            {
                this.customLayer = customLayer;
                this.buttonIndex = buttonIndex;
                this.lineIndex = lineIndex;
            }
        }

        #region pushCache
        /// <summary>
        /// While any tag is open, characters wait in these queues until it is known whether they
        /// are markup or visible text. `TryPushCache` enqueues into each queue once, so the queues
        /// stay equal in length.
        /// </summary>
        private static Queue<char> charCache = new Queue<char>();

        private static Queue<CharInfo> charInfoCache = new Queue<CharInfo>();

        /// <summary>
        /// 标签Index
        /// 负数表示 原始UnityText
        /// </summary>
        private static Queue<int> labelIndexCache = new Queue<int>();

        /// <summary>
        /// One entry per emoji placeholder character, dequeued in the same order when the character
        /// is written; placeholders can sit in the character cache, so the info has to queue too.
        /// </summary>
        private static Queue<EmojiInfo> emojiCache = new Queue<EmojiInfo>();

        #endregion pushCache

        /// <summary>
        /// 记录当前Emoji标签 下的按钮序号
        /// </summary>
        private static int curButtonIndex = -1;
        /// <summary>
        /// 记录当前Emoji标签 下的线序号
        /// </summary>
        private static int curUnderLineIndex = -1;


        /// <summary>
        /// 实际需要的字符数量 排除换行符
        /// </summary>
        private static int validCharCount = 0;

        /// <summary>
        /// Per-text parse results. `charInfoDic` and `emojiInfoDic` are keyed by position in the
        /// produced string, and `indexMap` maps a visible index to that position. `emojiIndexMap`
        /// maps a placeholder position back to its visible index. `offsetList` keeps the positions
        /// before which `AutoPadding` inserted a line break.
        /// </summary>
        private class EmojiTextHandle
        {
            /// <summary>
            /// < charIndex,CharInfo>
            /// </summary>
            public Dictionary<int, CharInfo> charInfoDic;
            /// <summary>
            /// < charIndex,EmojiInfo>
            /// </summary>
            public Dictionary<int, EmojiInfo> emojiInfoDic;
            /// <summary>
            /// <new charIndex,old charIndex>
            /// </summary>
            public Dictionary<int, int> indexMap;
            /// <summary>
            /// 真实表情的索引列表
            /// < charIndex,emoji charIndex>
            /// </summary>
            public Dictionary<int, int> emojiIndexMap;
            /// <summary>
            /// 偏移索引 记录 额外添加换行符
            /// </summary>
            public List<int> offsetList;

            public TextGenerator textGenerator;

            public EmojiTextHandle()
            {
                charInfoDic = new Dictionary<int, CharInfo>();
                emojiInfoDic = new Dictionary<int, EmojiInfo>();
                indexMap = new Dictionary<int, int>();
                emojiIndexMap = new Dictionary<int, int>();
                offsetList = new List<int>();
            }

            public void Clear()
            {
                charInfoDic.Clear();
                emojiInfoDic.Clear();
                indexMap.Clear();
                emojiIndexMap.Clear();
                offsetList.Clear();
                textGenerator = null;
            }
        }

        private static List<EmojiTextHandle> handleList = new List<EmojiTextHandle>();

        private static HashSet<int> usedHandle = new HashSet<int>();

        /// <summary>
        /// 申请使用权 一个text申请一次 enable时申请  disable时释放
        /// </summary>
        /// <returns></returns>
        public static int AllocEmojiTextHandle()
        {
            int result = -1;
            if (usedHandle.Count >= handleList.Count)
            {
                EmojiTextHandle handler = new EmojiTextHandle();
                handleList.Add(handler);
                result = handleList.Count - 1;
                usedHandle.Add(result);
            }
            else
            {
                for (int i = 0; i < handleList.Count; ++i)
                {
                    if (!usedHandle.Contains(i))
                    {
                        result = i;
                        usedHandle.Add(result);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 释放使用权 一个text申请一次 enable时申请  disable时释放
        /// </summary>
        /// <param name="id"></param>
        public static void ReleaseEmojiTextHandle(int id)
        {
            // Clearing the handle before freeing it means a later owner starts with empty tables.
            if (id < handleList.Count)
            {
                handleList[id].Clear();
                usedHandle.Remove(id);
            }
            else
            {
                Debug.LogErrorFormat("ReleaseEmojiTextHandle out of list Index:{0} ListCount:{1}", id, handleList.Count);
            }
        }

        /// <summary>
        /// 获取表情信息
        /// </summary>
        /// <param name="handleID"></param>
        /// <param name="index"></param>
        /// <param name="emojiInfo"></param>
        /// <returns></returns>
        public static bool TryGetEmojiInfo(int handleID, int index, out EmojiInfo emojiInfo)
        {
            emojiInfo = EmojiInfo.Empty;
            EmojiTextHandle curHandle = handleList[handleID];
            // Markup characters and newlines have no visible index, so every query returns false
            // for them.
            if (!TryGetNewIndex(handleID, index, out int newIndex))
            {
                return false;
            }
            return curHandle.emojiInfoDic.TryGetValue(newIndex, out emojiInfo);
        }

        /// <summary>
        /// 获取按钮链接下标
        /// </summary>
        /// <param name="handleID"></param>
        /// <param name="index"></param>
        /// <param name="buttonIndex"></param>
        /// <returns></returns>
        public static bool TryGetButtonIndex(int handleID, int index, out int buttonIndex)
        {
            buttonIndex = -1;
            EmojiTextHandle curHandle = handleList[handleID];
            if (!TryGetNewIndex(handleID, index, out int newIndex))
            {
                return false;
            }
            // A visible character outside any `<button>` has no `CharInfo`, or one without the
            // button bit, so the query fails.
            if (curHandle.charInfoDic.TryGetValue(newIndex, out CharInfo info) && (info.customLayer & buttonLayer) > 0)
            {
                buttonIndex = info.buttonIndex;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取下划线信息
        /// </summary>
        /// <param name="handleID"></param>
        /// <param name="index"></param>
        /// <param name="lineIndex"></param>
        /// <returns></returns>
        public static bool TryGetUnderLineIndex(int handleID, int index, out int lineIndex)
        {
            lineIndex = -1;
            EmojiTextHandle curHandle = handleList[handleID];
            if (!TryGetNewIndex(handleID, index, out int newIndex))
            {
                return false;
            }
            // On success, `lineIndex` is the `<line>` group number, so two adjacent underlined
            // runs can be told apart.
            if (curHandle.charInfoDic.TryGetValue(newIndex, out CharInfo info) && (info.customLayer & underLineLayer) > 0)
            {
                lineIndex = info.lineIndex;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否为闪烁物体
        /// </summary>
        /// <param name="handleID"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool IsFlash(int handleID, int index)
        {
            EmojiTextHandle curHandle = handleList[handleID];
            if (!TryGetNewIndex(handleID, index, out int newIndex))
            {
                return false;
            }
            if (curHandle.charInfoDic.TryGetValue(newIndex, out CharInfo info) && (info.customLayer & flashLayer) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the generator whose line layout the public `IsSameLine` uses; it fails only when
        /// the handle index is past the list.
        /// </summary>
        public static bool SetTextGenerator(int handleID, TextGenerator textGenerator)
        {
            if (handleID >= handleList.Count)
            {
                return false;
            }
            handleList[handleID].textGenerator = textGenerator;
            return true;
        }

        /// <summary>
        /// index 是否在同一行
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool IsSameLine(int handleID, int indexA, int indexB)
        {
            TextGenerator textGenerator = handleList[handleID].textGenerator;
            return IsSameLine(handleID, textGenerator, indexA, indexB);
        }

        /// <summary>
        /// A single line means every index is on it. Both visible indexes become string positions,
        /// shifted by the line breaks inserted before them to match the generator's string. The
        /// loop then checks each line start from the second line on. Example: with line starts 0,
        /// 10, 20, positions 12 and 15 are on the same line (both at or after 10, both before 20),
        /// while 9 and 12 differ at 10. Positions past every start are both on the last line.
        /// </summary>
        private static bool IsSameLine(int handleID, TextGenerator textGenerator, int indexA, int indexB)
        {
            //换行符产生后 charIndex 和 newLineIndex并不对应 由offsetList记录
            IList<UILineInfo> lines = textGenerator.lines;
            if (lines.Count <= 1)
            {
                return true;
            }
            if (!TryGetNewIndex(handleID, indexA, out int npA))
            {
                return false;
            }
            if (!TryGetNewIndex(handleID, indexB, out int npB))
            {
                return false;
            }
            int lineOffsetA = GetLineOffset(handleID, npA);
            int lineOffsetB = GetLineOffset(handleID, npB);
            npA += lineOffsetA;
            npB += lineOffsetB;
            bool beginOfLineA;
            bool beginOfLineB = true;
            for (int i = 1; i < lines.Count; i++)
            {
                UILineInfo v = lines[i];
                beginOfLineA = npA >= v.startCharIdx;
                beginOfLineB = npB >= v.startCharIdx;
                if (beginOfLineA != beginOfLineB)
                {
                    return false;
                }
                if (!beginOfLineA)
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the inserted line breaks at or before a position. `offsetList` is filled in
        /// ascending order, so the last entry not above the index gives the count. Example: offsets
        /// [5, 20] give 0 for 4, 1 for 5 and 2 for 22.
        /// </summary>
        private static int GetLineOffset(int handleID, int index)
        {
            EmojiTextHandle curHandle = handleList[handleID];
            for (int i = curHandle.offsetList.Count - 1; i >= 0; --i)
            {
                if (index >= curHandle.offsetList[i])
                {
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取用于绘制表情的index
        /// </summary>
        /// <param name="handleID"></param>
        /// <returns></returns>
        public static int[] GetEmojiIndex(int handleID)
        {
            EmojiTextHandle curHandle = handleList[handleID];
            Dictionary<int, EmojiInfo>.KeyCollection keys = curHandle.emojiInfoDic.Keys;
            int[] newKeys = new int[keys.Count];
            Dictionary<int, EmojiInfo>.KeyCollection.Enumerator emojiInfoEnum = keys.GetEnumerator();
            Dictionary<int, int> emojiIndexMap = curHandle.emojiIndexMap;
            int index = 0;
            while (emojiInfoEnum.MoveNext())
            {
                int key = emojiInfoEnum.Current;
                newKeys[index] = emojiIndexMap[key];
                index++;
            }
            return newKeys;
        }

        /// <summary>
        /// 含有空格的Index 对应无空格的Index 如果匹配空格 返回false
        /// </summary>
        /// <param name="handleID"></param>
        /// <param name="index"></param>
        /// <param name="newIndex"></param>
        /// <returns></returns>
        private static bool TryGetNewIndex(int handleID, int index, out int newIndex)
        {
            EmojiTextHandle curHandle = handleList[handleID];
            return curHandle.indexMap.TryGetValue(index, out newIndex);
        }

        /// <summary>
        /// Returns -1 when the emoji keeps its own size. Scales are tried in the order normal, big,
        /// long, and a scale of 1 skips its branch. Example: fontSize 20 and emojiScale 1.5 give
        /// 30.
        /// </summary>
        private static int GetEmojiSize(EmojiTextSetting setting, EmojiInfo info)
        {
            int size = -1;
            if (info.IsIgnoreScale())
            {
                return size;
            }
            if (setting.emojiScale != 1 && info.IsNormalEmoji())
            {
                size = (int)Mathf.Floor(setting.fontSize * setting.emojiScale);
            }
            else if (setting.bigEmojiScale != 1 && info.IsBigEmoji())
            {
                size = (int)Mathf.Floor(setting.fontSize * setting.bigEmojiScale);
            }
            else if (setting.longEmojiScale != 1 && info.IsLongEmoji())
            {
                size = (int)Mathf.Floor(setting.fontSize * setting.longEmojiScale);
            }
            return size;
        }

        private static StringBuilder buttonIndexBuilder = new StringBuilder();
        /// <param name="content"></param>
        /// <param name="startIndex">此时为'<'的下一位</param>
        /// <returns></returns>
        private static int GetButtonIndex(string content, int startIndex)
        {
            int offect = 1;//基于传入的StartIndex的offect
            curButtonIndex = -1;
            buttonIndexBuilder.Clear();
            if (startIndex >= content.Length || content[startIndex] != '<')
            {
                return 0;
            }
            bool success = false;
            for (int i = startIndex + 1; i < content.Length; ++i)
            {
                char curChar = content[i];
                offect++;
                if (curChar == '>')
                {
                    if (!int.TryParse(buttonIndexBuilder.ToString(), out curButtonIndex))
                    {
                        break;
                    }
                    success = true;
                    break;
                }
                else
                {
                    buttonIndexBuilder.Append(curChar);
                }
            }
            if (!success)
            {
                offect = 0;
                curButtonIndex = -1;
            }
            return offect;
        }

        /// <summary>
        /// 清空中间临时缓存
        /// 并不清空解析完的标签缓存
        /// </summary>
        private static void ClearAllCaches()
        {
            ClearLayerMask();
            ClearBuilders();
            ClearLabels();
            curButtonIndex = -1;
            curUnderLineIndex = -1;
            validCharCount = 0;
        }

        private static void ClearLabels()
        {
            labelList.Clear();
            charCache.Clear();
            charInfoCache.Clear();
            labelIndexCache.Clear();
            emojiCache.Clear();
        }

        private static void ClearBuilders()
        {
            builder.Clear();
            newContentBuilder.Clear();
        }

        private static void ClearLayerMask()
        {
            layerMask = 0;
            layerMaskCache.Clear();
        }

        /// <summary>
        /// 使用队列来缓存 当前图层对应解析时的 信息缓存
        /// </summary>
        private static void SetLayerMask(int layer, bool insert)
        {
            if (!layerMaskCache.TryGetValue(layer, out int c))
            {
                layerMaskCache.Add(layer, 0);
                c = 0;
            }
            if (insert)
            {
                layerMaskCache[layer] = ++c;
            }
            else
            {
                layerMaskCache[layer] = --c;
            }
            if (c > 0)
            {
                layerMask |= layer;
            }
            else
            {
                layerMask &= ~layer;
            }
        }

        private static void Append(string str, bool maybeUnityRichText = false)
        {
            foreach (char c in str.ToCharArray())
            {
                Append(c, maybeUnityRichText);
            }
        }

        /// <summary>
        /// Writes straight to the output, skipping the space conversion and the cache, and gives
        /// every character the layer mask passed in.
        /// </summary>
        private static void Append(string str, int layerMask, bool maybeUnityRichText = false)
        {
            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                CharInfo info = new CharInfo(layerMask, curButtonIndex, curUnderLineIndex);
                Append(chars[i], info, maybeUnityRichText);
            }
        }

        /// <summary>
        /// Regular spaces become no-break spaces, so the text generator does not wrap at them. The
        /// character is queued instead of written while any tag is still open.
        /// </summary>
        private static void Append(char ch, bool maybeUnityRichText = false)
        {
            if (ch == breakingSpace)
            {
                ch = noBreakingSpace;
            }
            if (TryPushCache(ch, maybeUnityRichText))//push缓存
            {
                return;
            }
            CharInfo info = new CharInfo(layerMask, curButtonIndex, curUnderLineIndex);
            Append(ch, info, maybeUnityRichText);
        }

        private static void Append(char ch, int layerMask, bool isUnityRichText)
        {
            CharInfo info = new CharInfo(layerMask, curButtonIndex, curUnderLineIndex);
            Append(ch, info, isUnityRichText);
        }

        /// <summary>
        /// The one place characters reach the output string. A placeholder character takes the next
        /// queued `EmojiInfo`. Button and line indexes are kept only when their layer bit is set,
        /// and only characters that are not markup get a visible index.
        /// </summary>
        private static void Append(char ch, CharInfo info, bool isUnityRichText)
        {
            newContentBuilder.Append(ch);
            if (ch == '\n' || ch == '\t')
            {
                isUnityRichText = true;//禁用换行符和制表符的自动增加
            }
            if (info.customLayer != 0)
            {
                if ((info.customLayer & emojiLayer) > 0)//为表情时附带表情数据
                {
                    EmojiInfo emojiInfo = emojiCache.Dequeue();
                    curOperationHandle.emojiInfoDic.Add(newContentBuilder.Length - 1, emojiInfo);
                    curOperationHandle.emojiIndexMap.Add(newContentBuilder.Length - 1, validCharCount);
                }
                if ((info.customLayer & buttonLayer) <= 0)
                {
                    info.buttonIndex = -1;
                }
                if ((info.customLayer & underLineLayer) <= 0)
                {
                    info.lineIndex = -1;
                }
                curOperationHandle.charInfoDic.Add(newContentBuilder.Length - 1, info);
            }
            if (!isUnityRichText)
            {
                curOperationHandle.indexMap.Add(validCharCount, newContentBuilder.Length - 1);
                validCharCount++;
            }
        }

        /// <summary>
        /// The underline bit is removed for the placeholders and restored afterwards. A scaled
        /// emoji is wrapped in a size tag that goes through the label machinery, so its markup is
        /// not counted as visible. A long emoji writes `emojiCount` placeholders, each with its own
        /// queued info.
        /// </summary>
        private static void AppendEmoji(char ch, EmojiInfo emojiInfo, EmojiTextSetting setting)
        {
            bool underLine = (layerMask & underLineLayer) > 0;
            if (underLine)// 去掉表情占位符的划线 表情自带划线
            {
                layerMask &= ~underLineLayer;
            }

            //表情的大小
            int size = GetEmojiSize(setting, emojiInfo);
            if (size >= 0)
            {
                string sizestr = string.Format("size={0}", size);
                UnityLabelBegin(sizestr);
                Append('<', true);
                Append(sizestr, true);
                Append('>', true);
            }

            //标记为 表情占位符 加入队列
            layerMask = layerMask | emojiLayer;
            emojiCache.Enqueue(emojiInfo);
            Append(ch);
            //是longEmoji
            if (emojiInfo.IsLongEmoji())
            {
                for (int i = 0; i < emojiInfo.emojiCount - 1; ++i)
                {
                    emojiCache.Enqueue(emojiInfo);
                    Append(ch);
                }
                hasLongEmoji = true;//检测是否有长表情 若有则自动分行
            }
            layerMask = layerMask & ~emojiLayer;

            if (size >= 0)
            {
                UnityLabelEnd("size");
            }

            if (underLine)// 复原划线
            {
                layerMask |= underLineLayer;
            }
        }

        /// <summary>
        /// 如果存在label 则缓存起来 等待Label解析结束
        /// </summary>
        /// <param name="chr"></param>
        /// <returns></returns>
        private static bool TryPushCache(char chr, bool maybeUnityRichText)
        {
            int labelCount = labelList.Count;
            if (labelCount > 0)
            {
                charCache.Enqueue(chr);
                CharInfo charInfo = new CharInfo(layerMask, curButtonIndex, curUnderLineIndex);
                charInfoCache.Enqueue(charInfo);
                if (maybeUnityRichText)
                {
                    labelIndexCache.Enqueue(labelCount - 1);
                }
                else
                {
                    labelIndexCache.Enqueue(-1);
                }
                return true;
            }
            return false;
        }

        private static void UnityLabelBegin(string label)
        {
            LableInfo info = new LableInfo();
            info.lable = label;
            labelList.Add(info);
        }

        /// <summary>
        /// Searches from the newest open tag for an unresolved one whose name matches by shared
        /// prefix, so "size" matches "size=30". A match at index 0 replays the cache and writes the
        /// closing tag as markup. A nested match marks the tags skipped over as resolved but not
        /// matched, and queues the closing tag. With no match, the closing tag becomes ordinary
        /// visible text.
        /// </summary>
        private static void UnityLabelEnd(string label)
        {
            labelCheckedList.Clear();
            bool hasBegin = false;
            bool onlyoneLeft = false;

            for (int i = labelList.Count - 1; i >= 0; --i)
            {
                LableInfo info = labelList[i];
                if (info.hasChecked)
                {
                    continue;
                }
                if (CompareLabel(info.lable, label))
                {
                    hasBegin = true;
                    info.isUnityLable = true;
                    info.hasChecked = true;
                    labelList[i] = info;
                    onlyoneLeft = i == 0 ? true : false;
                    break;
                }
                else
                {
                    labelCheckedList.Add(i);
                }
            }
            if (hasBegin)
            {
                if (onlyoneLeft)
                {
                    AppendCharChche();
                    Append('<', layerMask, true);
                    Append('/', layerMask, true);
                    Append(label, layerMask, true);
                    Append('>', layerMask, true);
                }
                else//身处嵌套标签中
                {
                    for (int i = 0; i < labelCheckedList.Count; ++i)
                    {
                        int checkedIndex = labelCheckedList[i];
                        LableInfo info = labelList[checkedIndex];
                        info.hasChecked = true;
                        labelList[checkedIndex] = info;
                    }
                    AppenLableBuilder();
                    Append('<', true);
                    Append('/', true);
                    Append(label, true);
                    Append('>', true);
                }
            }
            else
            {
                Append('<');
                Append('/');
                Append(label);
                Append('>');
            }
        }

        /// <summary>
        /// 追加某个Label里的Builder缓存
        /// </summary>
        private static void AppenLableBuilder()
        {
            if (builder.Length > 0)
            {
                Append(builder.ToString());
                builder.Clear();
            }
        }

        /// <summary>
        /// Replays queued characters. A character tagged with a tag index counts as markup only if
        /// that tag found its closing tag, so text inside a tag that is never closed stays visible.
        /// Clearing the labels afterwards lets later characters skip the cache.
        /// </summary>
        private static void AppendCharChche()
        {
            while (charCache.Count > 0)
            {
                char chr = charCache.Dequeue();
                CharInfo charInfo = charInfoCache.Dequeue();
                int index = labelIndexCache.Dequeue();
                if (index >= 0)
                {
                    LableInfo label = labelList[index];
                    Append(chr, charInfo, label.isUnityLable);
                }
                else
                {
                    Append(chr, charInfo, false);
                }
            }
            ClearLabels();
        }

        private static int curOperationHandleID;

        private static EmojiTextHandle curOperationHandle;

        /// <summary>
        /// 是否包含长表情 若有则自动分行
        /// </summary>
        private static bool hasLongEmoji = false;

        /// <summary>
        /// Indexes of open tags passed over while looking for a closing tag's partner in the nested
        /// case.
        /// </summary>
        private static List<int> labelCheckedList = new List<int>();

        private static List<int> longEmojiIndexList = new List<int>();

        /// <summary>
        /// content中是否包含Emoji根据emojiCount判断
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string ParseText(ref string content, EmojiTextSetting setting, int handleID)
        {
            // When the handle index is past the list, the text is returned before any state is
            // reset.
            if (handleID >= handleList.Count)
            {
                return content;
            }
            //清理缓存字典
            ClearAllCaches();
            //记录当前EmojiText的handler
            curOperationHandleID = handleID;
            curOperationHandle = handleList[handleID];
            //清理当前EmojiText的handler对应缓存
            curOperationHandle.Clear();
            hasLongEmoji = false;
            // With no lookup or empty content, the handle is left empty, so every query on it
            // returns false.
            if (emojiLookup == null || string.IsNullOrEmpty(content))
            {
                return content;
            }
            // `maybeRichText_1` means a '<' is pending and `maybeRichText_2` means a '[' is
            // pending. The opening character falls through to the end of the loop and goes into
            // the builder, which is why the closing branches strip the first character.
            bool maybeRichText_1 = false;
            bool maybeRichText_2 = false;
            for (int i = 0; i < content.Length; ++i)
            {
                char curChar = content[i];
                if (!maybeRichText_1 && curChar == '<')//忽略可能遇到 富文本
                {
                    maybeRichText_1 = true;
                    if (maybeRichText_2)
                    {
                        string str = builder.ToString();
                        builder.Clear();
                        Append(str);
                        maybeRichText_2 = false;
                    }
                    AppenLableBuilder();
                }
                else if (maybeRichText_1 && curChar == '<')//隔断富文本的检测  并将缓存字句直接续上
                {
                    string str = builder.ToString();
                    builder.Clear();
                    Append(str);
                }
                else if (maybeRichText_1 && curChar == '>')
                {
                    maybeRichText_1 = false;
                    builder = builder.Remove(0, 1);
                    string label = builder.ToString();
                    builder.Clear();
                    if (label.StartsWith("/"))
                    {
                        label = label.Remove(0, 1);
                        if (customLabel.TryGetValue(label, out int layer))
                        {
                            SetLayerMask(layer, false);
                            if (label == "button")
                            {
                                curButtonIndex = -1;
                            }
                            // Custom tags are not written to the output; they only change the
                            // layer state.
                            continue;
                        }
                        else
                        {
                            UnityLabelEnd(label);
                            continue;
                        }
                    }
                    else
                    {
                        if (customLabel.TryGetValue(label, out int layer))
                        {
                            SetLayerMask(layer, true);
                            if (label == "button")
                            {
                                int addOffect = GetButtonIndex(content, i + 1);
                                i += addOffect;
                            }
                            else if (label == "line")
                            {
                                // Each `<line>` starts a new group number, which the underline
                                // builder uses to end a run.
                                curUnderLineIndex++;
                            }
                            continue;
                        }
                        else
                        {
                            // Other tags are written as markup inside an open label, so they count
                            // as markup only once `UnityLabelEnd` finds their closing tag.
                            UnityLabelBegin(label);
                            Append('<', true);
                            Append(label, true);
                            Append('>', true);
                            continue;
                        }
                    }
                }
                else if (!maybeRichText_2 && curChar == '[')//忽略可能遇到的emoji 表情标签
                {
                    maybeRichText_2 = true;
                    if (maybeRichText_1)//忽略可能报错的富文本
                    {
                        string str = builder.ToString();
                        builder.Clear();
                        Append(str);
                        maybeRichText_1 = false;
                    }
                    AppenLableBuilder();
                }
                else if (maybeRichText_2 && curChar == '[')
                {
                    string str = builder.ToString();
                    builder.Clear();
                    Append(str);
                }
                else if (maybeRichText_2 && curChar == ']')
                {
                    maybeRichText_2 = false;
                    builder = builder.Remove(0, 1);
                    string label = builder.ToString();
                    builder.Clear();
                    // A leading '!' writes the bracket text literally without looking it up.
                    // Example: "[!smile]" becomes "[smile]".
                    if (label.StartsWith("!"))
                    {
                        label = label.Remove(0, 1);
                        Append('[');
                        Append(label);
                        Append(']');
                    }
                    else if (emojiLookup.TryGetValue(label, out EmojiInfo emojiInfo))
                    {
                        AppendEmoji(emojiChar, emojiInfo, setting);
                    }
                    else//不是表情的label
                    {
                        Append('[');
                        Append(label);
                        Append(']');
                    }
                    continue;
                }

                if (maybeRichText_1 || maybeRichText_2)
                {
                    builder.Append(curChar);
                }
                else
                {
                    Append(curChar);
                }
            }
            // The cache is replayed first, which clears the open labels, so the pending builder
            // text after it is written directly instead of being queued again. Unclosed tags and
            // unfinished brackets end up as visible text.
            AppendCharChche();//将未结束的标签和字符输入
            AppenLableBuilder();
            string ret = newContentBuilder.ToString();
            AutoPadding(ref ret, setting);
            return ret;
        }

        /// <summary>
        /// 用TextGenerater 处理长表情 使其换行
        /// 只对 EmojiCount 大于 2 且无法放入 剩余Rect的emoji生效
        /// 并不考虑切割 超出最大Rect的emoji
        /// </summary>
        /// <param name="content"></param>
        /// <param name="setting"></param>
        private static void AutoPadding(ref string content, EmojiTextSetting setting)
        {
            if (hasLongEmoji)
            {
                //获取长表情对应index
                longEmojiIndexList.Clear();
                Dictionary<int, EmojiInfo>.Enumerator enumerator = curOperationHandle.emojiInfoDic.GetEnumerator();
                //Tips:须按顺序执行   
                while (enumerator.MoveNext())
                {
                    var info = enumerator.Current.Value;
                    if (info.IsLongEmoji())
                    {
                        longEmojiIndexList.Add(enumerator.Current.Key);
                    }
                }
                longEmojiIndexList.Sort();
                TextGenerator textGenerator = setting.text.cachedTextGenerator;
                bool resetGenerator = true;
                int newContentLength = 0;

                for (int i = 0; i < longEmojiIndexList.Count; ++i)
                {
                    //每次插入新placeholder后 需要使用新的字符串 和 wroking Rect
                    if (resetGenerator)
                    {
                        Vector2 extents = new Vector2(setting.workingRowWidth, 99999);
                        TextGenerationSettings settings = setting.text.GetGenerationSettings(extents);
                        textGenerator.Populate(content, settings);
                        resetGenerator = false;
                    }
                    int curIndex = longEmojiIndexList[i];
                    EmojiInfo info = curOperationHandle.emojiInfoDic[curIndex];
                    //如果长表格不在同一行 就插入一个 新行placeholder
                    if (NeedNewLine(textGenerator, curOperationHandle.emojiIndexMap[curIndex], info.emojiCount))
                    {
                        resetGenerator = true;
                        //冲下一个表情开始 每插入一次后 +1
                        content = content.Insert(curIndex + newContentLength, "\n");
                        curOperationHandle.offsetList.Add(curIndex);
                        newContentLength++;
                    }
                    // Skips the rest of this emoji's placeholders, which sit next to each other in
                    // the sorted list. Example: `emojiCount` 3 starting at list index 0 moves on
                    // to index 3.
                    i += info.emojiCount - 1;//从下个表情开始计算
                }
            }
        }

        /// <summary>
        /// 某个表情包含的文字 是否在同一行
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static bool NeedNewLine(TextGenerator textGenerator, int startIndex, int count)
        {
            bool needNewLine = false;
            for (int i = 0; i < count - 1; ++i)
            {
                if (!IsSameLine(curOperationHandleID, textGenerator, startIndex + i, startIndex + i + 1))
                {
                    needNewLine = true;
                    break;
                }
            }
            return needNewLine;
        }

        /// <summary>
        /// Reads tab-separated rows and skips the first row and empty rows. Column 1 is the name, 2
        /// the count, 3 to 6 the position and size, and 7 the advanced flags. A duplicate name or a
        /// value that does not parse throws, because the code uses `Dictionary.Add` and `Parse`.
        /// </summary>
        public static void BuildEmojiLookUp(string emojiContent)
        {
            if (emojiLookup != null)
            {
                emojiLookup.Clear();
            }
            else
            {
                emojiLookup = new Dictionary<string, EmojiInfo>();
            }
            string[] groups = emojiContent.Split('\n');
            for (int i = 1; i < groups.Length; ++i)
            {
                if (!string.IsNullOrEmpty(groups[i]))
                {
                    string[] emojiStrArray = groups[i].Split('\t');
                    EmojiInfo info;
                    info.x = float.Parse(emojiStrArray[3]);
                    info.y = float.Parse(emojiStrArray[4]);
                    info.size_x = float.Parse(emojiStrArray[5]);
                    info.size_y = float.Parse(emojiStrArray[6]);
                    info.advanced = int.Parse(emojiStrArray[7]);
                    info.emojiCount = int.Parse(emojiStrArray[2]);
                    emojiLookup.Add(emojiStrArray[1], info);
                }
            }
        }

        /// <summary>
        /// 比较Lable名
        /// </summary>
        /// <param name="label1">富文本</param>
        /// <param name="label2">Lable</param>
        /// <returns></returns>
        private static bool CompareLabel(string label1, string label2)
        {
            if (string.IsNullOrEmpty(label1) || string.IsNullOrEmpty(label2))
            {
                return false;
            }
            char[] chars1 = label1.ToCharArray();
            char[] chars2 = label2.ToCharArray();
            int minLength = chars1.Length < chars2.Length ? chars1.Length : chars2.Length;
            for (int i = 0; i < minLength; i++)
            {
                if (chars1[i] != chars2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True once the last parse of this handle placed at least one emoji placeholder.
        /// </summary>
        public static bool HasEmoji(int handleID)
        {
            return handleList[handleID].emojiInfoDic.Count > 0;
        }
    }
}
