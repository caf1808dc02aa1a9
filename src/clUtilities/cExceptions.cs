using System;
using System.Collections.Generic;

namespace clUtilities
{
    public static class cExceptions
    {
        // Message table: code => text, {0} and {1} take the two values.
        static readonly Dictionary<string, string> dicMessages = new Dictionary<string, string>
        {
            { "W5830", "W5830: saturation temperature {0} °C lies above the critical temperature {1} °C" },
        };

        public static void ManageError(string sRoutine, Exception ex, ref long lngErr, ref string sErrMsg)
        {
            lngErr = ex.HResult;
            sErrMsg = sRoutine + ": " + ex.Message;
        }

        // sSource and iMsgType are passed by callers; the table holds one text per code.
        public static string FormatMessage(string sSource, string sCode, string sVal1, string sVal2, int iMsgType)
        {
            return String.Format(dicMessages[sCode], sVal1, sVal2);
        }
    }
}
