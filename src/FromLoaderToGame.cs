/*
 * On start, builds the name texture through the NameTextureManager singleton, then loads the
 * track_ccao scene additively inside a coroutine.
 */
using UnityEngine;
using System.Collections;

public class FromLoaderToGame : MonoBehaviour
{
    private void Awake()
    {
        Debug.Log(@"**************************************************************");
        Debug.Log("track_loader_to_game" + " - FromLoaderToGame");
        Debug.Log(@"**************************************************************");
    }

	private void Start () 
    {
        StartCoroutine(LoadNextStage());
	}

    IEnumerator LoadNextStage()
    {
        NameTextureManager.Instance.BuildTexture();
        // Yielding the async operation resumes the coroutine once the load completes; additive
        // loading keeps the current scene's objects alive.
        yield return Application.LoadLevelAdditiveAsync("track_ccao");
    }
}
