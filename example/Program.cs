// The host's part for the first scene, "Menu": scenes are not written, so this builds it as the engine would load it,
// then clicks the MainMenu button named on each input line and prints what a player sees after about 2.5 s.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    private static readonly string[] Buttons = { "NewGame", "Man", "Woman", "NewStart", "Continue", "Music", "Back", "Valuation", "Exit" };
    private static readonly string[] Panels = { "main buttons", "hero choice", "start" };

    public static void Main()
    {
        string loaded = null;
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        MainMenu menu = new GameObject("Menu").AddComponent<MainMenu>();
        menu.gameObject.AddComponent<Animator>();
        menu.canvas = new GameObject("Canvas");
        menu.sound = new GameObject("Sound").AddComponent<Image>();
        menu.sound.transform.parent = menu.canvas.transform;
        menu.sound_on = new Sprite();
        menu.sound_off = new Sprite();
        for (int i = 0; i < 3; i++)
        {
            menu.panel[i] = new GameObject("Panel" + i);
            menu.panel[i].transform.parent = menu.canvas.transform;
            menu.panel[i].SetActive(false);
        }
        menu.cont = new GameObject("Continue");
        menu.cont.transform.parent = menu.panel[0].transform;
        Host.Run(2.5f);
        Show(menu);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            Console.WriteLine("> " + line);
            if (Array.IndexOf(Buttons, line) < 0)
            {
                Console.WriteLine("  no such button; the buttons: " + string.Join(", ", Buttons));
                continue;
            }
            typeof(MainMenu).GetMethod(line).Invoke(menu, null);
            Host.Run(2.5f);
            Show(menu);
            if (loaded != null)
            {
                Console.WriteLine("  scene \"" + loaded + "\" loaded (not written here): end");
                return;
            }
            if (Application.quitRequested)
            {
                Console.WriteLine("  the game asked to quit: end");
                return;
            }
        }
    }

    private static void Show(MainMenu menu)
    {
        string shown = "";
        for (int i = 0; i < 3; i++) if (menu.panel[i] && menu.panel[i].activeInHierarchy) shown += (shown == "" ? "" : ", ") + Panels[i];
        Console.WriteLine("  shown: " + (shown == "" ? "no panel" : shown) + "; Continue " + (menu.cont && menu.cont.activeInHierarchy ? "shown" : "hidden")
            + "; sound " + (menu.sound.sprite == menu.sound_on ? "on" : "off"));
        if (Application.openedURL != null) Console.WriteLine("  URL asked for: " + Application.openedURL);
        Application.openedURL = null;
        Console.WriteLine("  saved: Continue " + PlayerPrefs.GetInt("Continue") + ", Color " + PlayerPrefs.GetInt("Color")
            + ", Stage " + PlayerPrefs.GetInt("Stage") + ", Music " + PlayerPrefs.GetInt("Music"));
    }
}
