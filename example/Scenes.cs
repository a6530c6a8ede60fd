// The engine's part of the game's scenes, which are not written here: each scene's builder makes
// the objects that scene holds and wires every field its scripts read, as the Inspector would.
// Objects are wired while inactive and then activated, as the engine loads a scene. Sprites,
// clips and materials are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the scenes share: the build settings, the sound manager and the loading panel.
/// </summary>
public static class Scenes
{
    public static readonly string[] buildSettings =
    {
        "mainMenu", "carSelected", "levelSelect",
        "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8", "Level9", "Level10",
    };

    static readonly List<GameObject> built = new List<GameObject>();

    /// <summary>
    /// Loads the scene by name, as the engine does before the scene's objects exist.
    /// </summary>
    internal static void Open(string sceneName)
    {
        SceneManager.scenesInBuild = buildSettings;
        SceneManager.LoadScene(sceneName);
        Engine.Frames(1);
    }

    internal static GameObject Make(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        built.Add(gameObject);
        return gameObject;
    }

    internal static T Make<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();

    internal static Text Label(string name, string text = "")
    {
        var label = Make<Text>(name);
        label.text = text;
        return label;
    }

    internal static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Activates what was built, in the order it was made, leaving the hidden objects inactive.
    /// </summary>
    internal static void Activate(params GameObject[] hidden)
    {
        foreach (var gameObject in built.ToList())
            if (!hidden.Contains(gameObject)) gameObject.SetActive(true);
        built.Clear();
    }

    internal static soundManager Sounds()
    {
        var sounds = Make<soundManager>("soundManager");
        AudioSource Source(float volume)
        {
            var source = sounds.gameObject.AddComponent<AudioSource>();
            source.volume = volume;
            return source;
        }
        sounds.bg = Source(0.7f);
        sounds.engin = Source(1f);
        sounds.skid = Source(0.4f);
        sounds.crash = Source(0.5f);
        sounds.btnClicked = Source(0.5f);
        return sounds;
    }

    internal static loadingScreen Loading()
    {
        var loading = Make<loadingScreen>("loadingPanel");
        loading.loading_Screen = loading.gameObject;
        loading.slider = loading.gameObject.AddComponent<Slider>();
        return loading;
    }

    internal static GameObject ImageObject(string name)
    {
        var gameObject = Make(name);
        gameObject.AddComponent<RectTransform>();
        gameObject.AddComponent<Image>();
        return gameObject;
    }
}
