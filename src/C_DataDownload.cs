/*
 * Drives a startup screen: on the first scene entry per process it waits half a second and loads
 * the main menu, while Update mirrors any active bundle download's progress into the progress
 * image. CacheDownLoad fetches each URL in order into the shared static bundle list, and f_Restart
 * slides the error panel away before retrying.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class C_DataDownload : MonoBehaviour
{

    WWW download;
    public GameObject mv_progress;
    public static List<AssetBundle> ml_assets = new List<AssetBundle>();
    public GameObject mv_panel_error;
    /// <summary>
    /// Static, so it survives scene reloads, and returning to this scene later skips the automatic
    /// menu load.
    /// </summary>
    public static bool first_enter_scene;
    bool connect;
    public C_Fade mv_Fade;
    public List<string> ml_url = new List<string>();

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true; // Game keeps running while in the background
        if (!first_enter_scene)
        {
            f_Download();
            first_enter_scene = true;
        }
    }


    private IEnumerator DownLoad()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("main_menu");
    }

    private IEnumerator CacheDownLoad()
    {
        int count = 0;
        while (count < ml_url.Count)
        {
            // Version 1 means a cached copy is reused instead of being downloaded again.
            download = WWW.LoadFromCacheOrDownload(ml_url[count], 1);
            yield return download;
            ml_assets.Add(download.assetBundle);
            count++;
        }
        Application.LoadLevel("main_menu");
    }



    void Update()
    {
        if (download != null)
        {
            Debug.Log("Downloading" + download.progress + " " + download.url);
            mv_progress.GetComponent<Image>().fillAmount = download.progress;
        }
    }


    private IEnumerator checkInternetConnection(System.Action<bool> action)
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        // Any error, including having no network, reports false.
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
    }


    public void f_Download()
    {
        StartCoroutine(DownLoad());
    }

    public void f_Exit()
    {
        Application.Quit();
    }

    public void f_Restart()
    {
        mv_panel_error.transform.DOLocalMoveY(450f, 1f);
        f_Download();
    }
}
