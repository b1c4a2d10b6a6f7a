// The host's part: starts the scene and turns each command line into what Unity would deliver, a
// button tap, a drag, a contact in the physics step or frames of time.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

public static class Host
{
    /// <summary>Loads the scene and runs its first frame.</summary>
    public static void Start()
    {
        Engine.LoadScene(Scene.Build);
        Engine.Step();
    }

    /// <summary>
    /// Runs one command: tap Type.Method [numbers], wait seconds, drag screenX, pass, hit tag or look.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "tap" when words.Length > 1:
                Tap(words[1], words.Skip(2).Select(Number).ToArray());
                break;
            case "wait" when words.Length == 2:
                for (int i = (int)Math.Round(Number(words[1]) / Engine.FrameTime); i > 0; i--)
                {
                    Engine.Step();
                }
                break;
            case "drag" when words.Length == 2:
                Drag((float)Number(words[1]));
                break;
            case "pass":
                Touch("Score", true);
                break;
            case "hit" when words.Length == 2:
                Touch(words[1], false);
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("Unknown command: " + line.Trim());
                break;
        }
    }

    static double Number(string word) => double.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>One frame with the input given; if it loaded the scene again, the new scene's first frame too.</summary>
    static void Frame(Action input)
    {
        UIController canvas = UnityEngine.Object.FindObjectOfType<UIController>();
        Engine.Step(input);
        if (!canvas)
        {
            Engine.Step();
        }
    }

    static void Tap(string button, double[] numbers)
    {
        string[] parts = button.Split('.');
        Type type = typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0]);
        UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectsOfType(type, true).FirstOrDefault();
        MethodInfo method = type?.GetMethods().FirstOrDefault(m => m.Name == parts.Last() && m.GetParameters().Length == numbers.Length);
        if (target == null || method == null || parts.Length != 2)
        {
            Console.WriteLine("Unknown button: " + button);
            return;
        }
        object[] arguments = method.GetParameters().Select((p, i) => Convert.ChangeType(numbers[i], p.ParameterType)).ToArray();
        Frame(() =>
        {
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        });
    }

    static void Drag(float screenX)
    {
        GameObject ball = UnityEngine.Object.FindObjectOfType<TicketDragHandler>().gameObject;
        Frame(() =>
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(ball.transform.position);
            ball.SendMessage("OnMouseDown");
            Input.mousePosition = new Vector3(screenX, Input.mousePosition.y, 0f);
            ball.SendMessage("OnMouseDrag");
        });
    }

    /// <summary>The ball meets the next collider ahead with that tag: a trigger is entered then left, anything else hit.</summary>
    static void Touch(string tag, bool trigger)
    {
        GameObject ball = UnityEngine.Object.FindObjectOfType<Cube_Controller>().gameObject;
        Collider other = UnityEngine.Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
            .Where(c => c.gameObject.tag == tag && c.transform.position.x <= ball.transform.position.x)
            .OrderByDescending(c => c.transform.position.x).FirstOrDefault();
        if (other == null)
        {
            Console.WriteLine("No " + tag + " ahead");
            return;
        }
        bool moving = trigger
            ? Engine.Contact(() => Meet(ball, other, "OnTriggerEnter", other)) && Engine.Contact(() => Meet(ball, other, "OnTriggerExit", other))
            : Engine.Contact(() => Meet(ball, other, "OnCollisionEnter", new Collision(other.gameObject)));
        if (!moving)
        {
            Console.WriteLine("Time stands still: nothing moves");
        }
    }

    static void Meet(GameObject ball, Collider other, string message, object argument)
    {
        if (ball.GetComponent<Collider>().enabled && other && other.enabled)
        {
            ball.SendMessage(message, argument);
        }
    }

    /// <summary>Prints what the screen shows: the open panels, every visible text, and the world's state.</summary>
    static void Look()
    {
        Transform canvas = UnityEngine.Object.FindObjectOfType<UIController>().transform;
        var panels = Enumerable.Range(0, canvas.childCount).Select(canvas.GetChild)
            .Where(p => p.gameObject.activeInHierarchy && p.GetComponent<Text>() == null && p.GetComponent<Image>() == null);
        Console.WriteLine("Panels: " + string.Join(", ", panels.Select(p => p.gameObject.name)));
        foreach (Text text in UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Where(t => t.enabled))
        {
            Console.WriteLine("  " + text.gameObject.name + ": " + text.text.Replace("\n", " "));
        }
        var chunks = UnityEngine.Object.FindObjectsOfType(typeof(MoveElement_Chunk)).Cast<MoveElement_Chunk>();
        var curvedWorld = UnityEngine.Object.FindObjectOfType<CurvedWorld_GlobalController>();
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "World: speed {0}, ball z {1:0.000}, field of view {2:0.0}, fader alpha {3:0.00}, time scale {4}, chunks at x {5}",
            GameManager.get.speed, UnityEngine.Object.FindObjectOfType<Cube_Controller>().transform.localPosition.z,
            Camera.main.fieldOfView, ScreenFaderSB.SF_Instance.FaderImage.color.a, Time.timeScale,
            string.Join(" ", chunks.Select(c => c.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture)))));
        Console.WriteLine("Curved World: bend " + (curvedWorld ? curvedWorld._V_CW_Y_Bend_Size_GLOBAL.ToString("0.000", CultureInfo.InvariantCulture) : "off")
            + ", fog " + RenderSettings.fogColor);
    }
}
