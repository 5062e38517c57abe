/*
 * Plays the game through Program.Load and Program.Step as typed lines would, then checks scenes,
 * timeScale, velocities, animator parameters and the texts and visibility of named objects.
 * Helpers reset the static input and timeScale before each load and read state back through
 * GameObject.Find, so an inactive object reads as absent. Each test walks one feature: menus,
 * running and jumping, the camera, flowers, the Kapulubi, winning, the finish and the pause panel.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so every test lives in this one class and starts from Load.
public class GameTests
{
    static void Play(string sceneName, params string[] lines)
    {
        // Time.timeScale and the held axis survive loads, so they are reset here;
        // Application.quitRequested is not, so the test that sets it clears it again.
        Time.timeScale = 1f;
        Input.horizontal = 0f;
        Program.Load(sceneName);
        Steps(lines);
    }

    static void Steps(params string[] lines)
    {
        foreach (string line in lines) Program.Step(line);
    }

    static bool Active(string name) { return GameObject.Find(name) != null; }

    static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    static T Player<T>() { return GameObject.Find("Player").GetComponent<T>(); }

    [Fact]
    public void MainMenuStartResetsPauseAndLoadsStory()
    {
        Play("GirisScene");
        // The pause is set after the load, so the assertion shows StartGame itself puts timeScale
        // back to 1.
        Time.timeScale = 0f;
        Steps("StartGame");
        Assert.Equal("StoryScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void MainMenuQuitAsksToQuit()
    {
        Play("GirisScene", "QuitGame");
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
    }

    [Fact]
    public void StoryStartsTheLevel()
    {
        Play("StoryScene", "OyunuBaslat");
        Assert.Equal("OyunSahnesi", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayerRunsAndFacesTheWayItRuns()
    {
        Play("OyunSahnesi", "right");
        Assert.Equal(5f, Player<Rigidbody2D>().linearVelocity.x);
        Assert.Equal(1f, Player<Animator>().parameters["Speed"]);
        Assert.Equal(1f, GameObject.Find("Player").transform.localScale.x);
        Steps("left");
        Assert.Equal(-5f, Player<Rigidbody2D>().linearVelocity.x);
        Assert.Equal(-1f, GameObject.Find("Player").transform.localScale.x);
    }

    [Fact]
    public void PlayerJumpsTwiceUntilItTouchesAPlatform()
    {
        Play("OyunSahnesi");
        Rigidbody2D body = Player<Rigidbody2D>();
        float Jump(string key)
        {
            // Zeroing first makes the returned y only this frame's change: with the stub's mass of
            // 1, 10 is one jump and 0 means the jump was refused.
            body.linearVelocity = new Vector2(0f, 0f);
            Steps(key);
            return body.linearVelocity.y;
        }
        Assert.Equal(10f, Jump("Space"));
        Assert.Equal(true, Player<Animator>().parameters["Jump"]);
        Assert.Equal(10f, Jump("W"));
        // A third jump in the air gives nothing, until touching Ground, a solid collider, lets the
        // next Space jump again.
        Assert.Equal(0f, Jump("Space"));
        Steps("touch Ground");
        Assert.Equal(false, Player<Animator>().parameters["Jump"]);
        Assert.Equal(10f, Jump("Space"));
    }

    [Fact]
    public void WaterReloadsTheLevel()
    {
        // Water is solid, so touching it is a collision; the reloaded scene has a fresh count of 0
        // and Cicek1 active again.
        Play("OyunSahnesi", "touch Cicek1", "E", "touch Water");
        Assert.Equal("0", Text("CicekMiktar"));
        Assert.True(Active("Cicek1"));
    }

    [Fact]
    public void CameraMovesTowardThePlayerAndKeepsItsDepth()
    {
        Play("OyunSahnesi");
        Transform camera = GameObject.Find("Camera").transform;
        Vector3 before = camera.position, target = GameObject.Find("Player").transform.position;
        Steps("");
        // With Player at x 1 and Camera at x 9, the expected x is 9 + (1 + 2 - 9) * 0.125 = 8.25
        // and y is 0 + (0 + 1 - 0) * 0.125 = 0.125, using the (2, 1) offset from Load.
        Assert.Equal(before.x + (target.x + 2f - before.x) * 0.125f, camera.position.x);
        Assert.Equal(before.y + (target.y + 1f - before.y) * 0.125f, camera.position.y);
        Assert.Equal(-10f, camera.position.z);
    }

    [Fact]
    public void FlowerIsCollectedWithE()
    {
        Play("OyunSahnesi", "touch Cicek1");
        Assert.True(Active("ETusYazisi"));
        Steps("leave Cicek1");
        Assert.False(Active("ETusYazisi"));
        // The second E finds no flower and leaves the count at 1.
        Steps("touch Cicek1", "E", "E");
        Assert.Equal("1", Text("CicekMiktar"));
        Assert.False(Active("Cicek1"));
        Assert.False(Active("ETusYazisi"));
        Assert.Equal("Bir çiçek daha topladın!", Text("DiyalogMetni"));
        Steps("touch Cicek2", "leave Cicek2");
        Assert.False(Active("DiyalogPanel"));
    }

    [Fact]
    public void LeavingAnOlderFlowerKeepsTheTargetedOne()
    {
        // The later touch is the one E acts on, and leaving the earlier flower keeps the prompt.
        Play("OyunSahnesi", "touch Cicek1", "touch Cicek2", "leave Cicek1");
        Assert.True(Active("ETusYazisi"));
        Steps("E");
        Assert.True(Active("Cicek1"));
        Assert.False(Active("Cicek2"));
    }

    [Fact]
    public void KapulubiGivesOneFlower()
    {
        Play("OyunSahnesi", "touch Kapulubi", "E");
        Assert.Equal("Ben o çiçeğe gettim gettim.", Text("DiyalogMetni"));
        Steps("E");
        Assert.Equal("Yavaş lan gaç tane alıyon!.", Text("DiyalogMetni"));
        Assert.Equal("1", Text("CicekMiktar"));
        Steps("leave Kapulubi");
        Assert.False(Active("ETusYazisi"));
        Assert.False(Active("DiyalogPanel"));
    }

    [Fact]
    public void ThreeFlowersWinPauseAndLockTheCount()
    {
        Play("OyunSahnesi", "touch Cicek1", "E", "touch Cicek2", "E", "touch Cicek3", "E");
        Assert.True(Active("KazanmaPanel"));
        Assert.Equal(0f, Time.timeScale);
        // Neither Escape, the close button nor another flower from the Kapulubi lifts the win
        // pause or changes the count.
        Steps("Escape", "Escape", "Escape", "CloseSettings", "touch Kapulubi", "E");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("3", Text("CicekMiktar"));
    }

    [Fact]
    public void FinishNeedsTheCount()
    {
        // Debug.Log writes to the console in the stub, so output is captured around the steps and
        // restored before the assertions.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Play("OyunSahnesi", "touch Finish", "E");
        Console.SetOut(console);
        Assert.Contains("Henüz yeterli çiçek yok!", log.ToString());
        Assert.False(Active("KazanmaPanel"));
        // With the requirement at 0, the player, still on Finish, wins on the next E.
        Player<Kazandin>().toplamGerekliCicek = 0;
        Steps("E");
        Assert.True(Active("KazanmaPanel"));
    }

    [Fact]
    public void EscapePausesUntilClosed()
    {
        // The right press while paused leaves velocity at 0; the close button restores timeScale
        // like a second Escape, and a later Escape reopens the panel.
        Play("OyunSahnesi", "Escape", "right");
        Assert.True(Active("SettingsPanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, Player<Rigidbody2D>().linearVelocity.x);
        Steps("Escape");
        Assert.False(Active("SettingsPanel"));
        Assert.Equal(1f, Time.timeScale);
        Steps("Escape", "CloseSettings");
        Assert.False(Active("SettingsPanel"));
        Assert.Equal(1f, Time.timeScale);
        Steps("Escape");
        Assert.True(Active("SettingsPanel"));
    }

    [Fact]
    public void ReturnToMainMenuKeepsThePause()
    {
        // Load does not touch timeScale, so the pause stays on into the menu scene.
        Play("OyunSahnesi", "Escape", "ReturnToMainMenu");
        Assert.Equal("GirisScene", SceneManager.GetActiveScene().name);
        Assert.Equal(0f, Time.timeScale);
    }
}
