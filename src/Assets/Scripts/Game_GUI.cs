/*
 * Holds the in-game score and crystal labels that Core updates during a run.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_GUI : MonoBehaviour
{
    public Text touch_score_label;
    public Text touch_cristal_label;
}
