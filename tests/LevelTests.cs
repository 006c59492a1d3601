/*
 * Plays the main scene through Game's click, wait and key commands and asserts what it leaves
 * behind: scene loads and the stored unlock level, panel and lock visibility, colour choice, round
 * end, rigidbodies near the hole, the quad's cutoff ramp and the promo banners. The promo test
 * serves JSON and a picture from a local HTTP server and checks the logged bridge calls and store
 * link.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class LevelTests
{
    [Fact]
    public void ChoosingALevelRaisesTheUnlockAndLoadsItAndTheLocksHide()
    {
        Open("mainGamePlay");
        // Before any choice all ten locks are active.
        Assert.True(Enumerable.Range(1, 10).All(i => Get("Lock" + i).activeSelf));
        // Selecting 3 loads scene "3" and stores 3 as unlock; the wait gives the load time to
        // finish.
        Do("click GameModeSelection slect 3", "wait 0.1");
        Assert.Equal("3", SceneManager.GetActiveScene().name);
        Assert.Equal(3, PlayerPrefs.GetInt("unlock"));
        Assert.True(main.startPlay && Shown("PauseButton"));
        Do("click Main play menu", "wait 0.1", "click GameModeSelection slect 2", "wait 0.1");
        Assert.Equal("2", SceneManager.GetActiveScene().name);
        // Choosing the lower level 2 leaves unlock at 3, so the stored value is not lowered.
        Assert.Equal(3, PlayerPrefs.GetInt("unlock"));
        Do("click Main play menu", "wait 0.1");
        // With unlock at 3, Lock1 and Lock2 are hidden and Lock3 stays active.
        Assert.Equal(new[] { false, false, true }, new[] { 1, 2, 3 }.Select(i => Get("Lock" + i).activeSelf));
    }

    [Fact]
    public void FreeRunAndLevelListOpenFromTheMenu()
    {
        Open("mainGamePlay");
        // Selection codes 101 and 100 open panels instead of loading a numbered level scene.
        Do("click GameModeSelection slect 101");
        Assert.True(Shown("LevelPanel"));
        Assert.Equal(new Vector3(0f, 414f, 0f), Get("FreerunButton").transform.localPosition);
        Do("click GameModeSelection slect 100");
        Assert.True(!Shown("SelectionPanel") && Shown("FreerunPanel") && Shown("PlayButton") && Shown("ChangeButton"));
    }

    [Fact]
    public void MainPanelButtonsPlayPauseCancelAndChangeColour()
    {
        Open("mainGamePlay");
        Assert.Equal("Best 0", Text("BestText"));
        Do("click Main play change");
        Assert.True(Shown("ChangePanel") && Shown("Check1"));
        Assert.Equal("Ok", Text("ChangeText"));
        // Colour index 3 activates only the fourth check and sets playerColor to player[3].
        Do("click Main change 3");
        Assert.Equal(new[] { false, false, false, true }, new[] { 1, 2, 3, 4 }.Select(i => Get("Check" + i).activeSelf));
        Assert.Equal(Script<main>("Main").player[3], Script<main>("Main").playerColor.color);
        // The second "play change" closes the panel and restores the button text, so the command
        // toggles.
        Do("click Main play change");
        Assert.True(!Shown("ChangePanel") && Text("ChangeText") == "Change Color");
        Do("click Main play play", "click Main play pause");
        Assert.True(!Shown("MainPanel") && Shown("PausePanel") && Shown("Controller") && main.isPaused);
        // Cancel resumes play: the pause panel hides and isPaused clears while startPlay stays
        // true.
        Do("click Main play cancel");
        Assert.True(Shown("PauseButton") && !Shown("PausePanel") && !main.isPaused && main.startPlay);
        Do("click Main play retry", "wait 0.1");
        Assert.True(!Shown("MainPanel") && Shown("PauseButton") && main.startPlay);
        Do("click Main play menu", "wait 0.1");
        // The chosen colour is still marked after returning to the menu.
        Assert.True(Get("Check4").activeSelf && !Get("Check1").activeSelf);
    }

    [Fact]
    public void RoundEndsWhenNoAboveGroundObjectIsLeftAndEscapeQuits()
    {
        Open("mainGamePlay");
        // timer.over is static, so it is reset here in case an earlier test left it set.
        timer.over = false;
        Do("wait 1");
        Assert.False(timer.over);
        foreach (var g in GameObject.FindGameObjectsWithTag("aboveGround"))
            UnityEngine.Object.Destroy(g);
        // Destroy takes effect at the end of the frame, so the wait is needed before the round can
        // see no object left.
        Do("wait 0.1");
        Assert.True(timer.over);
        Do("key Escape");
        Assert.True(Host.quit);
    }

    [Fact]
    public void HoleGivesARigidbodyOnlyToAboveGroundAndCarsAndTakesItBack()
    {
        Open("mainGamePlay");
        foreach (var name in new[] { "Box1", "Taxi", "Rock" })
            Get(name).transform.position = new Vector3(0f, 0f, 1f);
        Do("wait 0.02");
        Assert.Equal(new[] { true, true, false }, new[] { "Box1", "Taxi", "Rock" }.Select(n => Get(n).GetComponent<Rigidbody>() != null));
        // Moving Box1 away removes its Rigidbody again.
        Get("Box1").transform.position = new Vector3(10f, 0f, 0f);
        Do("wait 0.02");
        Assert.Null(Get("Box1").GetComponent<Rigidbody>());
        Assert.True(Script<onTrigger>("Hole").g.velocity.y > 0f);
    }

    [Fact]
    public void QuadCutoffRampsEveryTenSeconds()
    {
        Open("mainGamePlay");
        Do("wait 15");
        // After 15 seconds one ten-second step has passed; the cutoff is compared to two decimal
        // places.
        Assert.Equal(5f / 10.1f, Script<Renderer>("Quad").material.GetFloat("_Cutoff"), 2);
    }

    /// <summary>
    /// Served as the banner picture; the test later reads the resulting texture's height.
    /// </summary>
    static readonly byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 2, 0, 0, 0, 3 };

    [Fact]
    public void PromoStartsAndBannersShowTheirDataFromALocalServerAndOpenTheStorePage()
    {
        // Binding port 0 lets the system pick a free port, which is released so HttpListener can
        // take it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        // The lambda captures this variable, so reassigning json later changes what the server
        // returns.
        string json = "{\"bit\":1,\"url\":\"https://cdn.example/pic.png\",\"pakagenname\":\"com.example.game\"}";
        Task.Run(() =>
        {
            while (server.IsListening)
            {
                var c = server.GetContext();
                // Every path other than /pic.png gets the current JSON.
                var body = c.Request.Url.AbsolutePath == "/pic.png" ? png : Encoding.UTF8.GetBytes(json);
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
        });
        // Set before Open and cleared in finally so later tests don't see it.
        Environment.SetEnvironmentVariable("WWW_HOST", "http://127.0.0.1:" + port);
        try
        {
            Open("mainGamePlay");
            Assert.Contains("network.cusomeads.com.customads.AndrodiUnityBrigde.Call(com.unity3d.player.UnityPlayer.currentActivity, q)", log);
            Assert.False(Shown("BannerImage") || Shown("BigBannerButton"));
            Do("wait 0.1", "click Banner BannerClick");
            Assert.True(Shown("BannerImage") && Shown("BigBannerButton"));
            Assert.Equal(3, Script<Image>("BigBannerButton").sprite.texture.height);
            // The store link ends with pakagenname from the JSON.
            Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", log);
            Assert.Contains("network.cusomeads.com.customads.AndrodiUnityBrigde.LogEvent(com.unity3d.player.UnityPlayer.currentActivity, visit app from banner)", log);
            // Without url or pakagenname, clicking the big banner logs the visit event but opens
            // no link, and close removes BigBanner.
            json = "{\"bit\":1}";
            Open("mainGamePlay");
            Do("wait 0.1", "click BigBanner BannerClick", "click BigBanner close");
            Assert.DoesNotContain(log, l => l.StartsWith("OpenURL"));
            Assert.Contains(log, l => l.EndsWith("visit app from big banner)"));
            Assert.Null(GameObject.Find("BigBanner"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("WWW_HOST", null);
            server.Stop();
        }
    }
}
