namespace GameSupport
{
    // How the last level went; the map scene reads it to choose what to show.
    public enum GameState
    {
        DEFAULT,
        START,
        WIN,
        FAIL,
        FINISH_ENDLESS
    }
}
