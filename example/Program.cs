// The host's part of Unity that the stand-in leaves: the scenes built in code, and frames played from typed input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Last screen line printed; Frame compares each new line against it, so frames that change
    /// nothing print nothing.
    /// </summary>
    static string Shown;

    public static void Main()
    {
        // Builders must be registered before the first load, because SceneManager.Load looks the
        // path up in Scenes and a missing key throws.
        Register();
        Open("Scenes/MainMenu");
        string line;
        // Quitted is tested before ReadLine, so no further line is read once a frame quits; end of
        // input (null) also ends the loop.
        while (!Application.Quitted && (line = Console.ReadLine()) != null)
        {
            Play(line);
        }
        PlayerPrefs.Save();
    }

    public static void Open(string path)
    {
        // Clearing first means the loading frame below runs no Update of the old scene. LoadScene
        // only records the path, and the scene is built and started at the end of that frame,
        // which also advances Time.time by 0.1.
        GameObject.All.Clear();
        SceneManager.LoadScene(path);
        Frame();
    }

    public static void Play(string line)
    {
        // A line holding one integer plays that many idle frames, e.g. "5". Any other line is a
        // single frame of input, e.g. "MoveY=1 AButt" sets the MoveY axis to 1 and releases AButt
        // in the same frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames;
        if (words.Length == 1 && int.TryParse(words[0], out frames))
        {
            for (int i = 0; i < frames && !Application.Quitted; i++)
            {
                Frame();
            }
            return;
        }
        foreach (string w in words)
        {
            string[] axis = w.Split('=');
            // Only a word with exactly one '=' is an axis, and float.Parse throws on a non-number;
            // a word like "a=b=c" goes to the button branch.
            if (axis.Length == 2)
            {
                Input.Axes[axis[0]] = float.Parse(axis[1]);
            }
            else
            {
                Input.Released.Add(w);
            }
        }
        // Frame clears both input sets afterwards, so an axis or button lasts exactly one frame
        // and held input must be repeated line by line.
        Frame();
    }

    static void Frame()
    {
        // Every frame is 0.1 seconds long, so "10" advances one second.
        Engine.Frame(0.1f);
        Input.Released.Clear();
        Input.Axes.Clear();
        string screen = SceneManager.GetActiveScene().name;
        // Lists each active object: position for anything with a CharacterController or
        // NavMeshAgent, text and alpha for a Text, and value for a Scrollbar; e.g. "MainWorld |
        // Player (0, 0, 2)".
        foreach (GameObject g in GameObject.All.Where(g => g.activeInHierarchy))
        {
            Vector3 p = g.transform.position;
            Text t = g.GetComponent<Text>();
            Scrollbar s = g.GetComponent<Scrollbar>();
            if (g.GetComponent<CharacterController>() != null || g.GetComponent<NavMeshAgent>() != null)
            {
                screen += $" | {g.name} ({p.x:0.#}, {p.y:0.#}, {p.z:0.#})";
            }
            if (t != null)
            {
                screen += $" | \"{t.text}\" alpha {t.color.a:0.##}";
            }
            if (s != null)
            {
                screen += $" | {g.name} {s.value:0.##}";
            }
        }
        if (screen != Shown)
        {
            Console.WriteLine(Shown = screen);
        }
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            g.transform.parent = parent.transform;
        }
        g.transform.position = new Vector3(x, 0, z);
        return g;
    }

    static Text Words(string name, GameObject parent, string text)
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject Trigger(GameObject g, float radius, int state, string destination)
    {
        SphereCollider c = g.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = true;
        PlayerHit h = g.AddComponent<PlayerHit>();
        h.PlayerHitState = state;
        h.Destination = destination;
        return g;
    }

    static PlayerControls Player(bool inMainArea)
    {
        GameObject g = Obj("Player");
        g.tag = "Player";
        g.AddComponent<CharacterController>();
        PlayerControls p = g.AddComponent<PlayerControls>();
        p.IsInMainArea = inMainArea;
        p.TalkingLoc = Obj("TalkBox");
        // The talk box starts hidden. Its TalkText is added as child 0, which the MainWorld
        // builder fetches by index for the coach.
        p.TalkingLoc.SetActive(false);
        Words("TalkText", p.TalkingLoc, "");
        return p;
    }

    public static void Register()
    {
        // Each key is a full path, and SceneManager.Load names the scene after the last '/', so
        // "Scenes/MainWorld" becomes "MainWorld". Calling Register again just overwrites the same
        // entries.
        SceneManager.Scenes["Scenes/MainMenu"] = () => Obj("Menu").AddComponent<MainMenu>();
        SceneManager.Scenes["Scenes/MainWorld"] = () =>
        {
            PlayerControls p = Player(true);
            NPCLogic coach = Obj("Coach").AddComponent<NPCLogic>();
            coach.Player = p.gameObject;
            coach.TextDisObj = p.TalkingLoc.transform.GetChild(0).gameObject;
            coach.Lines = new[] { "Hey champ, back in shape?", "The Plaid Crew is out there looking for a fight.", "Beat them, then take the exit east." };
            coach.UseHasHappened = true;
            // "MetCoach" is also the ThingString of the Story object below, tying the coach's key
            // to which of Fence and Exit is shown.
            coach.HappendString = "MetCoach";
            Obj("CoachBody", coach.gameObject, 0, 6).AddComponent<NavMeshAgent>();
            GameObject route = Obj("Route", coach.gameObject);
            Obj("Waypoint1", route, 0, 6);
            Obj("Waypoint2", route, 6, 6);
            GameObject brawler = Obj("Brawler", null, 0, 40);
            brawler.AddComponent<EnemyNav>();
            // BrawlerBody carries both the radius-8 trigger (state 0, no destination) and the
            // NavMeshAgent, so the trigger's centre moves with the agent.
            Trigger(Obj("BrawlerBody", brawler, 0, 40), 8, 0, null).AddComponent<NavMeshAgent>();
            Trigger(Obj("GymDoor", null, -10, 0), 2, 2, "Scenes/Gym");
            HasHappened h = Obj("Story").AddComponent<HasHappened>();
            h.ThingString = "MetCoach";
            h.NotHappend = Obj("Fence");
            h.HasHappend = Trigger(Obj("Exit", null, 10, 0), 2, 1, "Scenes/EndScreen");
        };
        SceneManager.Scenes["Scenes/Gym"] = () =>
        {
            Player(false);
            Trigger(Obj("GymExit", null, 0, -6), 2, 1, "Scenes/MainWorld");
        };
        SceneManager.Scenes["Scenes/BattleArea"] = () =>
        {
            Combat c = Obj("Ring").AddComponent<Combat>();
            c.EHealthDis = Obj("EnemyHealth").AddComponent<Scrollbar>();
            c.PHealthDis = Obj("PlayerHealth").AddComponent<Scrollbar>();
            c.Displayers = Obj("Displayers");
            c.TrashTalkDis = Words("TrashTalk", c.Displayers, "");
            Obj("Enemy", Obj("Fighters", c.gameObject)).AddComponent<Animator>();
        };
        SceneManager.Scenes["Scenes/EndScreen"] = () =>
        {
            EndScreen e = Obj("End").AddComponent<EndScreen>();
            e.GapTime = 6;
            e.T1 = Words("T1", null, "The Plaid Crew is beaten.");
            // Each alpha is 0 before its span and 1 after it: T1 rises over 0–1, T2 over 1–2 and
            // T3 over 2–3; e.g. T2Alpha.Evaluate(1.5) is 0.5.
            e.T1Alpha = AnimationCurve.Linear(0, 0, 1, 1);
            e.T2 = Words("T2", null, "Thanks for playing!");
            e.T2Alpha = AnimationCurve.Linear(1, 0, 2, 1);
            e.T3 = Words("T3", null, "The End");
            e.T3Alpha = AnimationCurve.Linear(2, 0, 3, 1);
            e.T1.color = e.T2.color = e.T3.color = new Color(1, 1, 1, 0);
        };
    }
}
