using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host's scenes from a save of its own, begun behind LoadGame's check at StartScene once
/// the data is loaded. The engine's state is static, so the tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string save = Path.Combine(Path.GetTempPath(), "claw-test-" + Guid.NewGuid());
    protected readonly List<string> log = new List<string>();

    protected GameTest()
    {
        UnityEngine.Random.InitState(5);
        Debug.logger = log.Add;
        HandBookCtrl.nowLevel = ScenceSelectCtrl.nowLevel = CollectCtrl.nowLevel = 0; // the first pages, as in a new session
        Game.Start("StartScene", save);
        Do("wait 0.1");
    }

    public void Dispose()
    {
        if (Directory.Exists(save)) Directory.Delete(save, true);
    }

    protected static string Do(params string[] lines) { return string.Concat(lines.Select(Game.Do)); }
    protected static GameObject Obj(string name) { return Game.Find(name); }
    protected static bool Exists(string name) { return GameObject.Find(name) != null; }
    protected static T Get<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static string Scene { get { return Application.loadedLevelName; } }
    protected static XmlElement Doll(string level, string id) { return GameData.returnDoll(level, id); }
    protected static int Coins { get { return GameData.coinCount; } set { GameData.coinCount = value; GameData.SaveCoin(); } }

    /// <summary>The coin counter's saved wait: begun on that day, overdue seconds ago, 180 s long.</summary>
    protected static void Stamp(DateTime when, int overdue)
    {
        PlayerPrefs.SetInt("year", when.Year);
        PlayerPrefs.SetInt("month", when.Month);
        PlayerPrefs.SetInt("day", when.Day);
        PlayerPrefs.SetInt("otime", when.Second + when.Minute * 60 + when.Hour * 3600 - overdue);
        PlayerPrefs.SetInt("overtime", 180);
    }

    /// <summary>Loads a scene as the engine does, the data already loaded.</summary>
    protected static void Enter(string scene)
    {
        Application.LoadLevel(scene);
        Do("wait 0.3");
    }

    protected static List<string> Layout(string level = "Level1")
    {
        return Enumerable.Range(0, 12).Select(i => PlayerPrefs.GetString(level + "doll" + i) + "@" + PlayerPrefs.GetString(level + "point" + i)).ToList();
    }

    /// <summary>A round: coin in, the claw told of the prize, drop, the prize falls into the chute during the carry home.</summary>
    protected static string Grab(string prize = null)
    {
        prize = prize ?? ((ClipDollData)Get<Main>().clipDollData[0]).name;
        Do("press startButton", "wait 0.5", "trigger enter dollDetect " + prize, "press jiaButton", "wait 4", "trigger enter dropDetect " + prize, "wait 5");
        return prize;
    }

    /// <summary>A tap that closes the prize card.</summary>
    protected static void CloseCard()
    {
        Do("mouse down 300 100", "mouse up 300 100", "wait 1");
    }
}
