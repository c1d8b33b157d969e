/// <summary>
/// Byte-backed duplication rule: DUPLICATE_ABLE is 1, DUPLICATE_NOT is 255.
/// </summary>
public enum EffectDuplicateType : byte
{
    DUPLICATE_ABLE = 1,
    DUPLICATE_NOT = 255
}
