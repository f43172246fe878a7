/// <summary>
/// Achievements the player can earn
/// </summary>
public enum Acievement
{
    PassLevel_1,
    PassLevel_1_Time,
    PassLevel_9,
    PassLevel_9_Time,
    PassLevel_27,
    PassLevel_54,
    PassLevel_ALL,
    Share_15,
    PassLevel_HARD
}
