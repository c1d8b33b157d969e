/// <summary>
/// Base class for every operation result; it fixes the operation type at construction and requires
/// a Clear that readies the object for reuse.
/// </summary>
public abstract class ItemTransformResult
{
#region 변수
    private readonly ComposeTypes _itemTransfromType;
#endregion

    protected ItemTransformResult(ComposeTypes itemTransformType)
    {
        _itemTransfromType = itemTransformType;
    }

#region 프러퍼티
    public ComposeTypes itemTransfromType
    {
        get { return _itemTransfromType; }
    }
#endregion
    public abstract void Clear();
}
