/*
 * Checks the rules behind the features by setting up the board directly and then playing one move.
 * Each test opens a level with Game.Play, which first clears PlayerPrefs and the game's static
 * fields. It then places birds as (column, row, kind) with Game.Birds, sends text commands through
 * Game.Do, and reads either the printed output or the board rows from Game.Board. Coins come from
 * Score.AddScore, one coin a call, so an aid can be bought for exactly its price and the coin
 * count is expected back at zero.
 */
using System.Linq;
using Assets.Scripts.ManagerBirdVsZombie;
using Assets.Scripts.Title;
using UnityEngine;
using Xunit;

namespace BirdVsZombie.Tests
{
    /// <summary>
    /// The rules and branches that the features rest on.
    /// </summary>
    public class BranchTests
    {
        /// <summary>
        /// Row 2 for left and right, column 1 for up and down: 'K' and 'B' are birds of two kinds, '.' a free house.
        /// </summary>
        [Theory]
        [InlineData("left", 2, ".KK.", "KK..")]
        [InlineData("left", 3, "K.KB", "KKB.")]
        [InlineData("right", 0, "KK..", "..KK")]
        [InlineData("right", 0, "KK.B", ".KKB")]
        [InlineData("up", 1, ".KK....", ".....KK")]
        [InlineData("up", 0, "K...K..", "...KK..")]
        [InlineData("down", 6, ".....KK", "KK.....")]
        [InlineData("down", 5, ".K...K.", ".KK....")]
        public void SwipesSlideToTheEdgeOrTheNextBird(string direction, int touch, string before, string after)
        {
            // Row swipes lay the before string along row 2, columns 0 to 3; column swipes lay it
            // along column 1, rows 0 to 6, so the string's length must match that line.
            bool row = direction == "left" || direction == "right";
            Game.Play(1);
            // Each character other than '.' at index i becomes a bird, with 'K' as kind 0 and
            // anything else as kind 1; for "up", ".KK...." gives birds at (1, 1) and (1, 2).
            Game.Birds(Enumerable.Range(0, before.Length).Where(i => before[i] != '.')
                .Select(i => (row ? i : 1, row ? 2 : i, before[i] == 'K' ? 0 : 1)).ToArray());

            // The touch index is the column of a row swipe and the row of a column swipe, so
            // ("left", 2) sends "swipe 2 2 left"; the board is read only after half a second.
            Game.Do("swipe " + (row ? touch : 1) + " " + (row ? 2 : touch) + " " + direction, "wait 0.5");

            string[] board = Game.Board();
            // Only the letter of each two-character cell is read, so glow marks are ignored:
            // characters 0, 2, 4 and 6 of row 2 for a row, or character 2 of every row from row 0
            // up for a column. With ("right", 0, "KK.B") both K birds stop against B and the row
            // reads ".KKB".
            Assert.Equal(after, row ? string.Concat(Enumerable.Range(0, 4).Select(i => board[2][2 * i]))
                : string.Concat(board.Select(cells => cells[2])));
        }

        [Fact]
        public void GroupsOfTwoAndGroupsAwayFromTheRightColumnDoNotGlow()
        {
            Game.Play(1);
            // The three corner birds touch each other but not column 3; the swipe moves (2, 6) to
            // column 3 beside (3, 5), a group of only two.
            Game.Birds((0, 0, 0), (0, 1, 0), (1, 0, 0), (3, 5, 0), (2, 6, 0));

            Game.Do("swipe 2 6 right", "wait 0.5");

            string board = string.Concat(Game.Board());
            // All five letters remain, so nothing was sent, and no '*' anywhere means nothing
            // glows.
            Assert.Equal(5, board.Count(c => c == 'K'));
            Assert.DoesNotContain("*", board);
        }

        [Fact]
        public void TheAttackStartsOnlyFromTheEdge()
        {
            Game.Play(1);
            Game.Birds((3, 1, 0), (3, 2, 0), (2, 0, 0));

            // Sliding the bird from column 2 into column 3 completes a group of three in column 3,
            // rows 0 to 2, which glows but is not sent.
            string slid = Game.Do("swipe 2 0 right", "wait 0.5");

            Assert.DoesNotContain("SoundFly", slid);
            Assert.Equal(". . . K*", Game.Board()[0]);
            // A right swipe of a bird already in column 3 sends the group: the fly sound plays and
            // row 0 is empty within a tenth of a second.
            Assert.Contains("♪ SoundFly(Clone)", Game.Do("swipe 3 0 right", "wait 0.1"));
            Assert.Equal(". . . . ", Game.Board()[0]);
        }

        [Fact]
        public void AFullBoardWithNoGroupToSendEndsTheGame()
        {
            Game.Play(1);
            Game.FullBoardWithNoGroup();

            // With all 28 houses filled in a checkerboard of two kinds no move can make a group,
            // and the game-over panel is open after 2.7 seconds.
            Assert.Contains("PanelGameOver [Open]", Game.Do("wait 2.7", "show"));
        }

