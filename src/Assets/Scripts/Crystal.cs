/*
 * Holds a reference to the crystal's shadow object for other scripts.
 */
using UnityEngine;

public class Crystal : MonoBehaviour {

    public GameObject shadow;
}
