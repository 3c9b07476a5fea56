/*
 * Serves UI strings, colours and font settings by index, decoding strings lazily from one packed
 * byte buffer the first time any getter runs.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 附加类 (不在Prefab里面的数据)
/// </summary>
public class UIDataAttach : UIData
{
    // 保存时使用的数据
    public byte[] stringBuffer;
    public Color[] colors;
    public FontData[] fontDatas;

    StringItem[] strings = new StringItem[0];
    struct StringItem
    {
        public string str;
        public int offset;
        public Int16 len;
    }

    private bool isInitialized = false;

    private void TryInitialize()
    {
        if (isInitialized)
            return;
        isInitialized = true;
        ReadStringBuffer();
    }

    /// <summary>
    /// Layout: a 4-byte count, then for each string a 2-byte length and that many bytes, read in
    /// machine byte order by BitConverter. Only offsets are recorded here; two strings of 3 and 5
    /// bytes give data offsets 6 and 11.
    /// </summary>
    private void ReadStringBuffer()
    {
        int offset = 0;
        int stringLength = BitConverter.ToInt32(stringBuffer, offset);
        offset += 4;
        strings = new StringItem[stringLength];

        for (int i = 0; i < stringLength; i++)
        {
            StringItem item = default(StringItem);
            Int16 itemLen = BitConverter.ToInt16(stringBuffer, offset);
            offset += 2;
            item.offset = offset;
            item.len = itemLen;
            strings[i] = item;
            offset += itemLen;
        }
    }

    public override string GetString(int index)
    {
        TryInitialize();
        if (index < 0 || index >= strings.Length)
            return string.Empty;

        StringItem item = strings[index];
        // Decodes on first request. StringItem is a struct, so the result must be written back
        // into the array to stay cached; an empty string is decoded again on each call.
        if (string.IsNullOrEmpty(item.str))
        {
            item.str = Encoding.Default.GetString(stringBuffer, item.offset, item.len);

            strings[index] = item;
        }
        return item.str;
    }


    public override Color GetColor(int index)
    {
        TryInitialize();
        if (colors == null || index < 0 || index >= colors.Length)
            return Color.white;

        return colors[index];
    }

    public override FontData GetFontData(int index)
    {
        TryInitialize();
        if (fontDatas == null || index < 0 || index >= fontDatas.Length)
            return FontData.defaultFontData;
        return fontDatas[index];
    }
}
