// Stand-in for 2D Toolkit's tk2dSprite: the plain sprite component on map tiles and decorations
// (written from the game's calls).
public class tk2dSprite : tk2dBaseSprite
{
}
