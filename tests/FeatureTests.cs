/*
 * Plays each feature end to end the way a user would. Every test begins from a fresh game:
 * Game.Start clears PlayerPrefs and resets the game's static fields. Game.Play also calls
 * SetUnlock for the indices below the chosen level, then clicks Play and that level's button.
 * Game.Do returns only what its commands printed, so sounds appear as lines with ♪, Android calls
 * as lines starting "android:", and "show" dumps the scene, panel states and texts. Other checks
 * read live objects, PlayerPrefs and Time.timeScale directly.
 */
using System.Linq;
using Assets.Scripts.Level;
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.Title;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace BirdVsZombie.Tests
{
    /// <summary>
    /// One test a feature of the game, played through the example's scenes and commands.
    /// </summary>
    public class FeatureTests
    {
        [Fact]
        public void MainMenuKeepsItsSoundsAcrossScenesAndAsksForTheEmailOnce()
        {
            Game.Start();

            string played = Game.Do("wait 0.1", "click Play", "wait 1", "click Menu", "wait 1", "click Play", "wait 1");

            // Splitting on the call and subtracting one counts its occurrences: the email is asked
            // for once over two visits to the level select.
            Assert.Equal(1, played.Split("android: currentActivity.getEmail()").Length - 1);
            // After three scene changes only one click sound object and one chain sound object
            // exist.
            Assert.Equal(1, Game.Count("SoundClick(Clone)"));
            Assert.Equal(1, Game.Count("SoundChain(Clone)"));
            Game.Do("click Menu", "wait 1");
            // Back on the main menu the music icon still shows sound on.
            Assert.Equal("SoundOn", GameObject.Find("Music").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void MusicOffSilencesEverySoundAndSwapsTheIcon()
        {
            Game.Start();

            // Music is switched off before anything else, so none of the following actions may
            // print a ♪ line.
            string silent = Game.Do("click Music", "click Play", "wait 1");

            Assert.Equal(0, PlayerPrefs.GetInt("Music"));
            Assert.DoesNotContain("♪", silent);
            Game.Do("click Menu", "wait 1");
            // The off icon survives the round trip through the level select.
            Assert.Equal("SoundOff", GameObject.Find("Music").GetComponent<Image>().sprite.name);
            // Turning music back on plays the sound of that very click and restores the on icon.
            Assert.Contains("♪ SoundClick(Clone)", Game.Do("click Music"));
            Assert.Equal("SoundOn", GameObject.Find("Music").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void QuitAsksTheActivityForItsExitDialog()
        {
            Game.Start();

            Assert.Contains("android: currentActivity.showDialogGame()", Game.Do("click Quit"));
        }

        [Fact]
        public void LevelSelectUnlocksLevelOneOnTheFirstVisitAndMenuGoesBack()
        {
            Game.Start();

            // On the first visit level 1 starts its unlock change between 0.4 and 0.6 seconds
            // after Play.
            Assert.DoesNotContain("Level1 [StateChange]", Game.Do("click Play", "wait 0.4", "show"));
            Assert.Contains("Level1 [StateChange]", Game.Do("wait 0.2", "show"));
            // The menu click leaves the level select between 0.8 and 0.84 seconds later.
            Assert.Contains("Scene: Select", Game.Do("click Menu", "wait 0.8", "show"));
            Assert.Contains("Scene: Main Menu", Game.Do("wait 0.04", "show"));
            // On the second visit level 1 is already open, and level 2, never won, shows no state.
            string again = Game.Do("click Play", "wait 1", "show");
            Assert.Contains("Level1 [StateOpen]", again);
            Assert.Contains("Level2 []", again);
        }

        [Fact]
        public void ALevelButtonStartsPlayWithThatLevelsSpeedAndWaves()
        {
            Game.Play(3);
            // The first zombie's x is taken as soon as level 3 opens.
            float x = ZombieManager.GetZombies()[0].goZombie.transform.position.x;

            string shown = Game.Do("wait 1", "show");

            Assert.Contains("Scene: Play", shown);
            Assert.Contains("Wave: Wave 1/2", shown);
            Assert.Equal(3, ZombieManager.GetZombies().Count);
            // One second later it has moved 0.4 to the left, checked to three decimals, and the
            // wave holds three zombies.
            Assert.Equal(0.4f, x - ZombieManager.GetZombies()[0].goZombie.transform.position.x, 3);
        }

        [Fact]
        public void BirdsAppearOnFreeHousesSoonerEachWave()
        {
            Game.Play(1);

            // One bird stands when the level opens; a second appears between 2.5 and 2.6 seconds
            // later, and a third within the next 2.5 seconds.
            Assert.Equal(1, Birds());
            Game.Do("wait 2.5");
            Assert.Equal(1, Birds());
            Game.Do("wait 0.1");
            Assert.Equal(2, Birds());
            Game.Do("wait 2.5");
            Assert.Equal(3, Birds());
            // All birds so far share one sprite name, so only one kind has appeared.
            Assert.Equal(1, Kinds());
        }

        [Fact]
        public void ASwipeSlidesTheBirdsRowUpToTheNextBird()
        {
            Game.Play(1);
            Game.Birds((0, 2, 0), (1, 2, 0), (3, 2, 0));

            // The bird at column 1 cannot move left past the one at column 0, so the row stays as
            // it was.
            Game.Do("swipe 1 2 left", "wait 0.5");

            Assert.Equal("K K . K ", Game.Board()[2]);
            // Swiping column 0 right carries both left birds up to column 3, and the three in a
            // row touching column 3 glow.
            Game.Do("swipe 0 2 right", "wait 0.5");
            Assert.Equal(". K*K*K*", Game.Board()[2]);
        }

        [Fact]
        public void ThreeBirdsOfAKindJoinedToTheRightColumnGlow()
        {
            Game.Play(1);
            Game.Birds((3, 4, 0), (3, 5, 0), (1, 5, 0), (0, 0, 0));

            // The swiped bird stops at column 2 beside (3, 5), making an L of three with (3, 4)
            // that glows; the lone bird at (0, 0) does not.
            Game.Do("swipe 1 5 right", "wait 0.5");

            string[] board = Game.Board();
            Assert.Equal(". . K*K*", board[5]);
            Assert.Equal(". . . K*", board[4]);
            Assert.Equal("K . . . ", board[0]);
        }

        [Fact]
        public void AGlowingGroupSentFromTheEdgeKillsTheZombiesInItsRowsForCoins()
        {
            Game.Play(1);
            // The attack covers the first zombie's row and the row above it, or the row below when
            // it is row 6, the last.
            int row = ZombieManager.GetZombies()[0].y, other = row == 6 ? 5 : row + 1;
            Zombie[] targets = ZombieManager.GetZombies().Where(z => z.y == row || z.y == other).ToArray();
            // The three birds already form a glowing group touching column 3, so the right swipe
            // sends it.
            Game.Birds((3, row, 0), (2, row, 0), (3, other, 0));

            string played = Game.Do("swipe 2 " + row + " right", "wait 0.1", "show");

            Assert.Contains("♪ SoundFly(Clone)", played);
            // A tenth of a second later the fly sound has played and every bird has left the
            // board.
            Assert.DoesNotContain("K", string.Concat(Game.Board()));
            played = Game.Do("wait 2.5", "show");
            Assert.Contains("♪ SoundBirdColl(Clone)", played);
            // After 2.5 more seconds the hit sound has played, the coins equal the number of
            // target zombies, and none of the targets remains.
            Assert.Contains("Coin: " + targets.Length, played);
            Assert.Empty(ZombieManager.GetZombies().Intersect(targets));
        }

        [Fact]
        public void WavesWalkToTheFenceAndWaitBehindEachOther()
        {
            Game.Play(15);
            Assert.Contains("Wave: Wave 1/4", Game.Do("show"));

            Game.Do("wait 16");
            // After 16 seconds the zombies have reached the fence; positions taken one second
            // apart must be equal, so nothing moves.
            float[] before = ZombieManager.GetZombies().Select(z => z.goZombie.transform.position.x).ToArray();
            Game.Do("wait 1");

            Assert.Equal(before, ZombieManager.GetZombies().Select(z => z.goZombie.transform.position.x).ToArray());
            foreach (IGrouping<int, Zombie> row in ZombieManager.GetZombies().GroupBy(z => z.y))
            {
                float[] xs = row.Select(z => z.goZombie.transform.position.x).OrderBy(x => x).ToArray();
                // In each row the front zombie stands near x -1, and each one behind it stands 0.6
                // to 0.65 further right.
                Assert.InRange(xs[0], -1.01f, -0.95f);
                for (int i = 1; i < xs.Length; i++)
                {
                    Assert.InRange(xs[i] - xs[i - 1], 0.6f, 0.65f);
                }
            }
        }

        [Fact]
        public void ZombiesAtTheFenceBurnTheLifeBarToGameOver()
        {
            Game.Play(15);

            Game.Do("wait 8");

            // The life bar is the x scale of TimeLive: after 8 seconds it is between 0.1 and 0.95,
            // and 30 seconds later it is 0 with the game-over panel open.
            Assert.InRange(Game.Life(), 0.1f, 0.95f);
            Assert.Contains("PanelGameOver [Open]", Game.Do("wait 30", "show"));
            Assert.Equal(0, Game.Life());
        }

        [Fact]
        public void GameOverShowsTheScoresSavesABeatenBestAndStopsTime()
        {
            Game.Play(15);
            // Clearing the first wave earns the coins; the remaining waves then reach the fence
            // and end the game within 40 seconds.
            Game.KillWave();
            int coins = Score.GetCoin();

            string shown = Game.Do("wait 40", "show");

            // At least one coin must be earned for the saved best to differ from the fresh 0.
            Assert.InRange(coins, 1, 20);
            Assert.Contains("GameOverScore: Score : " + coins, shown);
            // PlayerPrefs was cleared, so the best before is 0 and the total equals this game's
            // score, while the beaten best is saved under level 15's key.
            Assert.Contains("GameOverBest: Best score in level before : 0", shown);
            Assert.Contains("GameOverTotal: Total score in game : " + coins, shown);
            Assert.Equal(coins, PlayerPrefs.GetInt("BESTER14"));
            // Game over stops time, and leaving through the menu starts it again.
            Assert.Equal(0, Time.timeScale);
            Assert.Contains("Scene: Main Menu", Game.Do("click GameOverMenu", "wait 0.82", "show"));
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void WinningTheLastWaveOpensNextLevelAndNextUnlocksTheNextLevel()
        {
            Game.Play(1);

            // Level 1 has two waves, so clearing two waves wins it; the output of both is joined
            // with a final show.
            string played = Game.KillWave() + Game.KillWave() + Game.Do("show");

            Assert.Contains("♪ SoundVictory(Clone)", played);
            Assert.Contains("NextLevel [open]", played);
            Assert.Contains("NextLevelScore: Score : " + Score.GetCoin(), played);
            Assert.Equal(0, Time.timeScale);
            // Next leads to the level select, where level 2 plays its unlock change.
            played = Game.Do("click Next", "wait 1.5", "show");
            Assert.Contains("Scene: Select", played);
            Assert.Contains("Level2 [StateChange]", played);
        }

        [Fact]
        public void PauseStopsTimeAndResumeStartsIt()
        {
            Game.Play(1);
            Transform zombie = ZombieManager.GetZombies()[0].goZombie.transform;

            Game.Do("click Pause");
            // x is read after the pause click, so any movement during the next second would show.
            float x = zombie.position.x;

            Assert.Contains("PanelPause [Open]", Game.Do("wait 1", "show"));
            Assert.Equal(x, zombie.position.x);
            Game.Do("click Resume", "wait 1");
            Assert.Equal(1, Time.timeScale);
            // After Resume the time scale is 1 and the zombie has moved left.
            Assert.True(zombie.position.x < x);
        }

        [Fact]
        public void ABombKillsTheZombiesUnderItOnceTheCoinsAreThere()
        {
            Game.Play(1);
            // With no coins the drag is refused and reports the icon as off.
            Assert.Contains("the icon Bomb is off", Game.Do("drag Bomb 0 0"));
            // Exactly the bomb's price is added, so the count is 0 after one bomb.
            for (int i = 0; i < Score.AID_BOMB_COIN; i++)
            {
                Score.AddScore();
            }
            Zombie zombie = ZombieManager.GetZombies()[0];
            Vector3 at = zombie.goZombie.transform.position;

            // The bomb lands on the first zombie; after 1.2 seconds the boom has played and that
            // zombie is gone.
            string played = Game.Do($"drag Bomb {at.x} {at.y}", "wait 1.2", "show");

            Assert.Contains("♪ SoundBoom(Clone)", played);
            Assert.Contains("Coin: 0", played);
            Assert.DoesNotContain(zombie, ZombieManager.GetZombies());
        }

        [Fact]
        public void UtilitiesLayOutListsShowDigitsSetTheAspectAndAddChildren()
        {
            Game.Play(1);
            // The play scene sets the camera to a 5:3 aspect.
            Assert.Equal(5f / 3f, Camera.main.aspect);

            Engine.Reset();
            GameObject holder = new GameObject("Prefabs");
            // Inside an inactive holder the item template is not itself active.
            holder.SetActive(false);
            GameObject item = new GameObject("Item");
            item.transform.parent = holder.transform;
            item.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 50);
            GameObject list = new GameObject("List");
            list.AddComponent<RectTransform>().sizeDelta = new Vector2(400, 300);
            ScrollableList scrollableList = list.AddComponent<ScrollableList>();
            scrollableList.itemPrefab = item;
            scrollableList.itemCount = 4;
            scrollableList.columnCount = 2;
            // One frame lets ScrollableList build its four items in two columns.
            Engine.Frame();

            RectTransform last = list.transform.GetChild(3).GetComponent<RectTransform>();
            // The fourth item is named for (3,2) and spans 0 to 200 across and -50 to 0 down, and
            // the list's height becomes 100, two rows of 50, in place of the starting 300.
            Assert.Equal("List item at (3,2)", last.name);
            Assert.Equal(new Vector2(0, -50), last.offsetMin);
            Assert.Equal(new Vector2(200, 0), last.offsetMax);
            Assert.Equal(100, list.GetComponent<RectTransform>().rect.height);

            GameObject[] digits = { new GameObject("D0"), new GameObject("D1"), new GameObject("D2") };
            // Each sprite is named after its digit, so a renderer's sprite name reads back as the
            // digit shown.
            Sprite[] numbers = new Sprite[10];
            for (int i = 0; i < 10; i++)
            {
                numbers[i] = new Sprite(i.ToString(), Vector2.zero);
                if (i < 3)
                {
                    digits[i].AddComponent<SpriteRenderer>();
                }
            }
            // A one-digit score sets only the first digit object and leaves the second without a
            // sprite.
            ShowText.SetScore(7, digits, numbers);
            Assert.Equal("7", digits[0].GetComponent<SpriteRenderer>().sprite.name);
            Assert.Null(digits[1].GetComponent<SpriteRenderer>().sprite);
            // With three digit objects, 4096 shows its first three digits, 409.
            ShowText.SetScore(4096, digits, numbers);
            Assert.Equal("409", string.Concat(digits.Select(d => d.GetComponent<SpriteRenderer>().sprite.name)));

            list.transform.position = new Vector3(3, 4, 0);
            // AddChild parents the new object to the list and places it at the list's position,
            // (3, 4, 0).
            GameObject child = ICTools.AddChild(list, item);
            Assert.Equal(list.transform, child.transform.parent);
            Assert.Equal(new Vector3(3, 4, 0), child.transform.position);
        }

        private static int Birds()
        {
            // The number of birds the bird manager holds.
            return SingletonManagerBird.GetInstance().GetBirdSpawn().Count;
        }

        private static int Kinds()
        {
            // Distinct sprite names among those birds, one per kind shown.
            return SingletonManagerBird.GetInstance().GetBirdSpawn()
                .Select(b => b.GetBirdGO().GetComponent<SpriteRenderer>().sprite.name).Distinct().Count();
        }
    }
}
