// Stand-in for the gateway client library (SharpCGateCommunicator): its result and error types.
// Written from the calls in CBusLogicModel CGateCommunicatorFactory; the gateway itself is in Gateway.cs.
using System;
using System.Collections.Generic;

namespace SharpCGateCommunicator
{
    /// <summary>Outcome of one gateway command. OK and Ok are one value under the names callers use.</summary>
    public enum ResultStatus
    {
        OK = 0,
        Ok = OK,
        NOT_FOUND,
        ERROR,
    }

    /// <summary>A gateway reply: its status, and the name/value pairs it carried (never null).</summary>
    public class CGateRspResult
    {
        public CGateRspResult(ResultStatus status, string error = "")
        {
            Status = status;
            Error = error ?? "";
            Dict = new Dictionary<string, string>();
        }

        public ResultStatus Status { get; }
        public Dictionary<string, string> Dict { get; }
        public string Error { get; }

        public string GetErrorStr()
        {
            return Status == ResultStatus.OK ? "" : Status + ": " + Error;
        }
    }

    public delegate void AsyncRspCallBack(CGateRspResult result);

    /// <summary>Progress of a long load or save, as a string "0".."100".</summary>
    public delegate void ProgressCallBack(string statusValue);

    public class CGateException : Exception
    {
        public CGateException(string message) : base(message) { }
    }

    public class CGateUnrecoverableConnectionException : Exception
    {
        public CGateUnrecoverableConnectionException(string message) : base(message) { }
    }
}
