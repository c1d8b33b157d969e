// Stand-in for NGUI's UIDrawCall: one batch a panel draws, known here by the render queue it is given
// (written from the game's calls).
public class UIDrawCall
{
	public int finalRenderQueue;
}
