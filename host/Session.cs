// One run of the game in this console host: it starts the scene and carries out the host's commands,
// doing Unity's part (frames, touches, messages, physics reports, application pause).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Session
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public Session(string prefsFile, SystemLanguage language)
    {
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        Application.systemLanguage = language;
        Engine.RegisterScene(GameScene.Name, GameScene.Build);
        Engine.LoadScene(GameScene.Name);
        Engine.Frame();
    }

    public PlayerController Player => GameObject.Find("Player").GetComponent<PlayerController>();

    /// <summary>Carries out one command line; false once the game has quit.</summary>
    public bool Run(string line)
    {
        string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return !Engine.QuitRequested;
        float F(int i) => float.Parse(w[i], Inv);
        switch (w[0])
        {
            case "frames": Frames((int)F(1)); break;
            case "wait": Frames((int)Math.Round(F(1) * 60)); break;
            case "down": Input.Press(F(1), F(2)); Frames(1); break;
            case "move": Input.Drag(F(1), F(2)); Frames(1); break;
            case "up": Input.Release(); Frames(1); break;
            case "tap": Input.Press(F(1), F(2)); Frames(1); Input.Release(); Frames(1); break;
            case "send":
                // A purchase is granted by the store alone, never by a typed message.
                if (w[2] == "BuySuccess") throw new ArgumentException("purchases come from the store");
                Find(w[1]).SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                break;
            case "trigger":
            case "collide":
                GameObject target = Find(w[1]), other = Other(w[2], target);
                if (w[0] == "trigger") target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
                else target.SendMessage("OnCollisionEnter2D", new Collision2D(other, new ContactPoint2D(other.transform.position)));
                break;
            case "pause": Engine.Broadcast("OnApplicationPause", true); break;
            case "resume": Engine.Broadcast("OnApplicationPause", false); break;
            case "show": Console.Write(Show()); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
        return !Engine.QuitRequested;
    }

    void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
    }

    /// <summary>A scene object by name, else the first one with that tag.</summary>
    static GameObject Find(string name) =>
        GameObject.Find(name) ?? GameObject.FindGameObjectsWithTag(name).FirstOrDefault() ?? throw new ArgumentException("no object " + name);

    /// <summary>The other side of a physics report: a scene object with the tag, else one made from the scene's prefab.</summary>
    static GameObject Other(string tag, GameObject near)
    {
        GameObject other = GameObject.FindGameObjectsWithTag(tag).FirstOrDefault();
        if (other != null) return other;
        other = GameScene.Prefabs.TryGetValue(tag, out GameObject prefab)
            ? UnityEngine.Object.Instantiate(prefab)
            : new GameObject(tag, typeof(Collider2D), typeof(Rigidbody2D)) { tag = tag };
        other.transform.position = near.transform.position;
        return other;
    }

    /// <summary>What a player would see: the state, the open panels, the labels, and the balls and coins in play.</summary>
    public string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("state: " + Player.status);
        s.AppendLine("panels: " + string.Join(", ", GameScene.Panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.transform is RectTransform))
        {
            Text text = go.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text)) s.AppendLine("  " + go.name + ": " + text.text);
        }
        string Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length.ToString(Inv);
        s.AppendLine($"balls: s={Count("Ball_s")} m={Count("Ball_m")} l={Count("Ball_l")} xl={Count("Ball_xl")}  coins in play: {Count("Coin_y")}  projectiles: {Count("Fire")}");
        s.AppendLine("launcher x: " + Player.transform.position.x.ToString("F2", Inv));
        return s.ToString();
    }
}
