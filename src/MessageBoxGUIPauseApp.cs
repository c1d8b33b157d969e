/// <summary>
/// The message box shown when the app comes back from the background (InputController): an OK box
/// that answers as MessageBoxGUIComplete does.
/// </summary>
public class MessageBoxGUIPauseApp : MessageBoxGUIComplete
{
}
