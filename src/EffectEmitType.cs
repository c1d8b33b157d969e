/// <summary>
/// Byte-backed emit timing: PortentTag is 0, Instantly is 1.
/// </summary>
public enum EffectEmitType : byte
{
    PortentTag,
    Instantly
}
