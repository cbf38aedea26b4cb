/*
 * Gives press feedback by shrinking the RectTransform to a uniform minSize on pointer down, then
 * restoring the size captured in Awake on pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ButtonSize : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {
    RectTransform rTransform;
    Image imageButton;
    public float minSize = 0.9f;
    public float normSize = 1;

	public bool PlaySound = true;

	// Use this for initialization
	void Awake () 
    {
        rTransform = GetComponent<RectTransform>();
        imageButton = GetComponent<Image>();
        // Overrides the inspector value of normSize with the actual x scale, so release restores
        // the authored size.
        normSize = rTransform.localScale.x;
	}
	
	void Start () 
    {
	}
	public void OnPointerUp(PointerEventData eventData)
	{
        rTransform.localScale = new Vector3(normSize, normSize, normSize);
	}

    public void OnPointerDown(PointerEventData eventData)
	{
        rTransform.localScale = new Vector3(minSize, minSize, minSize);
	}

}
