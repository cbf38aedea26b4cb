/*
 * Holds the Text for a crystal count; it has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class Keepgame_GUI : MonoBehaviour
{
    public Text cristal_count;
}
