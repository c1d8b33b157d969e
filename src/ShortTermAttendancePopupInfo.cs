public class ShortTermAttendancePopupInfo
{
}
