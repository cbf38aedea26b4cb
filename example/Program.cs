// Unity's part in running the game: loads the scene, then takes a command a line and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Load has to come first: Show reads Scene.panels and the ball's UserMotor, which exist
        // only once the scene is built and its first frame has run.
        Scene.Load();
        Show();
        string line;
        // ReadLine gives null at the end of input, which ends the loop; every command, even an
        // unknown one, is followed by a fresh printout.
        while ((line = Console.ReadLine()) != null)
        {
            Scene.Run(line);
            Show();
        }
    }

    static void Show()
    {
        foreach (GameObject panel in Scene.panels)
        {
            // Hidden panels print nothing, so the output shows only what is on screen, in the
            // order of Scene.panels.
            if (!panel.activeSelf)
            {
                continue;
            }
            List<string> shown = new List<string>();
            foreach (Text label in panel.GetComponentsInChildren<Text>())
            {
                shown.Add(label.text);
            }
            foreach (ButtonSize button in panel.GetComponentsInChildren<ButtonSize>())
            {
                shown.Add("[" + button.name + "]");
            }
            Shop_GUI shop = panel.GetComponent<Shop_GUI>();
            if (shop != null)
            {
                // Lists the indexes of the hidden lock objects as the open skins: with locks 0 and
                // 2 inactive and the rest active, it prints "skins open: 0 2".
                shown.Add("skins open: " + string.Join(" ", Array.FindAll(shop.skin_locks, l => !l.activeSelf).Select(l => Array.IndexOf(shop.skin_locks, l))));
            }
            Console.WriteLine(panel.name + ": " + string.Join(" | ", shown));
        }
        UserMotor ball = UserMotor.GetInstance();
        Console.WriteLine("Ball " + ball.transform.position + " " + ball.currentMotion);
        Console.WriteLine();
    }
}
