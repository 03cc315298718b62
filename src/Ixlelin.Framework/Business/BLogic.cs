using System;
using Dot.StreamObject;
namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// Base of the business classes: the request's context, live block and logon.
    /// </summary>
    public class BLogic
    {
        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; } = "";
        public string ZZLOGON_ID { get; set; } = "";
    }

    /// <summary>What an event asks of the model: its code, named data and how many rows.</summary>
    public class XEventArgs
    {
        public string UDEF_CODE { get; set; } = "";
        public VContexts Data { get; set; } = new VContexts();
        public int Top { get; set; }
        public string Events { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string Sender { get; set; } = "";
    }

    public static class Util
    {
        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }
        public static bool IsNullOrEmpty(decimal value)
        {
            return value == 0;
        }
    }

    /// <summary>
    /// Trace lines on standard error: Error always, Debug only while IXLELIN_DEBUG_LOG is true.
    /// </summary>
    public static class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string file, object message)
        {
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(DateTime.Now.ToString("s") + " DEBUG " + file + " " + message);
        }
        public static void Error(string file, object message)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("s") + " ERROR " + file + " " + message);
        }
    }
}
