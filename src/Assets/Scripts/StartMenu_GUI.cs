/*
 * Holds the start menu's three labels; it has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartMenu_GUI : MonoBehaviour
{
    public Text games_played_label;
    public Text best_touch_score_label;
    public Text crystal_label;
}
