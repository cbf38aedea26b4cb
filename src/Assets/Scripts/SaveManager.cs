/*
 * Stores three counters as PlayerPrefs integers keyed by the enum name, saving after each write;
 * Awake sets the static instance.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    public enum SaveTypeData
    {
        GAMES,
        SCORE,
        CRYSTAL
    }

    static SaveManager instance;
    public static SaveManager GetInstance() { return instance; }

    void Awake()
    {
        instance = this;
    }

    // With nothing saved yet, Core's starting figure stands.
    public int GetParamsData(SaveTypeData _type)
    {
        Core core = Core.GetInstance();
        // Defaults are read in enum order, so GAMES, SCORE and CRYSTAL fall back to Core's
        // games_played, best_touch_scores and crystals.
        int[] start = { core.games_played, core.best_touch_scores, core.crystals };
        return PlayerPrefs.GetInt(_type.ToString(), start[(int)_type]);
    }

    public void SaveParamsData(int _value, SaveTypeData _type)
    {
        PlayerPrefs.SetInt(_type.ToString(), _value);
        PlayerPrefs.Save();
    }
}
