// Plays the host's part: starts the game on the engine stand-in, runs the frame loop from typed commands and prints
// a text screen.
using System;
using System.Linq;
using Assets.Scripts.Level;
using Assets.Scripts.ManagerBirdVsZombie;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Base address that the game's score URLs begin with; Start swaps it for the SCORE_SERVER
        /// setting when that is set.
        /// </summary>
        private const string ScoreServerOfTheGame = "http://score.example:8089";

        /// <summary>
        /// Static initialisation captures the game's URLs before Start overwrites Global, so a
        /// later Start replaces the base in the original URLs and not in ones already rewritten.
        /// </summary>
        private static readonly string[] scoreUrls = { Global.url_up, Global.url_top, Global.url_get };

        private const string Usage = "commands: click NAME, swipe COL ROW left|right|up|down, drag NAME X Y, wait SECONDS, show, quit";

        public static void Main()
        {
            Start();
            string line;
            // The loop ends on end of input, where ReadLine gives null and Execute is not called,
            // or when Execute returns false for quit.
            while ((line = Console.ReadLine()) != null && Execute(line))
            {
            }
        }

        /// <summary>
        /// Reads the settings SCORE_SERVER and SEED, then opens the "Main Menu" scene.
        /// </summary>
        public static void Start()
        {
            // When SCORE_SERVER is unset the base stays the same, so the three Replace calls leave
            // the URLs as they were.
            string server = Environment.GetEnvironmentVariable("SCORE_SERVER") ?? ScoreServerOfTheGame;
            Global.url_up = scoreUrls[0].Replace(ScoreServerOfTheGame, server);
            Global.url_top = scoreUrls[1].Replace(ScoreServerOfTheGame, server);
            Global.url_get = scoreUrls[2].Replace(ScoreServerOfTheGame, server);
            // An unset or non-numeric SEED fails TryParse and leaves the generator unseeded;
            // seeding before the scene loads puts every draw the scene makes under the seed.
            if (int.TryParse(Environment.GetEnvironmentVariable("SEED"), out int seed))
            {
                UnityEngine.Random.InitState(seed);
            }
            // Clears objects, coroutines, pending destroys and a pending scene load, and sets
            // timeScale back to 1, so Start can be run again from a fresh state.
            Engine.Reset();
            Scenes.Register();
            Engine.LoadScene("Main Menu");
        }

        /// <summary>
        /// Runs one command; false for quit.
        /// </summary>
        public static bool Execute(string line)
        {
            // RemoveEmptyEntries ignores doubled spaces; a blank line gives no words, and
            // FirstOrDefault then yields null, which the null case ignores.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "click":
                        Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                        // An Animator on the button marks it as a level button: it can be clicked
                        // only in StateOpen or StateChange. A button without an Animator is always
                        // clicked.
                        Animator level = button?.GetComponent<Animator>();
                        if (button == null)
                        {
                            Console.WriteLine("no button " + words[1]);
                        }
                        else if (level != null && level.state != "StateOpen" && level.state != "StateChange")
                        {
                            Console.WriteLine("the level " + words[1] + " is locked");
                        }
                        else
                        {
                            button.onClick.Invoke();
                        }
                        break;
                    case "swipe":
                        // A missing word raises IndexOutOfRangeException and a non-number raises
                        // FormatException; both print the usage below.
                        Swipe(int.Parse(words[1]), int.Parse(words[2]), words[3]);
                        break;
                    case "drag":
                        Drag(words[1], float.Parse(words[2]), float.Parse(words[3]));
                        break;
                    case "wait":
                        // Engine.Run rounds seconds to whole 0.02 s frames, so "wait 1" runs 50
                        // frames.
                        Engine.Run(float.Parse(words[1]));
                        break;
                    case "show":
                        Show();
                        break;
                    case "quit":
                        return false;
                    case null:
                        break;
                    default:
                        Console.WriteLine(Usage);
                        break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine(Usage);
            }
            return true;
        }

        /// <summary>
        /// Mouse down on a board cell, mouse up 1.3 units that way on the next frame.
        /// </summary>
        private static void Swipe(int column, int row, string direction)
        {
            // Board cells are named "hb" plus a row-major index; with 6 cells a row, column 2 of
            // row 1 would be hb8. The press lands 0.2 above the cell's position.
            Vector3 start = GameObject.Find("hb" + (row * BoardManager.NUMBER_HOUSE_BIRD_HOR + column)).transform.position
                + new Vector3(0, 0.2f, 0);
            // Any direction word other than left, right or up counts as down.
            Vector3 way = direction == "left" ? new Vector3(-1, 0) : direction == "right" ? new Vector3(1, 0)
                : direction == "up" ? new Vector3(0, 1) : new Vector3(0, -1);
            // Press and release fall on separate frames because the input flags are cleared at the
            // end of each frame, so each frame sees only one of them. Going right from (x, y)
            // releases at (x + 1.3, y).
            Input.SetMouse(start, true);
            Engine.Frame();
            Input.SetMouse(start + way * 1.3f, false);
            Engine.Frame();
        }

        /// <summary>
        /// Drags an aid icon to a point, as the event system would, when the icon takes the pointer.
        /// </summary>
        private static void Drag(string name, float x, float y)
        {
            GameObject icon = GameObject.Find(name);
            // An icon whose Image has raycastTarget off is treated as not taking the pointer, and
            // nothing is sent.
            if (icon == null || !icon.GetComponent<Image>().raycastTarget)
            {
                Console.WriteLine("the icon " + name + " is off");
                return;
            }
            // The same event data, with its screen position, goes to the begin, drag and end
            // handlers in that order.
            PointerEventData eventData = new PointerEventData { position = new Vector2(x, y) };
            icon.GetComponent<IBeginDragHandler>().OnBeginDrag(eventData);
            icon.GetComponent<IDragHandler>().OnDrag(eventData);
            // Ten frames (0.2 s) run between the drag and the drop, so frame-driven code sees the
            // icon at the point before OnEndDrag.
            Engine.Run(10 * Engine.FrameTime);
            icon.GetComponent<IEndDragHandler>().OnEndDrag(eventData);
        }

        /// <summary>
        /// The scene, its texts, images (a sprite's name, or dim) and animator states; on Play also the board, the
        /// zombies and the life bar.
        /// </summary>
        private static void Show()
        {
            Console.WriteLine("Scene: " + Engine.SceneName);
            foreach (Text text in Engine.ActiveObjects().Select(go => go.GetComponent<Text>()).Where(text => text != null))
            {
                Console.WriteLine(PathOf(text.transform) + ": " + text.text);
            }
            foreach (Image image in Engine.ActiveObjects().Select(go => go.GetComponent<Image>())
                .Where(image => image != null && (image.sprite != null || image.color.a < 1)))
            {
                Console.WriteLine(PathOf(image.transform) + ": " + (image.sprite != null ? image.sprite.name : "dim"));
            }
            foreach (Animator animator in Scenes.Animators.Where(animator => animator.gameObject.activeInHierarchy))
            {
                Console.WriteLine(animator.name + " [" + animator.state + "]");
            }
            if (Engine.SceneName != "Play")
            {
                return;
            }
            Bird[] birds = SingletonManagerBird.GetInstance().GetBirdCantAttack().ToArray();
            // Rows are printed from the highest index down, so row 0 is the bottom line.
            for (int row = BoardManager.NUMBER_HOUSE_BIRD_VER - 1; row >= 0; row--)
            {
                string cells = string.Empty;
                for (int column = 0; column < BoardManager.NUMBER_HOUSE_BIRD_HOR; column++)
                {
                    // Birds from GetBirdCantAttack are placed in cells by their GetX column and
                    // GetY row.
                    Bird bird = birds.FirstOrDefault(b => b.GetX() == column && b.GetY() == row);
                    bool glows = GameObject.Find("hb" + (row * BoardManager.NUMBER_HOUSE_BIRD_HOR + column))
                        .transform.FindChild("EffectAttack").gameObject.activeSelf;
                    // Each cell takes two characters: the bird's sprite name or "." for an empty
                    // cell, then "*" when the cell's EffectAttack child is active, or a space.
                    cells += (bird == null ? "." : bird.GetBirdGO().GetComponent<SpriteRenderer>().sprite.name) + (glows ? "*" : " ");
                }
                // Only zombies in this row whose goZombie is set are listed, each with x to two
                // decimals and its hp.
                string zombies = string.Join("  ", ZombieManager.GetZombies().Where(z => z.y == row && z.goZombie)
                    .Select(z => z.typeZombie + " x=" + z.goZombie.transform.position.x.ToString("0.00") + " hp=" + z.hp));
                Console.WriteLine(row + " | " + cells + "| " + zombies);
            }
            // The life bar's x scale shown as a percentage; a scale of 0.456 prints 46%.
            Console.WriteLine("Life: " + Math.Round(GameObject.Find("TimeLive").transform.localScale.x * 100) + "%");
        }

        private static string PathOf(Transform transform)
        {
            // Builds the path by recursion from the root down, for example Canvas/Panel/Score.
            return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
        }
    }
}
