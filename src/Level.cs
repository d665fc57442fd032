// The tiers of a daily goal done (DailyItem.levelDone); CompletedAll once the goal is claimed.
public enum Level
{
    CompletedAll = 3
}
