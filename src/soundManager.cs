using UnityEngine;

/// <summary>
/// Holds the scene's five sound sources. Other scripts reach them through the object named
/// "soundManager". A saved "sound" of 0 mutes all five at start, so sound turned off in the
/// settings stays off in the next scene and at the next launch.
/// </summary>
public class soundManager : MonoBehaviour
{
    public AudioSource bg, engin, skid, crash, btnClicked;

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.HasKey("sound") && PlayerPrefs.GetInt("sound") == 0)
        {
            bg.volume = 0f;
            engin.volume = 0f;
            skid.volume = 0f;
            crash.volume = 0f;
            btnClicked.volume = 0f;
        }
    }

    /// <summary>
    /// Plays the button click.
    /// </summary>
    public void btnClickedFun()
    {
        btnClicked.Play();
    }
}
