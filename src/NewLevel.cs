using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Characters.FirstPerson;

public class NewLevel : MonoBehaviour {


    //Переменные интенсивности света
    public float intensity;

    public GameObject cursor;
    public GameObject cam;
    public GameObject theend;

    //Начать ли блюр
    private bool blur;
    private float timer;

	//При старте
    void Awake()
    {

        //Интенсивность света в минуса, если это первый уровень или больше
		if (Application.loadedLevel >= 1)
		{
			
			intensity = -10;
			RenderSettings.ambientIntensity = -10;
			bluroff = true;
            Blur.iterations = 20;

		}

    }

    public bool bluroff;
    public float timer2;

    //При входе в триггер
    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.name == "FPSController")
        {
            GameObject.Find("FirstPersonCharacter").GetComponent<Blur>().enabled = true;
            // Blocks the Escape menu while the fade-out runs.
            GameObject.Find("Menu").GetComponent<Menu>().can = false;
            //Включаем блюр
            blur = true;
            // The fade-in stops, so it cannot cancel the fade-out's steps.
            bluroff = false;

            //Если добили до уровня - на уровень вверх
            if (PlayerPrefs.GetInt("level") < Application.loadedLevel + 1)
            {
                PlayerPrefs.SetInt("level", Application.loadedLevel + 1);
            }

            //Если последний уровень - загружаем меню
            if (Application.loadedLevel == 15)
            {
                // The last level goes straight to the menu without fading out.
                Application.LoadLevel(0);
            }
        }
    }


    //Каждый кадр
    void Update()
    {
        if (blur)
        {
            //Делаем зрение все меньше и меньше
            RenderSettings.ambientIntensity = intensity;

            Blur.iterations += Time.deltaTime * 40f;

            intensity -= 0.01f;
            // The check reads the value set before the decrement, e.g. from 0.45 it takes about 95
            // frames at 0.01 each to reach -0.5.
            if (RenderSettings.ambientIntensity <= -0.5f)
            {
                //Меняем уровень
                Application.LoadLevel(Application.loadedLevel + 1);
            }
        }
        if (bluroff)
        {
            RenderSettings.ambientIntensity = intensity;

            Blur.iterations -= Time.deltaTime * 5f;

            // Climbs by 1 per frame from -10 to -2 in 8 frames, then by 0.01 per frame up to 0.45.
            if (intensity <= -2)
            {
                intensity++;
            }
            else if (intensity < 0.45)
            {
                intensity += 0.01f;
            }

            GameObject.Find("FirstPersonCharacter").GetComponent<Blur>().enabled = true;
            GameObject.Find("Menu").GetComponent<Menu>().can = false;

            // Blur falling from 20 at 5 per second takes about 4 s; the menu stays locked until
            // both the blur and the light are done.
            if (Blur.iterations <= 0 && !blur && intensity >= 0.44)
            {
                bluroff = false;
                GameObject.Find("Menu").GetComponent<Menu>().can = true;
                GameObject.Find("FirstPersonCharacter").GetComponent<Blur>().enabled = false;
                // Sets the blur back to its base strength for later use.
                Blur.iterations = 3f;
            }
        }
    }
}
