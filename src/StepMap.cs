// The steps of the map tutorial: indexes into TutorialMap.Tutorial (the literal steps 0, 1, 2, 4, 6, 9, 20, 22, 28
// and 41 are used by their callers).
public static class StepMap
{
    public const int STEP_UPGRADE = 3;
    public const int STEP_LEVEL3 = 5;
    public const int STEP_LEVEL4 = 7;
    public const int STEP_LEVEL6 = 8;
    public const int STEP_LEVEL7 = 10;
    public const int STEP_LEVEL7_TIMER = 11;
    public const int STEP_LEVEL12 = 12;
    public const int TUTORIAL_SODA_MACHINE = 13;
    public const int STEP_LEVEL14 = 14;
    public const int STEP_LEVEL15 = 15;
    public const int STEP_LEVEL19 = 19;
    public const int STEP_WAIT_FINISH_RESTAURANT = 21;
}
