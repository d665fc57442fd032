// Where a reward box opens, standing for the canvas order it shows at there (UIEffectHandle.OnStartEffect's other
// callers give the order as a number: 9 over the map's popups, 10 over the starter pack).
public enum DestinationParticle
{
    QuestWeekend = 9
}
