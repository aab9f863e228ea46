// The chapters' fight scene: camera, canvas, event system, the fight manager with its inspector
// values, the backgrounds, the spawn points and the countdown, as the scene file would hold them.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds fight_N; FightSceneManager opens the fight view on the canvas at its Start.
    /// </summary>
    static void BuildFight()
    {
        BuildScreen();

        GameObject normalBg = new GameObject("normalBg");
        GameObject specialCharcterBg = new GameObject("specialCharcterBg");
        specialCharcterBg.SetActive(false);

        // Knives drop from above the player: the first half of the points serves the left timer,
        // the second half the right one.
        Points("KnifePos", new Vector3(-7, 4.5f), new Vector3(-5.5f, 5), new Vector3(-4, 5.5f),
            new Vector3(4, 5.5f), new Vector3(5.5f, 5), new Vector3(7, 4.5f));
        // Opponents come in off screen, left at 0 and right at 1, and stop where they may stand.
        Points("opponentGeneratePos", new Vector3(-10, 0), new Vector3(10, 0));
        Points("opponentTargetPos", new Vector3(-4, 0), new Vector3(4, 0));

        // The countdown before the opponents come; its animator starts when the round does.
        new GameObject("TimeCount").AddComponent<Animator>().enabled = false;

        FightSceneManager manager = new GameObject("FightSceneManager").AddComponent<FightSceneManager>();
        manager.normalBg = normalBg;
        manager.specialCharcterBg = specialCharcterBg;
        // One delay per attack animation id: when the player's strike lands on the enemy.
        manager.animationDelayList = new List<float>() { 0.2f, 0.25f, 0.3f, 0.3f, 0.35f, 0.25f };
        manager.judgeLevelList = new List<FightSceneManager.JudgeLevel>()
        {
            Judge(5, "GOOD"), Judge(10, "GREAT"), Judge(20, "EXCELLENT"), Judge(40, "UNSTOPPABLE"),
        };
        manager.reverseKeyList = new List<FightSceneManager.ReverseKeyTimeCount>()
        {
            Reverse(0, 0), Reverse(15, 20), Reverse(45, 35), Reverse(90, 50),
        };
    }

    /// <summary>
    /// The camera (tagged MainCamera, orthographic), canvas and event system every scene holds.
    /// </summary>
    static void BuildScreen()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        Camera view = camera.AddComponent<Camera>();
        view.orthographic = true;
        view.orthographicSize = 5;
        new GameObject("Canvas").AddComponent<Canvas>();
        new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
    }

    static void Points(string name, params Vector3[] positions)
    {
        Transform root = new GameObject(name).transform;
        for (int i = 0; i < positions.Length; i++)
        {
            Transform point = new GameObject(name + i).transform;
            point.SetParent(root, false);
            point.position = positions[i];
        }
    }

    static FightSceneManager.JudgeLevel Judge(int kills, string text)
    {
        return new FightSceneManager.JudgeLevel() { targetTime = kills, showText = text, textColor = new Color(1, 0.85f, 0.2f) };
    }

    static FightSceneManager.ReverseKeyTimeCount Reverse(float seconds, float chance)
    {
        return new FightSceneManager.ReverseKeyTimeCount() { targetTime = seconds, chance = chance };
    }
}
