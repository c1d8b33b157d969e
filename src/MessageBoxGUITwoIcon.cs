/// <summary>
/// The message box window with two currency icons, made from its view by UnionGUIPrefabs; it shows and answers as
/// MessageBoxGUIComplete does.
/// </summary>
public class MessageBoxGUITwoIcon : MessageBoxGUIComplete
{
}
