/*
 * Single-method contract that receives a TimeSpan difference per heartbeat update.
 */
using System;

namespace BestHTTP.Extensions
{
    public interface IHeartbeat
    {
        void OnHeartbeatUpdate(TimeSpan dif);
    }
}
