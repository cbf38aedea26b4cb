/*
 * Fades a sprite, UI image or canvas group in over time by sampling an alpha curve each frame
 * while keeping the colour's RGB. Awake caches whichever components exist, OnEnable restarts the
 * curve at zero, and Update advances it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowAlphaEffect : MonoBehaviour
{

    [Header("Альфа")]
    public AnimationCurve moveCurveA;
    public float timeAtCurve;

    /// <summary>
    /// Gives the RGB used on every frame; if both a sprite and an image exist, the image's colour
    /// wins because it is read last.
    /// </summary>
    private Color startLocalColor;
    SpriteRenderer spr;
    Image img;
    CanvasGroup cnvg;
    public string fantom_verible = "fantom verable";
	void Awake ()
	{
        fantom_verible = "fantom verable";
        spr = GetComponent<SpriteRenderer>();
        img = GetComponent<Image>();

        cnvg = GetComponent<CanvasGroup>();
        if (spr != null)
            startLocalColor = spr.color;
        if (img != null)
            startLocalColor = img.color;
	}

    void OnEnable()
    {
        timeAtCurve = 0f;
        if (cnvg != null)
            cnvg.alpha = timeAtCurve;
    }
	// Update is called once per frame
	void Update ()
    {
        timeAtCurve += Time.deltaTime;
        if (spr != null)
        spr.color = new Color(startLocalColor.r, startLocalColor.g, startLocalColor.b, moveCurveA.Evaluate(timeAtCurve));
        if (img != null)
            img.color = new Color(startLocalColor.r, startLocalColor.g, startLocalColor.b, moveCurveA.Evaluate(timeAtCurve));
        if (cnvg != null)
        cnvg.alpha = moveCurveA.Evaluate(timeAtCurve);
	}
}
