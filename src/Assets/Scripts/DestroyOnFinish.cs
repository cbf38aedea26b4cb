using UnityEngine;

public class DestroyOnFinish : MonoBehaviour
{
    ParticleSystem ps;
	// Use this for initialization
	void Awake ()
    {
        ps = GetComponent<ParticleSystem>();	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Destroys the object once IsAlive reports no live particles in this system.
        if (!ps.IsAlive())
            {
                Destroy(gameObject);
            }
	}
}
