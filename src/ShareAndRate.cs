/*
 * Opens the app's store page for rating and shares a store link through Android intents. Sharing
 * goes either through the system share chooser or straight to the Facebook app, and falls back to
 * the Facebook web sharer in the browser if launching the app throws. Every link is built from
 * Application.identifier. Update refills packagename and the share body each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShareAndRate : MonoBehaviour
{

    string subject = "This Game is Owsome";

    string body;

    /// <summary>
    /// Set only in Update and read by FB to build its link.
    /// </summary>
    string packagename;

    public AudioSource btn_clicked;

    void Update()
    {
        packagename = Application.identifier;
        body = "To try this amazing game please follow link \nhttps://play.google.com/store/apps/details?id=" + packagename;
    }

    public void rateClicked()
    {
        btn_clicked.Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    public void OnAndroidTextSharingClick()
    {
        btn_clicked.Play();
        StartCoroutine(ShareAndroidText());
    }
    /// <summary>
    /// Waits for the end of the frame, then builds an ACTION_SEND plain-text intent with subject
    /// and body, wraps it in a chooser titled "Share Via", and starts it from Unity's current
    /// Android activity.
    /// </summary>
    IEnumerator ShareAndroidText()
    {
        yield return new WaitForEndOfFrame();
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }
    public void FB()
    {
        btn_clicked.Play();
        // This local subject shadows the field, so the Facebook share uses its own subject line.
        string subject = "Share Game on Facebook";
        string message = "https://play.google.com/store/apps/details?id=" + packagename;
        try
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
            // Setting the package sends the intent only to the Facebook app. If starting it
            // throws, the catch below opens the web sharer with the same link instead.
            intentObject.Call<AndroidJavaObject>("setPackage", "com.facebook.katana");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
        catch (System.Exception)
        {
            Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + message);
        }

    }
}
