/// <summary>
/// Chooses the login server address and port from three static slots: when Global.IsDebug is false
/// it uses normalIPAndPort, otherwise debugIPAndPort1 if Global.IsTest is set and debugIPAndPort2
/// if not.
/// </summary>
public class Host {
    public static IPAndPort debugIPAndPort1 = new IPAndPort();//外网
    public static IPAndPort debugIPAndPort2 = new IPAndPort();//测试服
    public static IPAndPort normalIPAndPort = new IPAndPort();//正式服
    public static string LoginIP {
        get {
            if (!Global.IsDebug) {
                return normalIPAndPort.IP;
            } else {
                if (Global.IsTest) {
                    return debugIPAndPort1.IP;
                } {
                    return debugIPAndPort2.IP;
                }
            }
        }
    }
    /// <summary>
    /// Follows the same choice as LoginIP, so the address and the port always come from the same
    /// slot.
    /// </summary>
    public static int LoginPort {
        get {
            if (!Global.IsDebug) {
                return normalIPAndPort.port;
            } else {
                if (Global.IsTest) {
                    return debugIPAndPort1.port;
                } {
                    return debugIPAndPort2.port;
                }
            }
        }
    }
    /// <summary>
    /// A value type, so each slot starts with a null IP and port 0 until assigned.
    /// </summary>
    public struct IPAndPort
    {
        public string IP;
        public int port;
    }
}
