/*
 * Holds the game-over labels that Core fills with the current and best score.
 */
using UnityEngine;
using UnityEngine.UI;
	
public class GameOver_GUI : MonoBehaviour 
{
	public Text curr_touch_score_label;
	public Text best_touch_score_label;
}
