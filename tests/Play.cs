// Runs the scene that example/ builds, as a player would: fresh starts, frames, a steady hand and what the stand-ins print.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static Core core { get { return Core.GetInstance(); } }
    public static UserMotor ball { get { return UserMotor.GetInstance(); } }
    public static GeneratorLevel level { get { return GeneratorLevel.GetInstance(); } }

    // A first start: nothing saved.
    public static void Fresh()
    {
        // Deleting first makes the load see no saves.
        PlayerPrefs.DeleteAll();
        Scene.Load();
    }

    public static void Frames(float _seconds)
    {
        // The invariant culture keeps a dot as the decimal point, even while a test switches to
        // ru-RU.
        Scene.Run("wait " + _seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    // Taps along the first path, or the second, for that long: to the start platform's corner, then from cube to cube.
    public static void Steer(float _seconds, bool _second = false)
    {
        // Each step is one scene frame, either a tap or a wait.
        for (float t = 0f; t < _seconds; t += Scene.frame)
        {
            Vector3 pos = ball.transform.position;
            RaycastHit hit;
            Vector3 target = pos;
            if (Physics.Raycast(pos, Vector3.down, out hit))
            {
                Xunit.Assert.False(hit.collider.GetComponent<CubeInfo>().isDestroiyAnim);
                List<CubeInfo> path = _second ? level.listLevelElementsInWork2 : level.listLevelElementsInWork;
                // This targets the next cube on the chosen path. A cube not on it gives index -1,
                // so the target becomes the path's first cube.
                target = path[path.FindIndex(c => c.transform.position == hit.collider.transform.position) + 1].transform.position;
                // On the start platform, the ball heads for its corner first.
                if (hit.collider.GetComponent<CubeInfo>().isStartElement && (pos.x < 1.6f || pos.z < 1.6f))
                {
                    target = new Vector3(1.6f, 0f, 1.6f);
                }
            }
            bool right = ball.currentMotion == UserMotor.DirectMotionType.RIGHT;
            // It taps once the ball reaches the target along its current axis, which turns it.
            Scene.Run(right && pos.x >= target.x || !right && pos.z >= target.z ? "tap" : "wait 0");
        }
    }

    // The panels shown, by name.
    public static string Showing()
    {
        return string.Join(" ", Scene.panels.FindAll(p => p.activeSelf).ConvertAll(p => p.name));
    }

    // What the stand-ins print while it runs.
    public static string Output(Action _run)
    {
        TextWriter was = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            _run();
        }
        finally
        {
            // Console.Out is restored even if _run throws.
            Console.SetOut(was);
        }
        return output.ToString();
    }
}
