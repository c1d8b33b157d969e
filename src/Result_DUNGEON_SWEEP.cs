/*
 * Dungeon sweep result that reuses every Result_SWEEP field unchanged.
 */
using Ionic.Zlib;

public class Result_DUNGEON_SWEEP: Result_SWEEP
{
}
