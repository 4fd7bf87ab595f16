// Stand-in for the InformationBox library (namespace InfoBox), not served by NuGet: the enums its
// callers use. Where callers spell one value two ways, both names carry the same value.
namespace InfoBox
{
    /// <summary>The button sets of the box.</summary>
    public enum InformationBoxButtons
    {
        OK,
        Ok = OK,
        OKOnly = OK,
        OKCancel,
        YesNo,
        YesNoCancel,
        /// <summary>Abort, Retry, Ignore and two user buttons (User1, User2).</summary>
        AbortRetryIgnoreUser1User2,
    }

    /// <summary>The icon shown left of the message.</summary>
    public enum InformationBoxIcon
    {
        None,
        Error,
        ERROR = Error,
        Hand = Error,
        Stop = Error,
        Warning,
        Exclamation = Warning,
        Question,
        Asterisk,
    }

    /// <summary>Which button of the set has the focus and answers Enter.</summary>
    public enum InformationBoxDefaultButton
    {
        Button1,
        Button2,
        Button3,
    }

    /// <summary>The button the user clicked; None when the box was closed without one.</summary>
    public enum InformationBoxResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Abort,
        Retry,
        Ignore,
        User1,
        User2,
        User3,
        User4,
    }
}
