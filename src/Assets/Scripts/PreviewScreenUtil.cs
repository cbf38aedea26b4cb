/*
 * Maps an object's renderer bounds through the main camera into a pixel rectangle on screen.
 */
using UnityEngine;

public static class PreviewScreenUtil
{
    // The object's renderer bounds on screen, in pixels.
    public static Rect getObjectBounds(GameObject _obj)
    {
        Bounds bounds = _obj.GetComponent<Renderer>().bounds;
        Vector3 min = Camera.main.WorldToScreenPoint(bounds.min);
        Vector3 max = Camera.main.WorldToScreenPoint(bounds.max);
        // Width and height come from the two opposite corners; depth is dropped.
        return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
    }
}
