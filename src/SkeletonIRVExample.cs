// The internet check. The game runs offline: no server is reached, so neither check passes.
public static class SkeletonIRVExample
{
    public static bool HasInternet()
    {
        return false;
    }

    public static bool isNetVerified()
    {
        return false;
    }
}
