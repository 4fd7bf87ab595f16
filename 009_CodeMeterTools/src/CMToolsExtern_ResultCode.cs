namespace CodeMeterToolsExtern
{
    /// <summary>
    /// Result codes shared by all CMTools_ExternAPI calls beside their own codes.
    /// </summary>
    public enum CMToolsExtern_ResultCode
    {
        /// <summary>
        /// The licence portal refused the call or could not be reached
        /// (CMTools_ExternAPI.HandleJsonReturnType); Type and Text of the message tell why.
        /// </summary>
        FORCE_LEGACY = 404
    }
}
