/// <summary>
/// The box that asks whether to leave the game (the prefab Anything/QuitBox, which the input
/// controller opens on the back key and closes again); it is a plain window.
/// </summary>
public class QuitBox : WindowGUI
{
}
