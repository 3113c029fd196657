// The game's scene, built in code as the Unity editor wires it: a GameObject per controller, a plain object for each
// field the editor fills, the card and bet prefabs, the inspector values and the roster of characters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the controllers once per load, wires their public fields by reflection, and lets a caller
/// read the screen as text and press handlers by name. Get, Look and Press read what Build fills,
/// so Load must run first.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Build fills this in controllerTypes order with one component of each type, each on its own
    /// GameObject. Get and Press search it in that order.
    /// </summary>
    public static List<MonoBehaviour> controllers = new List<MonoBehaviour>();

    /// <summary>
    /// Any public field of one of these fourteen types is wired to the single instance Build makes,
    /// so all controllers share the same objects.
    /// </summary>
    static readonly Type[] controllerTypes =
    {
        typeof(GameController), typeof(PlayerController), typeof(CardController), typeof(BettingController),
        typeof(BettingUIController), typeof(DealingUIController), typeof(AIController), typeof(OddsDict),
        typeof(OutCalculator), typeof(AudioController), typeof(OptionsController), typeof(MainMenuController),
        typeof(HowToPlayController), typeof(PlayerSelectController)
    };

    /// <summary>
    /// Only public fields of exactly these types get an object from Make. Fields of other types,
    /// such as numbers and colours, keep their defaults unless Build sets them later.
    /// </summary>
    static readonly Type[] madeTypes =
    {
        typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(Transform), typeof(GameObject),
        typeof(Sprite), typeof(AudioSource), typeof(CardPrefabScript)
    };

    // Objects that stand inside a screen or panel, and show only with it.
    static readonly Dictionary<string, string[]> panels = new Dictionary<string, string[]>
    {
        ["DealingUIController.WinningInfoPanel"] = new[] { "DealingUIController.winnerIsText", "DealingUIController.winningHandText",
            "DealingUIController.card1", "DealingUIController.card2", "DealingUIController.card3", "DealingUIController.card4",
            "DealingUIController.card5", "DealingUIController.cardsBg", "DealingUIController.handTextBg" },
        ["BettingUIController.sliderWindow"] = new[] { "BettingUIController.slider", "BettingUIController.amount",
            "BettingUIController.minBet", "BettingUIController.maxBet", "BettingUIController.allInButton",
            "BettingUIController.potButton", "BettingUIController.thirdButton", "BettingUIController.minButton" },
        ["BettingUIController.winnerScreen"] = new[] { "BettingUIController.gameOverText", "BettingUIController.winnerText",
            "BettingUIController.winnerFace" },
        ["BettingUIController.loserScreen"] = new[] { "BettingUIController.loserFace" },
        ["MainMenuController.playerSelectMenu"] = typeof(PlayerSelectController).GetFields()
            .Where(f => f.Name.StartsWith("character")).Select(f => "PlayerSelectController." + f.Name).ToArray()
    };

    /// <summary>
    /// Each key here must also be a key of made. Build switches these off after nesting the panels,
    /// and Look lists the ones that are on again as the screens shown.
    /// </summary>
    static readonly string[] hiddenAtStart =
    {
        "DealingUIController.WinningInfoPanel", "BettingUIController.sliderWindow", "BettingUIController.winnerScreen",
        "BettingUIController.loserScreen", "MainMenuController.playerSelectMenu", "HowToPlayController.howToPlayScreen"
    };

    /// <summary>
    /// Eight characters, each added as a Player to PlayerController.allPlayers at the end of Build.
    /// The select menu has eight face slots and eight name slots to match.
    /// </summary>
    static readonly (string name, string nickname, string homeTown, int age)[] roster =
    {
        ("Sam", "the Shark", "Reno", 34), ("Rosa", "Queen of Hearts", "Seville", 29), ("Hank", "Tex", "Amarillo", 61),
        ("Mei", "the Calculator", "Macau", 41), ("Olly", "All-In Olly", "Leeds", 23), ("Greta", "Ice", "Oslo", 38),
        ("Vic", "the Bluffer", "Las Vegas", 52), ("Nina", "Lady Luck", "Monaco", 45)
    };

    // Where the scene's button for a handler stands: it can be pressed only while it is shown.
    static readonly Dictionary<string, string> buttonOf = new Dictionary<string, string>
    {
        ["CheckButton"] = "BettingUIController.checkButton", ["CallButton"] = "BettingUIController.callButton",
        ["FoldButton"] = "BettingUIController.foldButton", ["RaiseButton"] = "BettingUIController.raiseButton",
        ["TurnSliderOn"] = "BettingUIController.raiseButton", ["BetSliderAllInButton"] = "BettingUIController.allInButton",
        ["BetSliderPotButton"] = "BettingUIController.potButton", ["BetSliderThirdPotButton"] = "BettingUIController.thirdButton",
        ["BetSliderMinBetButton"] = "BettingUIController.minButton", ["BetSliderOKButton"] = "BettingUIController.sliderWindow",
        ["BetSliderBackButton"] = "BettingUIController.sliderWindow", ["WinnerInfoPanelNewRoundButton"] = "DealingUIController.WinningInfoPanel",
        ["AllInWinnerInfoPanelNewRoundButton"] = "DealingUIController.allInWinningInfoPanel"
    };

    /// <summary>
    /// Maps "ControllerType.field" to the object given to that field. Because the key names the
    /// controller, no two controllers share an object except through the two prefab keys that Build
    /// seeds first.
    /// </summary>
    static Dictionary<string, object> made;
    /// <summary>
    /// The world position of each non-sprite made object just after the build. Look and PlaceAt
    /// compare against it to tell what has moved and which objects still stand where they began.
    /// </summary>
    static Dictionary<Transform, Vector3> home;
    /// <summary>
    /// Counts the made objects that got a GameObject and gives each one a distinct x in Make. Build
    /// resets it, so a rebuild lays objects out the same way.
    /// </summary>
    static int placed;

    /// <summary>
    /// Hands Build to the scene manager as its builder, then loads scene 0.
    /// </summary>
    public static void Load()
    {
        SceneManager.sceneBuilder = Build;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Returns the first controller of type T. LINQ First throws when none matches, so this works
    /// only after Build.
    /// </summary>
    public static T Get<T>()
    {
        return controllers.OfType<T>().First();
    }

    /// <summary>
    /// The steps run in a fixed order: prefabs, controllers, wiring, panel nesting, hiding,
    /// recording home positions, inspector values, roster. Nesting needs every made object to
    /// exist, and home is taken after the panels move so later moves are measured from the built
    /// layout.
    /// </summary>
    static void Build()
    {
        placed = 0;
        controllers.Clear();
        made = new Dictionary<string, object>();

        // The inactive holder keeps both templates out of the active hierarchy. FindObjectsOfType
        // in Look and the activeInHierarchy checks therefore skip them.
        GameObject prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        GameObject card = new GameObject("card");
        card.transform.SetParent(prefabs.transform, false);
        CardPrefabScript cardScript = card.AddComponent<CardPrefabScript>();
        cardScript.suit = Child(card, "suit").AddComponent<Image>();
        cardScript.number = Child(card, "number").AddComponent<Text>();
        cardScript.cardBack = Child(card, "cardBack");
        GameObject bet = new GameObject("bet");
        bet.transform.SetParent(prefabs.transform, false);
        Child(bet, "chip").AddComponent<Image>();
        Child(bet, "amount").AddComponent<Text>();
        // Seeding these two keys makes the wiring loop give the templates to the prefab fields
        // instead of making new objects.
        made["DealingUIController.cardPrefab"] = card;
        made["BettingController.bet"] = bet;

        foreach (Type type in controllerTypes)
        {
            // Every field still holds its default here. Wiring runs only after all controllers
            // exist, so a controller field can point at any of them.
            controllers.Add((MonoBehaviour)Add(new GameObject(type.Name), type));
        }
        foreach (MonoBehaviour controller in controllers)
        {
            foreach (FieldInfo field in controller.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                string key = controller.GetType().Name + "." + field.Name;
                if (controllerTypes.Contains(field.FieldType))
                {
                    field.SetValue(controller, controllers.First(c => c.GetType() == field.FieldType));
                }
                else if (field.GetValue(controller) == null && (field.FieldType.IsArray || field.FieldType.Name == "List`1"))
                {
                    // Only null arrays and lists get an empty one, of length or capacity 0. A list
                    // the class already creates, such as GameController.currentPlayers, is kept.
                    field.SetValue(controller, Activator.CreateInstance(field.FieldType, 0));
                }
                else if (madeTypes.Contains(field.FieldType))
                {
                    // Each key is made once; the two prefab keys are already present and are
                    // skipped.
                    if (!made.ContainsKey(key))
                    {
                        made[key] = Make(field.FieldType, field.Name, card);
                    }
                    field.SetValue(controller, made[key]);
                }
            }
        }
        foreach (KeyValuePair<string, string[]> panel in panels)
        {
            foreach (string key in panel.Value)
            {
                // A panel member may be stored as a GameObject or as a component; either way its
                // wrapper parent is moved, not the object itself.
                Transform own = made[key] is Component c ? c.transform : ((GameObject)made[key]).transform;
                // Passing true keeps the world position, so the member stays where Make put it but
                // now switches on and off with the panel. Its wrapper now has a parent, so Look's
                // on-screen list skips it.
                own.parent.SetParent(Transform(made[panel.Key]), true);
            }
        }
        foreach (string key in hiddenAtStart)
        {
            // This runs after nesting, so the members of a hidden panel are inactive in the
            // hierarchy too.
            Transform(made[key]).gameObject.SetActive(false);
        }
        // The menu's options panel and the all-in panel go off screen to where the game's options panel and the winner panel start.
        Transform(made["OptionsController.mMOptionsPanel"]).position = Transform(made["OptionsController.optionsPanel"]).position;
        Transform(made["DealingUIController.allInWinningInfoPanel"]).position = Transform(made["DealingUIController.WinningInfoPanel"]).position;
        // Sprites have no transform and are left out.
        home = made.Values.Where(m => !(m is Sprite)).Select(Transform).ToDictionary(t => t, t => t.position);

        BettingUIController buic = Get<BettingUIController>();
        // These are values the inspector would set. The six timers start empty and the four action
        // buttons start not interactable.
        buic.countdownAmt = 30;
        foreach (Image timer in new[] { buic.youTimer, buic.opp1Timer, buic.opp2Timer, buic.opp3Timer, buic.opp4Timer, buic.opp5Timer })
        {
            timer.fillAmount = 0;
        }
        foreach (Button b in new[] { buic.checkButton, buic.raiseButton, buic.callButton, buic.foldButton })
        {
            b.interactable = false;
        }
        BettingController bc = Get<BettingController>();
        bc.originalColour = Color.white;
        bc.activeColour = new Color(1, 0.8f, 0, 1);
        bc.foldColour = new Color(1, 1, 1, 0.4f);
        bc.originalFoldColour = Color.white;
        Get<AudioController>().music.volume = 0.6f;

        PlayerController pc = Get<PlayerController>();
        foreach (var character in roster)
        {
            // Each Player is a component on its own GameObject, with a bare named Sprite as its
            // face and empty card lists.
            Player p = new GameObject(character.name).AddComponent<Player>();
            p.playerName = character.name;
            p.nickname = character.nickname;
            p.homeTown = character.homeTown;
            p.age = character.age;
            p.face = new Sprite { name = character.name + "'s face" };
            p.cards = new List<CardData>();
            p.cardsinBestHand = new List<CardData>();
            pc.allPlayers.Add(p);
        }
    }

    /// <summary>
    /// Passing false keeps the local position at zero, so the child sits exactly on its parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>
    /// Calls AddComponent&lt;T&gt; through reflection, because the type is known only at run time.
    /// </summary>
    static Component Add(GameObject go, Type type)
    {
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }

    /// <summary>
    /// Made values are GameObjects or components; a Sprite would fail the cast.
    /// </summary>
    static Transform Transform(object made)
    {
        return made is GameObject go ? go.transform : ((Component)made).transform;
    }

    // Each object inside a parent of its own, each at a position of its own.
    static object Make(Type type, string name, GameObject card)
    {
        // Sprites get no GameObject and do not advance placed.
        if (type == typeof(Sprite))
        {
            return new Sprite { name = name };
        }
        placed++;
        GameObject parent = new GameObject(name + " parent");
        // For example, the third object made gets a wrapper at (30, 0, 0) and itself stands at
        // (30, 5, 0). These distinct x values let PlaceAt tell places apart by position alone.
        parent.transform.position = new Vector3(placed * 10, 0, 0);
        // CardPrefabScript fields get a copy of the card template, with its suit, number and back.
        // The next line renames it so Label does not treat it as a "(Clone)".
        GameObject go = type == typeof(CardPrefabScript) ? Object.Instantiate(card, parent.transform) : Child(parent, name);
        go.name = name;
        go.transform.position = new Vector3(placed * 10, 5, 0);
        if (type == typeof(GameObject))
        {
            return go;
        }
        if (type == typeof(Transform))
        {
            return go.transform;
        }
        // GameObject and Transform fields return earlier with the object itself. Every other type
        // gets a new component of the field's type.
        return type == typeof(CardPrefabScript) ? go.GetComponent<CardPrefabScript>() : Add(go, type);
    }

    // What a player sees: the texts, the cards and their places, the buttons that can be pressed, the screens shown
    // and what the game has moved onto a place of the scene.
    public static string Look()
    {
        // Builds one line per non-empty text, then one line each for cards, buttons, screens and
        // moved objects, in that order.
        StringBuilder screen = new StringBuilder();
        // Texts inside a card are skipped here and reported with their card below.
        foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.text != "" && !InCard(t.transform)))
        {
            screen.AppendLine(Label(text.transform) + ": " + text.text.Replace("\n", " "));
        }
        // A card is named by the unmoved object it stands on, or else by its own name. It reads
        // "face down" while its back is active, otherwise as its number text and suit sprite name.
        IEnumerable<string> cards = Object.FindObjectsOfType<CardPrefabScript>()
            .Select(c => (PlaceAt(c.transform, c.transform.position) ?? c.name) + " " + (c.cardBack.activeSelf ? "face down" : c.number.text + " " + c.suit.sprite?.name));
        screen.AppendLine("cards: " + string.Join(", ", cards));
        IEnumerable<string> buttons = Object.FindObjectsOfType<Button>().Where(b => b.interactable).Select(b => b.name);
        screen.AppendLine("buttons: " + string.Join(", ", buttons));
        IEnumerable<string> screens = hiddenAtStart.Where(Shown);
        // Only the part after the dot is printed, for example "sliderWindow".
        screen.AppendLine("screens: " + string.Join(", ", screens.Select(key => key.Split('.')[1])));
        // What the game moves, itself or through its parent; what stands inside a panel moves with the panel.
        List<string> onScreen = new List<string>();
        // Only active objects whose wrapper is top-level and that differ from their home position
        // are checked.
        foreach (Transform t in home.Keys.Where(t => t.gameObject.activeInHierarchy && t.parent.parent == null && !t.position.Equals(home[t])))
        {
            // The object's own position is tried first, then its wrapper's, so something moved
            // through its parent is still placed. Moves that land on no place are left out.
            string place = PlaceAt(t, t.position) ?? PlaceAt(t, t.parent.position);
            if (place != null)
            {
                onScreen.Add(t.name + " at " + place);
            }
        }
        screen.AppendLine("on screen: " + string.Join(", ", onScreen));
        return screen.ToString();
    }

    // The object of the scene that stands at its own starting position there: a place the game moves things onto.
    static string PlaceAt(Transform self, Vector3 position)
    {
        // A place must be active, must not be self, and must stand both at the position and at its
        // own home, so a place that has itself moved no longer counts. Returns null when nothing
        // matches.
        return home.Keys.FirstOrDefault(p => p != self && p.gameObject.activeInHierarchy && p.position.Equals(position) && home[p].Equals(position))?.name;
    }

    // Shown while active; the all-in panel, which is never switched off, while it stands on screen.
    static bool Shown(string key)
    {
        Transform t = Transform(made[key]);
        // For a Button key, being active is not enough: it must also be interactable, so a
        // disabled action button counts as not shown.
        return t.gameObject.activeInHierarchy && (!(made[key] is Button button) || button.interactable)
            && (key != "DealingUIController.allInWinningInfoPanel" || t.position.Equals(Get<DealingUIController>().winningInfoPanelOnscreenPos.position));
    }

    static bool InCard(Transform t)
    {
        // Walks up through the parents; reaching past the root gives false.
        return t != null && (t.GetComponent<CardPrefabScript>() != null || InCard(t.parent));
    }

    // A text inside a copy of a prefab is named after the place that the copy stands at.
    static string Label(Transform t)
    {
        // Copies the game makes keep "(Clone)", while Make renames its own copies. For example, a
        // text in a copy placed under an object named "seat" is labelled "seat".
        for (Transform up = t; up != null; up = up.parent)
        {
            if (up.name.EndsWith("(Clone)"))
            {
                return up.parent.name;
            }
        }
        return t.name;
    }

    // A button's OnClick: the public handler of that name, with its number if it takes one.
    public static string Press(string handler, params int[] numbers)
    {
        // Handlers listed in buttonOf are refused while their button or panel is not shown.
        // Others, such as ChoosePlayerButton, are always tried.
        if (buttonOf.TryGetValue(handler, out string key) && !Shown(key))
        {
            return handler + " can't be pressed now";
        }
        foreach (MonoBehaviour controller in controllers)
        {
            MethodInfo method = controller.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public);
            // The first controller in controllerTypes order with a public void method of this name
            // and as many parameters as numbers wins. For example, Press("ChoosePlayerButton", 2)
            // calls PlayerSelectController.ChoosePlayerButton(2).
            if (method != null && method.ReturnType == typeof(void) && method.GetParameters().Length == numbers.Length)
            {
                try
                {
                    method.Invoke(controller, numbers.Cast<object>().ToArray());
                }
                catch (TargetInvocationException e)
                {
                    // Reflection wraps exceptions thrown by the handler; the inner message is
                    // returned instead of thrown.
                    return "error: " + e.InnerException.Message;
                }
                // An empty result means the handler ran.
                return "";
            }
        }
        return "no button calls " + handler;
    }
}
