// Does the Unity engine's part: builds each scene's objects, runs the frames, and turns typed lines
// into keys, contacts and button clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Loads the title scene and prints its status line. Then each line read runs one step and
    /// prints the status again. The loop ends at end of input or once Application.Quit has set the
    /// flag.
    /// </summary>
    public static void Main()
    {
        Load("GirisScene");
        Console.WriteLine(Line());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Step(line);
            Console.WriteLine(Line());
        }
    }

    /// <summary>
    /// Objects are spaced along x by the scene's object count, which already includes the new
    /// object because the constructor adds it. After Load clears the list, the Player gets x 1 and
    /// the Camera, made ninth, gets x 9, so each object has its own position.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", bool active = true)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(GameObject.all.Count, 0f, 0f);
        gameObject.SetActive(active);
        return gameObject;
    }

    static GameObject Solid(GameObject gameObject, bool isTrigger = false)
    {
        gameObject.AddComponent<Collider2D>().isTrigger = isTrigger;
        return gameObject;
    }

    public static void Load(string sceneName)
    {
        // Clearing first drops the previous scene's objects, so Find and every frame pass see only
        // the new scene; Time.timeScale is not touched and carries over.
        GameObject.all.Clear();
        SceneManager.activeScene = sceneName;
        if (sceneName == "GirisScene") Make("MainMenu").AddComponent<MainMenu>();
        if (sceneName == "StoryScene") Make("Story").AddComponent<StartGame>();
        if (sceneName == "OyunSahnesi")
        {
            GameObject player = Solid(Make("Player", "Player"));
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<Animator>();
            player.AddComponent<PlayerController>();
            Kazandin kazandin = player.AddComponent<Kazandin>();
            CicekToplayici toplayici = player.AddComponent<CicekToplayici>();
            for (int i = 1; i <= 3; i++) Solid(Make("Cicek" + i, "Cicek"), true);
            Kapulubi kapulubi = Solid(Make("Kapulubi"), true).AddComponent<Kapulubi>();
            Solid(Make("Finish", "Finsih"), true);
            Solid(Make("Ground", "Platform"));
            Solid(Make("Water", "Water"));
            CameraFollow camera = Make("Camera").AddComponent<CameraFollow>();
            camera.transform.position += new Vector3(0f, 0f, -10f);
            camera.target = player.transform;
            camera.offset = new Vector3(2f, 1f, 0f);

            GameObject eTusYazisi = Make("ETusYazisi", active: false);
            GameObject diyalogPanel = Make("DiyalogPanel", active: false);
            Text diyalogMetni = Make("DiyalogMetni").AddComponent<Text>();
            kazandin.kazanmaPanel = Make("KazanmaPanel", active: false);
            kazandin.cicekMiktar = Make("CicekMiktar").AddComponent<Text>();
            kazandin.cicekMiktar.text = "0";
            // One prompt, one dialogue panel, one dialogue text and one Kazandin are shared by the
            // flower collector, the Kapulubi and Kazandin.
            kazandin.eTusYazisi = toplayici.eTusYazisi = kapulubi.eTusYazisi = eTusYazisi;
            toplayici.diyalogPanel = kapulubi.diyalogPanel = diyalogPanel;
            toplayici.diyalogMetni = kapulubi.diyalogMetni = diyalogMetni;
            toplayici.kazandinScript = kapulubi.kazandinScript = kazandin;
            Make("Settings").AddComponent<SettingsMenu>().settingsPanel = Make("SettingsPanel", active: false);
        }
        // Start goes out only after every object is built and wired, so each Start sees its fields
        // set; the snapshot keeps the loop valid if a Start adds or destroys objects.
        foreach (GameObject gameObject in GameObject.all.ToArray()) gameObject.SendMessage("Start");
    }

    // One typed line, then one frame.
    public static void Step(string line)
    {
        // Splitting into at most two parts keeps the rest as the object name, so "touch Cicek1"
        // gives touch and Cicek1; an empty line still runs a frame.
        string[] words = line.Trim().Split(' ', 2);
        // A key counts as pressed for this one frame only, while the axis set by right, left or
        // stop stays held over later lines until changed.
        Input.keyDown = null;
        if (Enum.TryParse(words[0], out KeyCode key)) Input.keyDown = key;
        else if (words[0] == "right") Input.horizontal = 1f;
        else if (words[0] == "left") Input.horizontal = -1f;
        else if (words[0] == "stop") Input.horizontal = 0f;
        else if (words[0] == "touch" || words[0] == "leave") Contact(words[0] == "touch", GameObject.Find(words[1]));
        else if (words[0] != "") Click(words[0]);
        Frame();
    }

    static void Contact(bool touch, GameObject other)
    {
        // A touch first moves the player onto the other object's position. If either collider is a
        // trigger, both sides get the enter or exit message with the other's collider. Two solid
        // colliders get a collision enter on touch and nothing on leave.
        GameObject player = GameObject.Find("Player");
        if (touch) player.transform.position = other.transform.position;
        Collider2D playerCollider = player.GetComponent<Collider2D>(), otherCollider = other.GetComponent<Collider2D>();
        if (playerCollider.isTrigger || otherCollider.isTrigger)
        {
            string message = touch ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            player.SendMessage(message, otherCollider);
            other.SendMessage(message, playerCollider);
        }
        else if (touch)
        {
            player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
            other.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player });
        }
    }

    // A button wired to the public method of that name.
    static void Click(string methodName)
    {
        // Every behaviour on an active object with a public method of this name runs it without
        // arguments, so a name found on several behaviours runs each; a name found nowhere does
        // nothing.
        foreach (GameObject gameObject in GameObject.all.Where(g => g.activeSelf).ToArray())
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
                behaviour.GetType().GetMethod(methodName)?.Invoke(behaviour, null);
    }

    static void Frame()
    {
        // FixedUpdate is skipped while timeScale is 0, so a paused game runs Update and LateUpdate
        // only.
        foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" })
        {
            if (message == "FixedUpdate" && Time.timeScale == 0f) continue;
            // Each pass walks a snapshot, and the Contains check skips an object destroyed earlier
            // in the same pass.
            foreach (GameObject gameObject in GameObject.all.ToArray())
                if (gameObject.activeSelf && GameObject.all.Contains(gameObject)) gameObject.SendMessage(message);
        }
        // A requested scene loads only after all three passes, and the request is cleared first so
        // the new scene starts with none pending.
        string requested = SceneManager.requestedScene;
        SceneManager.requestedScene = null;
        if (requested != null) Load(requested);
    }

    /// <summary>
    /// Builds the status line: the scene, timeScale, and each active object's name with its text in
    /// quotes if it has a Text. Then come the player's velocity, facing scale and animator
    /// parameters and the camera position, joined by " | ", for example GirisScene | timeScale 1 |
    /// MainMenu.
    /// </summary>
    public static string Line()
    {
        List<string> parts = new List<string> { SceneManager.GetActiveScene().name, "timeScale " + Time.timeScale };
        foreach (GameObject gameObject in GameObject.all.Where(g => g.activeSelf))
        {
            Text text = gameObject.GetComponent<Text>();
            parts.Add(text == null ? gameObject.name : $"{gameObject.name} \"{text.text}\"");
        }
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            parts.Add($"velocity {player.GetComponent<Rigidbody2D>().linearVelocity} scale.x {player.transform.localScale.x}");
            parts.AddRange(player.GetComponent<Animator>().parameters.Select(p => $"{p.Key} {p.Value}"));
        }
        GameObject camera = GameObject.Find("Camera");
        if (camera != null) parts.Add("camera " + camera.transform.position);
        return string.Join(" | ", parts);
    }
}
