/// <summary>
/// The message box window with a result notice, made from its view by UnionGUIPrefabs; it shows and answers as
/// MessageBoxGUIComplete does.
/// </summary>
public class MessageBoxGUIResultAlram : MessageBoxGUIComplete
{
}
