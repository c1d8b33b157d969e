/// <summary>
/// The message box window with the question whether to skip the tutorial, made from its view by UnionGUIPrefabs; it shows and answers as
/// MessageBoxGUIComplete does.
/// </summary>
public class MessageBoxGUISkipTutorial : MessageBoxGUIComplete
{
}
