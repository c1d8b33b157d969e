public class Result_TOG_SWEEP_GAME : ResultPacket
{
}
