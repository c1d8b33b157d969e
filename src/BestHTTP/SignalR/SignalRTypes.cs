/*
 * Connection lifecycle states and a connection contract exposing negotiation results, a JSON
 * encoder, transport lifecycle notifications, URI building, request preparation and response
 * parsing.
 */
using System;
using BestHTTP.SignalR.JsonEncoders;
using BestHTTP.SignalR.Messages;
using BestHTTP.SignalR.Transports;

namespace BestHTTP.SignalR
{
    public enum ConnectionStates : int
    {
        Initial = 0,
        Authenticating = 1,
        Negotiating = 2,
        Connecting = 3,
        Connected = 4,
        Reconnecting = 5,
        Closed = 6,
    }

    public interface IConnection
    {
        NegotiationData NegotiationResult { get; }

        IJsonEncoder JsonEncoder { get; set; }

        void OnMessage(IServerMessage msg);
        void TransportStarted();
        void TransportReconnected();
        void TransportAborted();
        void Error(string reason);
        Uri BuildUri(RequestTypes type);
        /// <summary>
        /// Overload that also takes the transport, next to the type-only form above.
        /// </summary>
        Uri BuildUri(RequestTypes type, TransportBase transport);
        HTTPRequest PrepareRequest(HTTPRequest req, RequestTypes type);
        string ParseResponse(string responseStr);
    }
}
