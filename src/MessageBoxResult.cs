using System.Collections.Generic;

/// <summary>
/// What a message box hands back to its caller's result handler: the button pressed, the text
/// typed in an input box, the check box state and the caller's own parameters.
/// </summary>
public class MessageBoxResult
{
	public MessageBoxResultType resultType;
	public string message = string.Empty;
	public bool isCheck;
	public List<object> expandParams;
}
