// The internet check. The game runs offline: no server is reached, so neither check passes (a test may set online).
public static class SkeletonIRVExample
{
    // Test switch: the device reports a connection (off: offline). No server is reached either way.
    public static bool online;

    public static bool HasInternet()
    {
        return online;
    }

    public static bool isNetVerified()
    {
        return online;
    }
}
