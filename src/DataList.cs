/// <summary>
/// Holds the PlayerPrefs key names for unlocked levels and states, wave and state indices, coins
/// and score, so that code reading and writing a value uses the same string.
/// </summary>
public class DataList
{
    public const string LAST_LEVEL_UNLOCKED = "LastLevelUnlocked";
    public const string LAST_STATE_UNLOCKED = "LastStateUnlocked";
    public const string WAVE_INDEX = "WaveIndex";
    public const string STATE_INDEX = "StateIndex";
    public const string CURRENT_COINS = "CURRENT_COINS_KEY";
    public const string CURRENT_SCORE = "CURRENT_SCORE_KEY";
    public const string TOTAL_COINS = "TOTAL_COIN_KEY";
    public const string BONUS_COINS = "BONUS_COINS";
    public const string TOTAL_SCORE = "TOTAL_SCORE_KEY";
}