        [Fact]
        public void PauseResetStartsTheLevelAgainWithNoCoinsAndMenuLeaves()
        {
            Game.Play(1);
            // A coin is earned before the reset so that the coin count read afterward shows the
            // reset cleared it.
            Score.AddScore();

            string played = Game.Do("click Pause", "click Reset", "wait 0.82", "show");

            // Reset starts the level again at wave 1 and puts the time scale back to 1.
            Assert.Contains("Wave: Wave 1/2", played);
            Assert.Equal(0, Score.GetCoin());
            Assert.Equal(1, Time.timeScale);
            Assert.Contains("Scene: Main Menu", Game.Do("click Pause", "click PauseMenu", "wait 0.82", "show"));
        }

        [Fact]
        public void GameOverResetPlaysTheLevelAgain()
        {
            Game.Play(1);
            Game.FullBoardWithNoGroup();
            Game.Do("wait 2.7");

            // The game-over reset closes the panel, shown as empty brackets, and starts the level
            // again at wave 1 with time running.
            string played = Game.Do("click GameOverReset", "wait 0.82", "show");

            Assert.Contains("PanelGameOver []", played);
            Assert.Contains("Wave: Wave 1/2", played);
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void ABestThatIsNotBeatenStaysAndShowsAsTheBestBefore()
        {
            Game.Play(1);
            // A best of 50 is stored under the key the game-over screen reads for level 1, and the
            // game ends at 1, so the best is not beaten and must stay 50.
            PlayerPrefs.SetInt("BESTER0", 50);
            Score.AddScore();
            Game.FullBoardWithNoGroup();

            string shown = Game.Do("wait 2.7", "show");

            Assert.Contains("GameOverScore: Score : 1", shown);
            Assert.Contains("GameOverBest: Best score in level before : 50", shown);
            Assert.Equal(50, PlayerPrefs.GetInt("BESTER0"));
        }

        [Fact]
        public void LightingKillsTheZombiesOfAColumn()
        {
            Game.Play(1);
            // Exactly the lighting price is added, so the count is back at 0 once it is used.
            Coins(Score.AID_LIGHTING_COIN);
            float x = ZombieManager.GetZombies()[0].goZombie.transform.position.x;
            // The column is every zombie sharing the first zombie's x; every other zombie must
            // survive the strike.
            Zombie[] column = ZombieManager.GetZombies().Where(z => z.goZombie.transform.position.x == x).ToArray();
            Zombie[] others = ZombieManager.GetZombies().Except(column).ToArray();

            string played = Game.Do($"drag Lighting {x} 0", "wait 1.2", "show");

            Assert.Contains("♪ SoundLighting(Clone)", played);
            Assert.Contains("Coin: 0", played);
            Assert.Empty(ZombieManager.GetZombies().Intersect(column));
            Assert.Equal(others.Length, ZombieManager.GetZombies().Intersect(others).Count());
        }

        [Fact]
        public void BloodOnTheFenceGivesLifeAndElsewhereFliesBack()
        {
            Game.Play(15);
            // After 13 seconds of level 15 the life bar has started to fall, so a gain has room to
            // show.
            Game.Do("wait 13");
            Coins(Score.AID_BLOOD_COIN);

            // Dropped at x 3, away from the fence, the blood shows as a drop, costs nothing and is
            // gone a second later.
            Game.Do("drag Blood 3 0");

            Assert.Equal(1, Game.Count("BloodDrop(Clone)"));
            Assert.Equal(Score.AID_BLOOD_COIN, Score.GetCoin());
            Game.Do("wait 1");
            Assert.Equal(0, Game.Count("BloodDrop(Clone)"));
            float life = Game.Life();
            // Dropped on the fence at x -1.5, it spends the coins and raises the life bar by 0.2
            // to 0.25 within 0.02 seconds.
            Game.Do("drag Blood -1.5 0", "wait 0.02");
            Assert.Equal(0, Score.GetCoin());
            Assert.InRange(Game.Life() - life, 0.2f, 0.25f);
        }

        [Fact]
        public void ArmorHoldsARowUntilItsBarRunsOut()
        {
            Game.Play(1);
            Zombie zombie = ZombieManager.GetZombies()[0];
            Coins(Score.AID_ARMOR_COIN);

            // The armor goes to x 1 in the zombie's row; 20 seconds later the zombie stands held
            // just right of it, between 1.55 and 1.6.
            Game.Do("drag Armor 1 " + zombie.goZombie.transform.position.y, "wait 20");

            Assert.InRange(zombie.goZombie.transform.position.x, 1.55f, 1.6f);
            Assert.Equal(0, Score.GetCoin());
            // After 23 more seconds the armor is gone and the zombie has walked on, below 1.5.
            Game.Do("wait 23");
            Assert.Equal(0, Game.Count("Armor(Clone)"));
            Assert.True(zombie.goZombie.transform.position.x < 1.5f);
        }

        private static void Coins(int coins)
        {
            // One AddScore call per coin; a count of zero or less adds none.
            for (int i = 0; i < coins; i++)
            {
                Score.AddScore();
            }
        }
    }
}
