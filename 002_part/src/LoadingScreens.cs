/*
 * Shows a loading screen with a random background and tip while it loads, in the background, the
 * scene that LevelManager.LoadScene saved under SceneToLoad; Unity switches to that scene when the
 * load completes.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoadingScreens : MonoBehaviour
{
    public UI2DSprite BGSprite;
    public UILabel RandomTextLbl;
    public Sprite[] RandomSprite;
    public string[] RandomText;

    void Start()
    {
        string levelToLoad = PlayerPrefs.GetString("SceneToLoad");
        StartCoroutine(DisplayLoadingScreen(levelToLoad));
        GenerateRandom();


        SA_Singleton<UM_AdManager>.instance.Init();
    }

    void Update()
    {

    }

    public void GenerateRandomSprite()
    {

        // Random.Range with int arguments excludes the upper bound, so the index stays inside the
        // array; the array needs at least one entry.
        int RandomNum = UnityEngine.Random.Range(0, RandomSprite.Length);
        BGSprite.sprite2D = RandomSprite[RandomNum];

    }

    public void GenerateRandomText()
    {

        int RandomNum = UnityEngine.Random.Range(0, RandomText.Length);
        RandomTextLbl.text = RandomText[RandomNum];

    }

    public void GenerateRandom()
    {
        GenerateRandomSprite();
        GenerateRandomText();
    }

    IEnumerator DisplayLoadingScreen(string level)
    {

        AsyncOperation async = Application.LoadLevelAsync(level);

        while (!async.isDone)
        {
            yield return null;
        }
    }
}
