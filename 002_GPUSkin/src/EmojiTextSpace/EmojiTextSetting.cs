/*
 * Plain value types for parsing emoji text: one struct carries the sizes and row width, one enum
 * picks a line style.
 */
namespace EmojiTextSpace
{
    // 解析文本时用到的字号、表情缩放和换行宽度
    public struct EmojiTextSetting
    {
        public int fontSize;
        public float emojiScale;
        public float bigEmojiScale;
        public float longEmojiScale;
        public float workingRowWidth;
        public EmojiText text;
    }

    // 下划线位置: Under 下划线, Middle 删除线
    public enum LineMode
    {
        None,
        Under,
        Middle,
    }
}
