/*
 * Downloads a package from url, saves it under the app's persistent data path and hands it to
 * Android's package installer. Upgrade sets the target path and starts DownloadAndSave, which
 * starts ShowProgress to mirror the request's progress into slider and text, then waits for the
 * request. On success the bytes go to WriteAllBytes, which writes them in chunks and then calls
 * installApp. The app quits only when installApp reports that the install activity was started.
 * The www field is shared so Close can dispose a request still in flight.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UpdateDialog : MonoBehaviour
{
    /// <summary>
    /// Download address; nothing in this class assigns it, so it has to be set from outside, e.g.
    /// in the Inspector.
    /// </summary>
    public string url;
    string pathToDownload;
    public Text text;
    /// <summary>
    /// Null until the first download starts; kept as a field so Close can reach the running
    /// request.
    /// </summary>
    WWW www = null;
    public Slider slider;
    void Start()
    {
        text.text = "Please upgrade to the latest version to continue playing Triple Chance";
        // Every progress value given to the slider is a fraction of 0 to 1, matching this range.
        slider.minValue = 0.0f;
        slider.maxValue = 1.0f;
    }
    public void Upgrade()
    {
        Debug.Log(Application.persistentDataPath + "temp");
        // installApp later wraps this same path in a java.io.File to build the content URI.
        pathToDownload = Application.persistentDataPath + "/" + Application.productName + ".apk";
        Debug.Log("pathToDownload: " + pathToDownload);
        StartCoroutine(DownloadAndSave());
    }
    public void Close()
    {
        StopCoroutine(DownloadAndSave());
        StopCoroutine(ShowProgress(www));
        // A finished request is left alone; only one still downloading is disposed.
        if (www!=null && !www.isDone)
        {
            www.Dispose();
        }
        
        this.gameObject.SetActive(false);
    }
    IEnumerator DownloadAndSave()
    {
        text.text = "Downloading...";
        www = new WWW(url);
        StartCoroutine(ShowProgress(www));
        yield return www;
        // On error the message replaces the status text and nothing is written or installed.
        if (!string.IsNullOrEmpty(www.error))
        {
            text.text = www.error;
            yield break;
        }
        byte[] bytes = www.bytes;
        text.text = "Saving to disk...";
        WriteAllBytes(pathToDownload, bytes, 4096);
    }
    IEnumerator ShowProgress(WWW www)
    {
        while (!www.isDone)
        {
            Debug.Log(www.progress * 100);
            // Rounds progress to two decimals by formatting, e.g. 0.456 becomes "0.46" and then
            // 0.46f.
            slider.value = Convert.ToSingle(www.progress.ToString("F"));
            text.text = "Downloading...\n"+ www.progress.ToString("P"); ;
            yield return new WaitForSeconds(0.1f);
        }
    }
    void WriteAllBytes(string fileName, byte[] bytes, int chunkSizeDesired = 4096)
    {
        FileStream newFile = new FileStream(fileName, FileMode.Create);
        BinaryWriter writer = new BinaryWriter(newFile);
        int length = bytes.Length;
        int offset = 0;
        // An empty download skips the loop and leaves an empty file.
        while (length > 0)
        {
            // The last chunk may be shorter: 10000 bytes in 4096-byte chunks are written as 4096,
            // 4096, then 1808.
            int nextChunkSize = Mathf.Min(chunkSizeDesired, length);
            writer.Write(bytes, offset, nextChunkSize);
            offset += nextChunkSize;
            length -= nextChunkSize;
            // Fraction written so far, e.g. 8192 of 10000 bytes gives 0.8192, shown below as
            // 81.9%.
            slider.value = (float)offset / bytes.Length;
            text.text = "Saving to disk...\n" + string.Format("{0:P1}", (float)offset / bytes.Length);
            Debug.Log(string.Format("{0:P1}", (float)offset / bytes.Length));
        }
        writer.Close();
        newFile.Close();
        text.text = "Saved in disk";
        // Quits only when the install intent was started without an exception.
        if (installApp(fileName))
            Application.Quit();
    }
    bool installApp(string apkPath)
    {
        Debug.Log("installApp started");
        bool status = true;
        try
        {
            AndroidJavaClass javaClassUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = javaClassUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject contextCompat = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            Debug.Log("1");
            // The FileProvider authority is the package name plus ".fileprovider" and must match
            // the app's declared provider.
            string fileProvider = contextCompat.Call<string>("getPackageName") + ".fileprovider";

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            string actionView = intentClass.GetStatic<string>("ACTION_VIEW");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", actionView);
            Debug.Log("2");

            int ActivityNewTask = intentClass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
            // NEW_TASK lets the intent start from the application context, and the read grant lets
            // the installer open the content URI.
            int GrantReadUriPermission = intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");
            AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", apkPath);

            AndroidJavaClass fileProviderObject = new AndroidJavaClass("android.support.v4.content.FileProvider");
            AndroidJavaObject uriObject = fileProviderObject.CallStatic<AndroidJavaObject>("getUriForFile", contextCompat, fileProvider, fileObject);
            Debug.Log("3");

            // The APK MIME type routes the view intent to the package installer.
            intentObject.Call<AndroidJavaObject>("setDataAndType", uriObject, "application/vnd.android.package-archive");
            intentObject.Call<AndroidJavaObject>("addFlags", ActivityNewTask);
            intentObject.Call<AndroidJavaObject>("addFlags", GrantReadUriPermission);

            currentActivity.Call("startActivity", intentObject);

            Debug.Log("4");
        }
        catch (System.Exception e)
        {            
            Debug.LogError("exception: " + e.ToString());
            // Any failure in the Java calls is logged and reported as false, so the app stays
            // open.
            status = false;
        }
        Debug.Log("end");
        return status;
    }
}
