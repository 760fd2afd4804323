// The host: does the Unity player's part. Start sets the player up and loads the garage;
// Run executes one typed command (click, down, up, drag, key, tilt, wait, show, quit), then one frame.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Host
{
    // set by the scene builders, so that a scene loaded by a command also gets its first frame (its Starts)
    static bool built;

    public static void Start(string prefsPath)
    {
        Engine.Reset();
        Application.identifier = "com.example.trafficracer";
        Application.companyName = "ExampleGames";
        PlayerPrefs.path = prefsPath;
        Engine.AddScene("Garage", Garage);
        Engine.AddScene("Road1", Race);
        Engine.AddScene("Road2", Race);
        AddResources();
        SceneManager.LoadScene(0);
        Engine.Frame();
        Engine.Frame();
    }

    // Runs one command line and one frame (two when it loads a scene); false once the game should end.
    public static bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return !Engine.quit;
        }
        if (w[0] == "quit")
        {
            return false;
        }
        try
        {
            built = false;
            Command(w);
            Engine.Frame();
            if (built)
            {
                Engine.Frame();
            }
        }
        catch (UsageException e)
        {
            Console.WriteLine(e.Message);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e);
        }
        return !Engine.quit;
    }

    static void Command(string[] w)
    {
        GameObject go;
        switch (w[0])
        {
            case "click":
            case "down":
            case "up":
                go = Find(w, w.Length > 2 ? (int)Num(w, 2) : 1);
                if (go == null)
                {
                    return;
                }
                if (w[0] != "up")
                {
                    Send<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData()));
                }
                if (w[0] != "down")
                {
                    Send<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData()));
                }
                if (w[0] == "click")
                {
                    Send<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData()));
                }
                break;
            case "drag":
                float dx = Num(w, 2);
                go = Find(w, 1);
                if (go != null)
                {
                    PointerEventData drag = new PointerEventData();
                    drag.delta = new Vector2(dx, 0f);
                    Send<IDragHandler>(go, h => h.OnDrag(drag));
                }
                break;
            case "key":
                KeyCode key;
                if (w.Length < 3 || !Enum.TryParse(w[1], out key) || (w[2] != "down" && w[2] != "up"))
                {
                    throw new UsageException("usage: key KEY down|up (KEY a KeyCode name)");
                }
                Engine.SetKey(key, w[2] == "down");
                break;
            case "tilt":
                Engine.acceleration = new Vector3(Num(w, 1), 0f, 0f);
                break;
            case "wait":
                for (int i = (int)Math.Round(Num(w, 1) * 60f); i > 0 && !Engine.quit; i--)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Show();
                break;
            default:
                throw new UsageException("unknown command: " + w[0]);
        }
    }

    // Prints the scene and what a player sees of its texts, buttons and images.
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject go in Engine.Objects().ToList())
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            Text text = go.GetComponent<Text>();
            Button button = go.GetComponent<Button>();
            Image image = go.GetComponent<Image>();
            if (go.name.StartsWith("txt") && text != null)
            {
                Console.WriteLine("text " + go.name + " = " + text.text);
            }
            else if (go.name.StartsWith("btn") && button != null)
            {
                Console.WriteLine("button " + go.name + (button.interactable ? "" : " (disabled)"));
            }
            else if (go.name.StartsWith("img") && image != null)
            {
                Sprite sprite = image.overrideSprite != null ? image.overrideSprite : image.sprite;
                Console.WriteLine("image " + go.name + " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)
                    + " sprite=" + (sprite != null ? sprite.name : "none"));
            }
            else if (go.tag == "Player" || go.tag == "AI" || go.name.StartsWith("RoadPiece"))
            {
                // where the cars and the road pieces are, as a player would see them move
                Console.WriteLine((go.name.StartsWith("Road") ? "road " : "car ") + go.name + " x="
                    + go.transform.position.x.ToString("0.#", CultureInfo.InvariantCulture)
                    + " z=" + go.transform.position.z.ToString("0.#", CultureInfo.InvariantCulture) + Colour(go));
            }
        }
    }

    // " colour=R,G,B" of the player's car body, or nothing for other objects.
    static string Colour(GameObject go)
    {
        LineCarControl control = go.GetComponent<LineCarControl>();
        if (control == null)
        {
            return "";
        }
        Color c = control.bodyMaterial.GetColor("_DiffuseColor");
        return " colour=" + string.Join(",", new[] { c.r, c.g, c.b }.Select(v => v.ToString("0.##", CultureInfo.InvariantCulture)));
    }

    // The n-th (from 1) active object named w[1], or null after saying there is none.
    static GameObject Find(string[] w, int n)
    {
        if (w.Length < 2)
        {
            throw new UsageException(w[0] + " needs an object name");
        }
        GameObject go = Engine.Objects().Where(o => o.name == w[1] && o.activeInHierarchy).Skip(n - 1).FirstOrDefault();
        if (go == null)
        {
            Console.WriteLine("no active object " + w[1] + (n > 1 ? " " + n : ""));
        }
        return go;
    }

    static float Num(string[] w, int i)
    {
        float f;
        if (w.Length <= i || !float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
        {
            throw new UsageException(w[0] + " needs a number as argument " + i);
        }
        return f;
    }

    // One pointer event to every handler on the object, only while it is active.
    static void Send<T>(GameObject go, Action<T> call)
    {
        if (!go.activeInHierarchy)
        {
            return;
        }
        foreach (T handler in go.GetComponents<T>())
        {
            call(handler);
        }
    }

    // A panel (a root is made inactive) with one child per name; btn… gets a Button and an Image,
    // txt… a Text, img… an Image, as the panel itself does by its own name.
    public static GameObject Panel(string name, Transform parent, string children = "")
    {
        GameObject go = new GameObject(name);
        if (parent == null)
        {
            go.SetActive(false);
        }
        else
        {
            go.transform.SetParent(parent, false);
        }
        if (name.StartsWith("btn"))
        {
            go.AddComponent<Image>();
            go.AddComponent<Button>();
        }
        else if (name.StartsWith("txt"))
        {
            go.AddComponent<Text>();
        }
        else if (name.StartsWith("img"))
        {
            go.AddComponent<Image>();
        }
        foreach (string child in children.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            Panel(child, go.transform);
        }
        return go;
    }

    // Sets a serialized field of any visibility, searching base types, as the editor would.
    public static void SetField(object target, string name, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo field = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (field != null)
            {
                field.SetValue(target, value);
                return;
            }
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    static T Get<T>(Transform parent, string child)
    {
        return parent.Find(child).GetComponent<T>();
    }

    // a mistyped command: its message is printed and the loop goes on
    class UsageException : Exception
    {
        public UsageException(string message) : base(message)
        {
        }
    }
}
