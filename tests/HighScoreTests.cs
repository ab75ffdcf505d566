/*
 * Tests the score upload and the leaderboard against a score server run in the same process. Each
 * test instance takes a free loopback port and points Game.server at it before the game starts,
 * because Game.Start passes that value to the game. A test starts the server on that port only
 * when it needs one, and Dispose closes it and points Game.server back at the default, so later
 * games find no server. Get talks to the server directly, both to seed scores and to poll for an
 * upload.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Assets.Scripts.Title;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace BirdVsZombie.Tests
{
    /// <summary>
    /// The score upload and the leaderboard, against the score server stand-in on a free loopback port.
    /// </summary>
    public class HighScoreTests : IDisposable
    {
        /// <summary>
        /// Chosen once per instance, and xUnit makes a new instance for each test.
        /// </summary>
        private readonly int port = FreePort();
        private HttpListener server;

        public HighScoreTests()
        {
            Game.server = "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            server?.Close();
            Game.server = "http://127.0.0.1:9";
        }

        [Fact]
        public void ANewBestIsSentToTheServerAndShowsOnTheLeaderboard()
        {
            server = ScoreServer.Program.Start(port);
            Game.Play(1);
            Game.KillWave();
            int coins = Score.GetCoin();
            Game.FullBoardWithNoGroup();
            Game.Do("wait 2.7");

            // The server is polled up to 50 times, 100 milliseconds apart, until it returns this
            // device's score as the coins earned, so the leaderboard is read only after the upload
            // has arrived.
            for (int i = 0; i < 50 && Get("getDiem?game_id=451&mark=" + SystemInfo.deviceUniqueIdentifier) != coins.ToString(); i++)
            {
                Thread.Sleep(100);
            }
            string shown = Game.Do("click GameOverMenu", "wait 0.82", "click Score", "wait 1", "show");

            Assert.InRange(coins, 1, 2);
            Assert.Contains("Content/1/Name: Player", shown);
            Assert.Contains("Content/1/Score: " + coins, shown);
            Assert.Equal("Top1", GameObject.Find("Content").transform.GetChild(0).FindChild("Title").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void TheLeaderboardShowsPagesOfThirtyWithTitlesForTheTopThree()
        {
            server = ScoreServer.Program.Start(port);
            // Scores 1 to 65 under names P1 to P65, so in descending order P65 comes first and P36
            // thirtieth.
            for (int i = 1; i <= 65; i++)
            {
                Get($"score.jsp?partner_id=1&game_id=451&score={i}&name=P{i}&mark=m{i}&email=");
            }
            Game.Start();

            string shown = Game.Do("click Score", "wait 1", "show");

            Transform content = GameObject.Find("Content").transform;
            // A page holds 30 rows; the top three carry title sprites and the fourth none, and the
            // third row's order number is hidden where its title stands.
            Assert.Equal(30, content.childCount);
            Assert.Equal(new[] { "Top1", "Top2", "Top3", null },
                Enumerable.Range(0, 4).Select(i => content.GetChild(i).FindChild("Title").GetComponent<Image>().sprite?.name));
            Assert.False(content.GetChild(2).FindChild("Order").GetComponent<Text>().enabled);
            Assert.Contains("Content/4/Name: P62", shown);
            Assert.Contains("Content/30/Score: 36", shown);
            Assert.Null(GameObject.Find("Prev"));
            // Pages replace the rows: the second starts at 31 with P35 and still has 30 children,
            // the third ends at 65 with P1 and hides Next, and two Prev clicks return to P65.
            Assert.Contains("Content/31/Name: P35", Game.Do("click Next", "wait 1", "show"));
            Assert.Equal(30, content.childCount);
            Assert.Contains("Content/65/Name: P1", Game.Do("click Next", "wait 1", "show"));
            Assert.Null(GameObject.Find("Next"));
            Assert.Contains("Content/1/Name: P65", Game.Do("click Prev", "wait 1", "click Prev", "wait 1", "show"));
        }

        [Fact]
        public void WithoutTheServerItSaysSoAndLoadTriesAgain()
        {
            Game.Start();

            string shown = Game.Do("click Score", "wait 1", "show");

            // With nothing on the port the board reports a connection problem; once the server is
            // up with one score, Load fetches it and hides itself.
            Assert.Contains("Message: Internet connection problems! Please check again!", shown);
            server = ScoreServer.Program.Start(port);
            Get("score.jsp?partner_id=1&game_id=451&score=7&name=Ann&mark=a&email=");
            shown = Game.Do("click Load", "wait 1", "show");
            Assert.Contains("Content/1/Name: Ann", shown);
            Assert.Null(GameObject.Find("Load"));
        }

        private string Get(string path)
        {
            using HttpClient client = new HttpClient();
            // Blocks on the request; every path sits under /sc/ on the test port.
            return client.GetStringAsync("http://127.0.0.1:" + port + "/sc/" + path).Result;
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free loopback port, which is read back and released
            // for the server.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
