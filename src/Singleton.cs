// The base of the game's plain services (AchievementController, DailyTaskController, HeartManager,
// QuestWeekendManager…): one instance each, made when first asked for.
public class Singleton<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
