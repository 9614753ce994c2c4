namespace Bradavio.StockManager.Protocol.Commands
{
    /// <summary>
    /// Codes of the V1 commands used by name, taken from the Cmd classes.
    /// </summary>
    public class CommandCode
    {
        public const int RndStrReq = 101000;
        public const int SendRndStr = 201000;
        public const int UserNotExist = 401000;
        public const int SerialNoIllegal = 401001;
        public const int SystemHalt = 401002;
        public const int SystemOutDate = 401003;
        public const int UserOrPwdIncorret = 401010;
    }

    /// <summary>
    /// Versions of the command classes.
    /// </summary>
    public class CommandVersion
    {
        public const int V1 = 1;
    }
}
