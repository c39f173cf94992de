// Stand-in for the host's WMsg library (message catalogue). The catalogue is not here, so a message
// is shown as its code: the user still sees which message fired.
namespace WMsg
{
    public enum NotificationCodes { NUC_UNKNOWN_EXCEPTION = 1 }

    public static class MsgManager
    {
        /// <summary>The text of message sCode: the code itself (no catalogue).</summary>
        public static string GetMessage(string sCode) => sCode ?? "";

        /// <summary>The caption sCode: the code itself (no catalogue).</summary>
        public static string GetCaptions(string sCode) => sCode ?? "";
    }
}
