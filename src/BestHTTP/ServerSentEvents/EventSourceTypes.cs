/*
 * Callback signatures and connection states for a server-sent event source; every callback
 * receives the EventSource, and state changes report both the old and new States.
 */
namespace BestHTTP.ServerSentEvents
{
    public delegate void OnErrorDelegate(EventSource eventSource, string error);

    public delegate void OnEventDelegate(EventSource eventSource, Message message);

    public delegate void OnGeneralEventDelegate(EventSource eventSource);

    public delegate void OnMessageDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Returns bool, unlike the other callbacks here.
    /// </summary>
    public delegate bool OnRetryDelegate(EventSource eventSource);

    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);

    public enum States : int
    {
        Initial = 0,
        Connecting = 1,
        Open = 2,
        Retrying = 3,
        Closing = 4,
        Closed = 5,
    }
}
