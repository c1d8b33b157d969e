/// <summary>
/// The direction of a hero's awakening: the hero's name with its portraits before and after.
/// </summary>
public class ComposeDirectAwakeningGUI : ComposeDirectChangeGUI
{
}
