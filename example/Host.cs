// The host's part, in place of the Unity editor and the scenes: builds each scene, runs the frames and
// turns typed commands into clicks and button presses.
using System;
using System.Linq;
using UnityEngine;

public static class Host
{
    // The card prefabs, one a value from 0 to 11, tagged with it. The art is a blank placeholder.
    static readonly Transform[] cards = Enumerable.Range(0, 12).Select(Card).ToArray();

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Launch");
        for (string line; (line = Console.ReadLine()) != null;)
            Do(line);
    }

    // Registers the scenes, builds the named one and runs its first frame.
    public static void Start(string scene)
    {
        Engine.Scenes["Launch"] = () => new GameObject("checkTuto").AddComponent<checkTuto>();
        Engine.Scenes["Tuto"] = () =>
        {
            var tutorial = new GameObject("MoreCardsTuto");
            tutorial.AddComponent<Collider2D>().size = new Vector2(1000, 1000);
            tutorial.AddComponent<MoreCardsTuto>().doo = Hidden("doo");
        };
        Board("SampleScene", typeof(SpawnEngine));
        Board("Challenge1", typeof(SpawnEngine1), typeof(Challenge1));
        Board("Challenge2", typeof(SpawnEngine1), typeof(Challenge2));
        Board("Challenge3", typeof(SpawnEngine1), typeof(Challenge3));
        Board("Challenge4", typeof(SpawnEngine1), typeof(Challenge4));
        Board("Challenge5", typeof(SpawnEngine1));
        Engine.Load(scene);
        Engine.Frame();
    }

    public static void Do(string line)
    {
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case "click":
                Engine.Press(Number(word[1]), Number(word[2]));
                break;
            case "wait":
                Engine.Run(Number(word[1]));
                break;
            case "spawn":
                var spawner = GameObject.Find("SpawnEngine");
                spawner?.GetComponent<SpawnEngine>()?.Spawn();
                spawner?.GetComponent<SpawnEngine1>()?.Spawn();
                Engine.Frame();
                break;
            case "restart":
                GameObject.Find("ClickEngine")?.GetComponent<ClickEngine>().restartButton();
                Engine.Frame();
                break;
            case "show":
                Show(null, "");
                break;
            default:
                Console.WriteLine("commands: click X Y, wait S, spawn, restart, show");
                break;
        }
    }

    static float Number(string text) => float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

    // One line an active object: name, tag, x y z and colour, its children below it.
    static void Show(Transform parent, string indent)
    {
        foreach (var o in Engine.Objects.Where(o => o.transform.parent == parent).ToList())
        {
            var p = o.transform.position;
            Console.WriteLine(FormattableString.Invariant($"{indent}{o.name} {o.tag} {p.x:0.00} {p.y:0.00} {p.z:0.00} {o.GetComponent<SpriteRenderer>()?.color}").TrimEnd());
            Show(o.transform, indent + "  ");
        }
    }

    // The main and challenge boards: the spawner's scripts stand on the object named SpawnEngine.
    static void Board(string name, params Type[] spawner) => Engine.Scenes[name] = () =>
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        var spawn = new GameObject("SpawnEngine");
        foreach (var type in spawner)
            spawn.AddComponent(type);
        spawn.GetComponent<SpawnEngine>()?.objectList = cards;
        spawn.GetComponent<SpawnEngine1>()?.objectList = cards;
        var click = new GameObject("ClickEngine");
        click.AddComponent<AudioSource>();
        var engine = click.AddComponent<ClickEngine>();
        engine.impact = new AudioClip { name = "impact" };
        engine.good = new AudioClip { name = "good" };
        engine.levelUpText = Hidden("levelUpText");
        engine.goText = Hidden("goText");
    };

    static GameObject Hidden(string name)
    {
        var o = new GameObject(name);
        o.SetActive(false);
        return o;
    }

    static Transform Card(int value)
    {
        var card = new GameObject("card" + value, inScene: false) { tag = value.ToString() };
        card.AddComponent<SpriteRenderer>();
        card.AddComponent<Collider2D>().size = new Vector2(0.6f, 0.9f);
        card.AddComponent<DownEngine>();
        return card.transform;
    }
}
