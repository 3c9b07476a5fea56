/// <summary>
/// Contract for settings objects that can be flagged as changed through MarkDirty.
/// </summary>
internal interface ISetting
{
    void MarkDirty();
}
