// Does Unity's part for the game's scripts: builds the launch and garage scenes in code, runs the
// frames and presses the buttons a player types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Garage
{
    /// <summary>
    /// Printed by Main when Press returns false; each word here matches a case in Press.
    /// </summary>
    public const string Commands = "commands: next, previous, select N, play, buy, back, move X Y Z, reset, wait S";
    /// <summary>
    /// Set by Build; Press, Screen and Shown read it, so they need Build first.
    /// </summary>
    public VehicleSelection selection;
    public Text title;

    /// <summary>
    /// The launch scene: GameId with the ads id its Inspector holds, and one frame.
    /// </summary>
    public static void Launch(string gameId)
    {
        Engine.NewScene();
        // The component only gets Awake and Start once a frame runs, so the save the tests check
        // for happens in the frame below.
        new GameObject().AddComponent<GameId>().gameid = gameId;
        Engine.RunFrame(0.02f);
    }

    /// <summary>
    /// The garage scene as its Unity scene holds it; no frame has run yet.
    /// </summary>
    public static Garage Build()
    {
        // Clearing the scene drops the launch scene's objects, but PlayerPrefs are static and keep
        // their keys.
        Engine.NewScene();
        Garage garage = new Garage();
        VehicleSelection selection = garage.selection = new GameObject().AddComponent<VehicleSelection>();
        // Screen writes "earning" straight before this text, so the leading space gives "earning
        // 0".
        selection.totalEarningTxt = Label(" 0");
        selection.vehiclePrice = Label("$0");
        selection.TotalXpTxt = Label(" 0");
        selection.playButton = Panel(true);
        selection.Lock = Panel(true);
        selection.BuyButton = Panel(true);
        selection.LoadingPanel = Panel(false);
        selection.insuficientCash = Panel(false);
        // Screen reads the buttons' own GameObjects to report Left and Right.
        selection.leftButton = Panel(false).AddComponent<Button>();
        selection.rightButton = Panel(true).AddComponent<Button>();
        // Left empty here; the tests expect five vehicles in it after the first frames. Until then
        // Shown is null and Screen throws.
        selection.Spawnablevehicle = new List<GameObject>();
        selection.spawnpoint = new GameObject().transform;
        selection.spawnpoint.position = new Vector3(0, 0, 10);
        selection.vehicleList = new GameObject[5];
        selection.Specifications = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            selection.vehicleList[i] = Panel(false);
            selection.vehicleList[i].AddComponent<DefaulPos>();
            selection.Specifications[i] = Panel(i == 0);
        }
        // Index i prices vehicle i: vehicle 4 shows "$4000".
        selection.vehiclesPrice = new[] { 0, 1000, 2000, 3000, 4000 };
        GameObject canvas = new GameObject();
        // The RectTransform replaces the canvas's default Transform.
        canvas.AddComponent<RectTransform>();
        garage.title = Label("GARAGE\nSELECT");
        garage.title.transform.SetParent(canvas.transform);
        garage.title.transform.localScale = new Vector3(2, 2, 1);
        garage.title.rectTransform.sizeDelta = new Vector2(300, 80);
        // The tests expect this to make one Text copy under the same parent with the same scale
        // and size.
        garage.title.gameObject.AddComponent<UnderLine>();
        return garage;
    }

    static GameObject Panel(bool shown)
    {
        GameObject panel = new GameObject();
        panel.SetActive(shown);
        return panel;
    }

    /// <summary>
    /// Adding a RectTransform replaces the default Transform, so rectTransform is not null and the
    /// sizeDelta at Build works.
    /// </summary>
    static Text Label(string text)
    {
        GameObject label = new GameObject();
        label.AddComponent<RectTransform>();
        Text component = label.AddComponent<Text>();
        component.text = text;
        return component;
    }

    /// <summary>
    /// Runs frames of 0.02 s for that much game time.
    /// </summary>
    public static void Run(float seconds)
    {
        // Frames are counted in steps of 0.02 s; RunFrame multiplies each step by Time.timeScale
        // when it advances game time.
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Engine.RunFrame(0.02f);
        }
    }

    /// <summary>
    /// Null when no vehicle is active, so move, reset and Screen then throw, and Main prints the
    /// message.
    /// </summary>
    public GameObject Shown => selection.Spawnablevehicle.Find(vehicle => vehicle.activeSelf);

    /// <summary>
    /// The copy that UnderLine makes of the title: the other Text under the title's parent.
    /// </summary>
    public Text Underline => Engine.objects.Select(o => o.GetComponent<Text>()).FirstOrDefault(t => t != null && t != title && t.transform.parent == title.transform.parent);

    /// <summary>
    /// Presses what a command line names; false for a line that is no command.
    /// </summary>
    public bool Press(string line)
    {
        // Empty words are dropped, so extra spaces are harmless; a blank line has no first word
        // and falls to the default case.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the first is parsed, so "next abc" throws a FormatException before the
        // switch is reached.
        float[] numbers = words.Skip(1).Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();
        switch (words.FirstOrDefault())
        {
            case "next": selection.NextVehicle(); break;
            case "previous": selection.PreviousVehicle(); break;
            // The cast truncates, so "select 2.9" picks vehicle 2.
            case "select": selection.SelectVehicle((int)numbers[0]); break;
            case "play": selection.PlayButton(); break;
            case "buy": selection.ShowDialogs(); break;
            case "back": selection.BAckToMainMenu(); break;
            case "move": Shown.transform.position = new Vector3(numbers[0], numbers[1], numbers[2]); break;
            case "reset": Shown.GetComponent<DefaulPos>().Vehical_RestPosition(); break;
            // The 0.1 s below runs as well, so "wait 2.5" runs 2.6 s.
            case "wait": Run(numbers[0]); break;
            default: return false;
        }
        // These frames let Update and any due Invokes run before Screen reads the state.
        Run(0.1f);
        return true;
    }

    public string Screen()
    {
        GameObject shown = Shown;
        Vector3 position = shown.transform.position;
        // Active panels are named in this fixed order, as in "Lock Buy Left Right
        // InsufficientCash".
        var panels = new (string name, GameObject panel)[] { ("Lock", selection.Lock), ("Buy", selection.BuyButton), ("Play", selection.playButton), ("Left", selection.leftButton.gameObject), ("Right", selection.rightButton.gameObject), ("Loading", selection.LoadingPanel), ("InsufficientCash", selection.insuficientCash) };
        return $"vehicle {selection.Spawnablevehicle.IndexOf(shown)} at ({position.x}, {position.y}, {position.z}) | price {selection.vehiclePrice.text} | earning{selection.totalEarningTxt.text} | xp{selection.TotalXpTxt.text}"
            + $" | shown: {string.Join(" ", panels.Where(p => p.panel.activeSelf).Select(p => p.name))} | scene: {SceneManager.lastRequested ?? "-"}";
    }

    public static void Main(string[] args)
    {
        // Each argument is saved as an integer key, as in "TotalEarning=5000"; one without "=" or
        // with no integer throws before any scene is built.
        foreach (string argument in args)
        {
            string[] pair = argument.Split('=');
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        }
        Launch("1234567");
        Console.WriteLine("GameId " + PlayerPrefs.GetString("GameId"));
        Garage garage = Build();
        Run(0.1f);
        // The line break is escaped so the title copy prints on one line.
        Console.WriteLine("underline " + garage.Underline.text.Replace("\n", "\\n"));
        Console.WriteLine(garage.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(garage.Press(line) ? garage.Screen() : Commands);
            }
            catch (Exception e)
            {
                // Unity logs what a button's handler throws and goes on with the next frame.
                Console.WriteLine(e.GetBaseException().Message);
            }
        }
    }
}
