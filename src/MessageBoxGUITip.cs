/// <summary>
/// The message box window with a tip, made from its view by UnionGUIPrefabs; it shows and answers as
/// MessageBoxGUIComplete does.
/// </summary>
public class MessageBoxGUITip : MessageBoxGUIComplete
{
}
