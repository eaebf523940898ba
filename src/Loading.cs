/*
 * Shows the "screen" texture from Resources on plane, then loads the scene whose index is in the
 * static loadingLevel asynchronously, yielding each frame until the load is done.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

    //Переменные
    public static int loadingLevel;
    public GameObject plane;
    public Texture screen;

    // Use this for initialization
    void Start()
    {
        screen = Resources.Load("screen") as Texture;
        plane.GetComponent<Renderer>().material.mainTexture = screen;
        StartCoroutine("LaunchLevel");
    }

    IEnumerator LaunchLevel()
    {
        // loadingLevel must hold the target scene index before this scene starts.
        AsyncOperation async = Application.LoadLevelAsync(loadingLevel);

        while (! async.isDone)
        {
            //Пока уровень загружается, рисуем экран загрузки, работаем...
            yield return true;
        }
    }
}
