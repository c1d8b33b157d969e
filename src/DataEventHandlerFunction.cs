/// <summary>
/// Handler signature taking one CEvent argument and returning nothing.
/// </summary>
public delegate void DataEventHandlerFunction(CEvent e);
