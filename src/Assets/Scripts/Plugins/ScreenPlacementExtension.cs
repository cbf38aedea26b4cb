/*
 * Extension methods that move a GameObject or Transform to one of nine screen anchor points,
 * optionally inset by a pixel offset and seen through a given camera. Every public overload fills
 * in defaults (Vector2.zero for the offset, Camera.main for the camera) and forwards to
 * DoScreenPlacement. DoScreenPlacement converts the chosen screen point to world space at the
 * target's current depth.
 */
using UnityEngine;
public static class ScreenPlacementExtension
{
	public static void ScreenPlacement(this GameObject target, ScreenPosition position)
	{
        target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
	{
        target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
	}
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
	{
        target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
	}
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
        target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
	}

	/// <summary>
	/// The Transform overloads go through target.transform, which is the same Transform.
	/// </summary>
	public static void ScreenPlacement(this Transform target, ScreenPosition position)
	{
        target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
	{
        target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
	}
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
	{
        target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
	}

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
        target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
	}

    private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {

        var targetCoords = Vector3.zero;
        // Depth is computed from z positions only, so camera rotation is ignored. A camera at z =
        // -10 and a target at z = 0 give 10, so an unrotated camera keeps the target at its z.
        float cameraDistance = renderingCamera.transform.position.z * -1f + target.position.z;
        switch (position)
        {
            case ScreenPosition.UpperLeft:
                // Offsets are measured inward from the named edges, with x from the left and y
                // down from the top. For example, (20, 30) puts the target 20 px right of and 30
                // px below the top-left corner.
                targetCoords = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, cameraDistance));
                break;
            case ScreenPosition.UpperMiddle:
                // Screen.width / 2 is integer division done before the float offset is added; for
                // example, a screen 1081 px wide gives 540. On middle anchors a positive x moves
                // the point right.
                targetCoords = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, cameraDistance));
                break;
            case ScreenPosition.UpperRight:
                targetCoords = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, cameraDistance));
                break;
            case ScreenPosition.Left:
                // On the vertical middle, a positive y moves the point down.
                targetCoords = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, cameraDistance));
                break;
            case ScreenPosition.Middle:
                targetCoords = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, cameraDistance));
                break;
            case ScreenPosition.Right:
                targetCoords = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, cameraDistance));
                break;
            case ScreenPosition.LowerLeft:
                // Lower anchors measure y up from the bottom edge.
                targetCoords = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, cameraDistance));
                break;
            case ScreenPosition.LowerMiddle:
                targetCoords = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, cameraDistance));
                break;
            case ScreenPosition.LowerRight:
                targetCoords = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, cameraDistance));
                break;
        }

        // A ScreenPosition not matched above leaves targetCoords at Vector3.zero, which places the
        // target at the world origin.
        target.position = targetCoords;
    }

}
