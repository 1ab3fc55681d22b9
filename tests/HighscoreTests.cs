/*
 * Checks the highscore board against a LeaderboardServer on a local port, which the stub WWW
 * reaches through the http_proxy variable. One test uploads two players from separate sessions and
 * reads back the ranked rows, the player's own row and the scrollbar; the other points the proxy
 * at a port with nothing listening and expects the board to stay on its loading state. Each test
 * clears the variable in finally, so later requests in the same process go direct.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HighscoreTests : Play
{
    /// <summary>
    /// Binding port 0 lets the system pick an unused loopback port; the listener is stopped at once
    /// so the server, or nothing at all, can take that number.
    /// </summary>
    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// Flattens a row into rank text, name, score, avatar sprite name and rank sprite name, the
    /// order the expected arrays use.
    /// </summary>
    static string[] Row(Transform row)
    {
        return new[] { "RankText", "Name", "Score" }.Select(n => row.Find(n).GetComponent<Text>().text)
            .Append(row.Find("Avatar").GetComponent<Image>().sprite.name).Append(row.Find("Rank").GetComponent<Image>().sprite.name).ToArray();
    }

    [Fact]
    public void UploadsComeBackRankedWithTheOwnRow()
    {
        int port = FreePort();
        using LeaderboardServer server = new LeaderboardServer(port);
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        try
        {
            // First session: Bo Lee at level 3 opens the board, which sends his score to the
            // server; Host.Start(null) then starts the game anew and Ann logs in as a second
            // player.
            Login("Bo Lee", 3);
            PlayerPrefs.SetInt("XPlevel", 3);
            Do("scene Highscore", "wait 0.2");
            Host.Start(null);
            Login("Ann", 1);
            // 250.5 xp shows as a score of 250, below Bo Lee's 3000, so Ann ranks second with the
            // silver badge.
            PlayerPrefs.SetFloat("xp", 250.5f);
            Do("tap HighscoreButton", "wait 2");

            Transform panel = Obj("HighscorePanel").transform;
            Assert.False(Shown("Board/Loading"));
            Assert.Equal(2, panel.childCount);
            Assert.Equal(new[] { "1", "Bo Lee", "3000", "avatar 3", "rank gold" }, Row(panel.GetChild(0)));
            Assert.Equal(new[] { "2", "Ann", "250", "avatar 1", "rank silver" }, Row(panel.GetChild(1)));
            Assert.Equal(Row(panel.GetChild(1)), Row(Obj("OwnRow").transform));
            Assert.Equal(1f, Get<Scrollbar>("Scrollbar").value);
        }
        finally { Environment.SetEnvironmentVariable("http_proxy", null); }
    }

    [Fact]
    public void WithTheServerDownTheListStaysLoading()
    {
        // Nothing listens on this free port, so every request through the proxy fails and the
        // download reports an error.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + FreePort());
        try
        {
            Login();
            Do("scene Highscore", "wait 1");
            Assert.True(Shown("Board/Loading"));
            Assert.Equal(0, Obj("HighscorePanel").transform.childCount);
            Assert.Contains("error downloading", output.ToString());
        }
        finally { Environment.SetEnvironmentVariable("http_proxy", null); }
    }
}
