/// <summary>
/// The direction of a hero's rebirth: the hero's name with its portraits before and after.
/// </summary>
public class ComposeDirectRebirthGUI : ComposeDirectChangeGUI
{
}
