/*
 * Shows Connecting... and then Loading... for half a second each, then loads the wheel scene
 * asynchronously, with the coroutine running until the load completes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loader : MonoBehaviour {
	private AsyncOperation async;
	public Text txt;

   private void Awake()
    {
      
    }

     private void Start ()
	{
		StartCoroutine(LoadALevel("wheel"));
	}

	IEnumerator LoadALevel(string levelName)
	{
        txt.text = "Connecting...";
		yield return new WaitForSeconds(0.5f);
        txt.text = "Loading...";
		yield return new WaitForSeconds(0.5f);
		async = Application.LoadLevelAsync(levelName);
		yield return async;
	}

	private void Update ()
	{
	}
}
