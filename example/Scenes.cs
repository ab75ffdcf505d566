// Plays the host's part: the four scenes that the Unity editor would hold, laid out as the editor would, with
// placeholder art (a sprite is a name and a size) and the fields, buttons and animation events wired.
using System;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Character;
using Assets.Scripts.Level;
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.Sound;
using Assets.Scripts.Title;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Lays out the objects of each scene; no rule of the game lives here.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Filled only by Animate, so it holds the Animators made while laying out the current
        /// scene. Build clears it first, so Animators made by an earlier scene are dropped. Clones
        /// made later through Instantiate never reach it.
        /// </summary>
        private static readonly List<Animator> animators = new List<Animator>();
        /// <summary>
        /// Set by the closure from Build before each layout runs. Play adds FillCamera to this
        /// camera, and Prefab parents every prefab under the Prefabs holder, so a layout called
        /// without going through Build would find these unset or left over from the previous scene.
        /// </summary>
        private static GameObject camera, prefabs;

        /// <summary>
        /// The Animators that the scene itself holds (not those of clones).
        /// </summary>
        public static IEnumerable<Animator> Animators
        {
            get { return animators; }
        }

        /// <summary>
        /// No layout runs here: each is wrapped by Build into an Action and handed to
        /// Engine.AddScene under its scene name.
        /// </summary>
        public static void Register()
        {
            Engine.AddScene("Main Menu", Build(MainMenu));
            Engine.AddScene("Select", Build(Select));
            Engine.AddScene("Play", Build(Play));
            Engine.AddScene("Highscore", Build(Highscore));
        }

        /// <summary>
        /// The returned closure repeats the same steps each time it is invoked. It clears the
        /// shared animator list, makes a fresh "Main Camera" with a Camera, and makes a fresh
        /// inactive "Prefabs" holder. Only after these does it call the layout, which relies on
        /// camera and prefabs being ready.
        /// </summary>
        private static Action Build(Action layout)
        {
            return () =>
            {
                animators.Clear();
                camera = Make("Main Camera");
                camera.AddComponent<Camera>();
                prefabs = new GameObject("Prefabs");
                // Objects parented here are inactive in the hierarchy because activeInHierarchy
                // checks every parent. GameObject.Find therefore skips them. A clone made by
                // Instantiate is placed at the top of the scene with the prefab's own active flag,
                // which is true, so the clone is active.
                prefabs.SetActive(false);
                layout();
            };
        }

        private static void MainMenu()
        {
            // The Menu is given its sound prefabs, the sound-on and sound-off sprites, the name
            // input and four buttons.
            Menu menu = Make("Menu").AddComponent<Menu>();
            menu.soundclickPrefab = Sound("SoundClick");
            menu.soundChainPrefab = Sound("SoundChain");
            menu.soundOn = Art("SoundOn");
            menu.soundOff = Art("SoundOff");
            menu.inputName = Make("InputName").AddComponent<InputField>();
            Button(Make("Play"), menu.Play);
            Button(Make("Score"), menu.Score);
            Button(Make("Quit"), menu.Quit);
            // The Music object carries both the button wired to menu.Music and the Image stored in
            // menu.sound.
            GameObject music = Make("Music");
            Button(music, menu.Music);
            menu.sound = music.AddComponent<Image>();
        }

        private static void Select()
        {
            GameObject selectObject = Make("Select");
            Animate(selectObject);
            Select select = selectObject.AddComponent<Select>();
            Manager manager = Make("Manager").AddComponent<Manager>();
            // Fifteen level objects are created, each with a registered Animator and a Button. The
            // Button is written by reflection into the Select field named "level" plus the number.
            // For example, i = 0 gives object "Level1" and field "level1". Type.GetField returns
            // null for a name that is not a public field, and SetValue then throws. Select must
            // therefore declare public fields level1 to level15.
            manager.levels = new GameObject[15];
            for (int i = 0; i < 15; i++)
            {
                manager.levels[i] = Make("Level" + (i + 1));
                Animate(manager.levels[i]);
                typeof(Select).GetField("level" + (i + 1)).SetValue(select, manager.levels[i].AddComponent<Button>());
            }
            Button(Make("Menu"), select.Menu);
        }

        private static void Play()
        {
            // Only the Play scene's camera gets FillCamera.
            camera.AddComponent<FillCamera>();

            SoundPlay soundPlay = Make("SoundPlay").AddComponent<SoundPlay>();
            soundPlay.soundBoomPre = Sound("SoundBoom");
            soundPlay.soundCoinPre = Sound("SoundCoin");
            soundPlay.soundFlyPre = Sound("SoundFly");
            soundPlay.soundDeadPre = Sound("SoundDead");
            soundPlay.soundBirdCollPre = Sound("SoundBirdColl");
            soundPlay.soundBg2Pre = Sound("SoundBg2");
            soundPlay.soundMoveBirdPre = Sound("SoundMoveBird");
            soundPlay.soundVitoryPre = Sound("SoundVictory");
            soundPlay.soundLightingPre = Sound("SoundLighting");

            GameObject background = Make("Background");
            background.AddComponent<SpriteRenderer>();

            // The house prefab has an "EffectAttack" child that starts inactive. Because Make
            // keeps the world position and the house sits at the origin, the child's local and
            // world positions are both zero.
            GameObject houseBird = Prefab("HouseBird");
            houseBird.AddComponent<SpriteRenderer>().sprite = Art("HouseBird");
            Make("EffectAttack", houseBird).SetActive(false);

            FactorySpawnBird factorySpawnBird = Make("SpawnBird").AddComponent<FactorySpawnBird>();
            factorySpawnBird.birds = new GameObject[7];
            // Seven bird prefabs are built, each named by casting i to TypeBird. If TypeBird
            // defines no value for some i, ToString gives the number instead. Each sprite name is
            // the single character at index i of the letter string; for example, i = 2 gives "R".
            // Every bird has a 0.8 by 0.8 trigger box, an Animator that is not registered in
            // animators, and a BirdMono.
            for (int i = 0; i < 7; i++)
            {
                GameObject bird = Prefab(((TypeBird)i).ToString());
                Box(bird, 0.8f, 0.8f).isTrigger = true;
                bird.AddComponent<Animator>();
                bird.AddComponent<BirdMono>();
                bird.AddComponent<SpriteRenderer>().sprite = Art("KBRGPYW".Substring(i, 1));
                factorySpawnBird.birds[i] = bird;
            }

            // The fence sits at world (-1.5, -0.17). Its 0.4 by 8 box is not a trigger, unlike
            // those of the birds.
            GameObject fence = Make("Fence", null, -1.5f, -0.17f);
            Box(fence, 0.4f, 8);

            FactorySpawnZombie factorySpawnZombie = Make("SpawnZombie").AddComponent<FactorySpawnZombie>();
            // One prefab each for explosion, coin and fire is shared by every zombie prefab, so
            // all ZombieMono components point at the same three objects.
            GameObject explosion = Prefab("Explosion"), coin = Prefab("Coin"), fire = Prefab("Fire");
            // One zombie prefab is built per TypeZombie value, in the order Enum.GetValues
            // returns, which is ascending by value. Each has a solid 0.6 by 0.8 box, a
            // Rigidbody2D, an unregistered Animator and a ZombieMono.
            factorySpawnZombie.zombies = Array.ConvertAll((TypeZombie[])Enum.GetValues(typeof(TypeZombie)), type =>
            {
                GameObject zombie = Prefab(type.ToString());
                Box(zombie, 0.6f, 0.8f);
                zombie.AddComponent<Rigidbody2D>();
                zombie.AddComponent<Animator>();
                ZombieMono zombieMono = zombie.AddComponent<ZombieMono>();
                zombieMono.explosionPrefab = explosion;
                zombieMono.coinPrefab = coin;
                zombieMono.firePrefab = fire;
                return zombie;
            });

            // This one fade object is handed to Pause, NextLevel and GameOver, and its Animator is
            // registered.
            GameObject fadeBackground = Make("FadeBackground");
            Animate(fadeBackground);

            GameObject pauseObject = Make("Pause");
            pauseObject.AddComponent<GraphicRaycaster>();
            Pause pause = pauseObject.AddComponent<Pause>();
            // The Pause object is itself the pause button. It is also the object that NextLevel
            // and GameOver store as pause.
            Button(pauseObject, pause.PauseOn);
            pause.fadeBackground = fadeBackground;
            pause.panelPause = Panel("PanelPause");
            Button(Make("Resume"), pause.Resume);
            Button(Make("Reset"), pause.Reset);
            Button(Make("PauseMenu"), pause.Menu);

            GameObject nextLevelObject = Make("NextLevel");
            // 0.8 s into the state named "close", SelectSence is called on every MonoBehaviour of
            // this object, which here means NextLevel. State names are compared exactly, so
            // "close" and Panel's "Close" are separate states.
            Animate(nextLevelObject).AddEvent("close", 0.8f, "SelectSence");
            NextLevel nextLevel = nextLevelObject.AddComponent<NextLevel>();
            nextLevel.fadeBackground = fadeBackground;
            nextLevel.pause = pauseObject;
            nextLevel.score = Text("NextLevelScore");
            nextLevel.bestBefore = Text("NextLevelBest");
            nextLevel.totalScore = Text("NextLevelTotal");
            Button(Make("Next"), nextLevel.Next);
            Button(Make("NextLevelMenu"), nextLevel.Menu);

            // One object holds both TimeLive and GameOver. The board's timeLive reference reaches
            // both.
            GameObject timeLive = Make("TimeLive");
            timeLive.AddComponent<TimeLive>();
            GameOver gameOver = timeLive.AddComponent<GameOver>();
            gameOver.fadeBackground = fadeBackground;
            gameOver.panelGameOver = Panel("PanelGameOver");
            gameOver.pause = pauseObject;
            gameOver.score = Text("GameOverScore");
            gameOver.bestBefore = Text("GameOverBest");
            gameOver.totalScore = Text("GameOverTotal");
            Button(Make("GameOverMenu"), gameOver.Menu);
            Button(Make("GameOverReset"), gameOver.Reset);

            // The board is placed at world (-7, -3.47). It receives the house prefab, the
            // background object and its four sprites, the bird factory and the TimeLive object.
            BoardManager board = Make("Board", null, -7, -3.47f).AddComponent<BoardManager>();
            board.houseBird = houseBird;
            board.background = background;
            board.backgrounds = new[] { Art("Background1"), Art("Background2"), Art("Background3"), Art("Background4") };
            board.spawnBird = factorySpawnBird.gameObject;
            board.timeLive = timeLive;

            ZombieManager zombieManager = Make("ZombieManager").AddComponent<ZombieManager>();
            zombieManager.spawnZombie = factorySpawnZombie.gameObject;
            zombieManager.fence = fence;
            zombieManager.nextLevel = nextLevelObject;
            zombieManager.wave = Text("Wave");

            // Score is added to the same object as the "Coin" Text.
            Text("Coin").gameObject.AddComponent<Score>();

            // Each aid icon is made by Aid at x = -5, -3, 1 and 3. Its drag component is given
            // prefabs for the icon and the attack.
            DragBomb dragBomb = Aid("Bomb", -5).AddComponent<DragBomb>();
            dragBomb.bombIcon = Prefab("BombIcon");
            dragBomb.bombAttack = Prefab("BombFire");
            // The bomb attack uses a 2 by 2 trigger. The lightning attack below uses a tall 1 by 8
            // trigger.
            Box(dragBomb.bombAttack, 2, 2).isTrigger = true;

            DragLighting dragLighting = Aid("Lighting", -3).AddComponent<DragLighting>();
            dragLighting.lightingIcon = Prefab("LightingIcon");
            dragLighting.lightingAttack = Prefab("LightingAttack");
            Box(dragLighting.lightingAttack, 1, 8).isTrigger = true;

            DragBlood dragBlood = Aid("Blood", 1).AddComponent<DragBlood>();
            dragBlood.bloodIcon = Prefab("BloodDrop");
            // The blood drop prefab combines Blood, a 0.5 by 0.5 trigger and a Rigidbody2D.
            dragBlood.bloodIcon.AddComponent<Blood>();
            Box(dragBlood.bloodIcon, 0.5f, 0.5f).isTrigger = true;
            dragBlood.bloodIcon.AddComponent<Rigidbody2D>();

            DragArmor dragArmor = Aid("Armor", 3).AddComponent<DragArmor>();
            dragArmor.armor = Prefab("Armor");
            Box(dragArmor.armor, 0.5f, 0.8f);
            Make("Line", dragArmor.armor).AddComponent<TimeLiveArmor>();
        }

        private static void Highscore()
        {
            // Two different classes are both named HighScore. The global one drives the panel and
            // its Close button; the one in Assets.Scripts.Level fills the leaderboard. Each is
            // written with its full name.
            global::HighScore highScore = Make("HighScore").AddComponent<global::HighScore>();
            highScore.panelHighscore = Make("PanelHighscore");
            Animate(highScore.panelHighscore);
            Button(Make("Close"), highScore.Close);

            Assets.Scripts.Level.HighScore leaderboard = Make("Leaderboard").AddComponent<Assets.Scripts.Level.HighScore>();
            leaderboard.Content = Make("Content").AddComponent<RectTransform>();
            leaderboard.ItemPlayer = Prefab("ItemPlayer");
            // The RectTransform replaces the plain Transform. Its offsets start at zero, so the
            // centre is (0, 0). Setting sizeDelta to 660 by 60 then gives offsetMin (-330, -30)
            // and offsetMax (330, 30).
            RectTransform item = leaderboard.ItemPlayer.AddComponent<RectTransform>();
            item.sizeDelta = new Vector2(660, 60);
            leaderboard.ItemPlayer.AddComponent<Image>();
            Make("Title", leaderboard.ItemPlayer).AddComponent<Image>();
            // The item prefab gets one child Text per label, alongside its "Title" Image.
            foreach (string textName in new[] { "Order", "Name", "Score" })
            {
                Make(textName, leaderboard.ItemPlayer).AddComponent<Text>();
            }
            // ButtonLoad is stored as the GameObject, with a Button added afterwards. Next and
            // Prev are stored as their Button components.
            leaderboard.ButtonLoad = Make("Load");
            leaderboard.ButtonLoad.AddComponent<Button>();
            leaderboard.btnNext = Make("Next").AddComponent<Button>();
            leaderboard.btnPrev = Make("Prev").AddComponent<Button>();
            leaderboard.message = Text("Message");
            leaderboard.title1 = Art("Top1");
            leaderboard.title2 = Art("Top2");
            leaderboard.title3 = Art("Top3");
        }

        /// <summary>
        /// The parent is set through Transform.parent, which keeps the world position, and only
        /// then is the position set. The x and y values are therefore world coordinates even when
        /// there is a parent. A null parent leaves the object at the top of the scene.
        /// </summary>
        private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent?.transform;
            go.transform.position = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>
        /// Parenting under the inactive holder keeps prefabs out of play until they are cloned.
        /// </summary>
        private static GameObject Prefab(string name)
        {
            return Make(name, prefabs);
        }

        private static GameObject Sound(string name)
        {
            GameObject sound = Prefab(name);
            sound.AddComponent<AudioSource>();
            return sound;
        }

        /// <summary>
        /// Every sprite is 1 by 1 regardless of name, so a SpriteRenderer's bounds are 1 by 1.
        /// </summary>
        private static Sprite Art(string name)
        {
            return new Sprite(name, new Vector2(1, 1));
        }

        private static Text Text(string name)
        {
            return Make(name).AddComponent<Text>();
        }

        private static BoxCollider2D Box(GameObject go, float width, float height)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            return box;
        }

        /// <summary>
        /// A new Button is added on each call, so wiring the same object twice would give it two
        /// Buttons.
        /// </summary>
        private static void Button(GameObject go, UnityAction call)
        {
            go.AddComponent<Button>().onClick.AddListener(call);
        }

        /// <summary>
        /// This is the only place Animators are added to the list exposed by Animators.
        /// </summary>
        private static Animator Animate(GameObject go)
        {
            Animator animator = go.AddComponent<Animator>();
            animators.Add(animator);
            return animator;
        }

        /// <summary>
        /// A panel whose "Close" state calls SelectInPause on its LoadSence after 0.8 s.
        /// </summary>
        private static GameObject Panel(string name)
        {
            GameObject panel = Make(name);
            // The Animator is added before LoadSence. That order does not matter, because the
            // event looks up the object's behaviours at the moment it fires.
            Animate(panel).AddEvent("Close", 0.8f, "SelectInPause");
            panel.AddComponent<LoadSence>();
            return panel;
        }

        /// <summary>
        /// An aid icon: dim and not draggable until Score turns it on.
        /// </summary>
        private static GameObject Aid(string name, float x)
        {
            // All aid icons share the same height, y = 4.6.
            GameObject icon = Make(name, null, x, 4.6f);
            Image image = icon.AddComponent<Image>();
            // Alpha is 0.43, and the icon ignores raycasts.
            image.color = new Color(1, 1, 1, 0.43f);
            image.raycastTarget = false;
            return icon;
        }
    }
}
