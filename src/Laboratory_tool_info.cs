public class Laboratory_tool_info
{
}
