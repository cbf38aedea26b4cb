/*
 * Scales an object so its bounds width equals XMaxSize percent of the screen width, once in Awake
 * and again each FixedUpdate unless calulateStartOnly is set.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour
{
    public bool scaleDownOnly;
    public bool calulateStartOnly;
    public float XMaxSize = 10;
	// Use this for initialization
	void Awake () 
    {
        Calculate();
	}

    void FixedUpdate()
    {
        if (!calulateStartOnly)
        {
            Calculate();
        }
    }

    public void Calculate()
    { 
        Rect rect = PreviewScreenUtil.getObjectBounds(gameObject);
        // For example, a 1080 px screen with XMaxSize 10 gives 108; bounds 216 wide then get their
        // scale multiplied by 0.5.
        float maxSizeX = (Screen.width / 100f) * XMaxSize;
        if (rect.width < maxSizeX && scaleDownOnly)
        { 
            return;
        }
        float scaleSize = maxSizeX / rect.width;
        
			transform.localScale = transform.localScale * scaleSize;
        
    }
	
}
