/*
 * Half a second after start, loads "SampleScene" in the background with activation held back, then
 * each frame shows progress as a percentage and lets the scene switch once progress passes 0.85.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public GameObject text;

    private AsyncOperation mAsyncOperation;

    void Start()
    {
        Invoke("startGame", 0.5f);
    }

    private void startGame()
    {
        StartCoroutine(LoadSceneFunction());
    }

    // Update is called once per frame
    void Update()
    {
        UpdateSlider();
    }

    IEnumerator LoadSceneFunction()
    {
        text.SetActive(true);
        mAsyncOperation = SceneManager.LoadSceneAsync("SampleScene");
        mAsyncOperation.allowSceneActivation = false;

        yield return mAsyncOperation;
    }

    private void UpdateSlider()
    {
        if (mAsyncOperation != null)
        {
            // Progress 0.456 gives Floor(45.6) = 45, shown as "45%".
            text.GetComponent<Text>().text = "正在加载中：" + Mathf.Floor(mAsyncOperation.progress / 0.01f) + "%";
            //加载进度  
            if (mAsyncOperation.progress > 0.85f)
            {
                // With activation held, Unity stops progress at 0.9, so this threshold is what
                // lets loading finish.
                mAsyncOperation.allowSceneActivation = true;
            }
        }
    }
}
