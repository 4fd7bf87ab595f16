namespace Sylenix.Registration
{
    /// <summary>
    /// Results of the RegAPICall calls beside the server's own ERROR codes, which are passed on
    /// as they are.
    /// </summary>
    public enum RegistrationDevicesStatus
    {
        RDS_SUCCESS = 0,
        RDS_ErrorInvalidRemoteCall = 11,
        RDS_ErrorNoServerConnection = 12,
        RDS_ErrorEDPConnectionFailed = 13
    }

    /// <summary>
    /// ERROR codes of the registration server's replies that RegAPICall maps itself. A missing or
    /// unreadable ERROR reads as 1, the server's general failure ("not available").
    /// </summary>
    public enum RemoteCallError
    {
        RC_GENERAL_SUCCESS = 0,
        RC_GENERAL_INVALID_PARAMETER_SET = 2
    }
}
