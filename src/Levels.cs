/*
 * Acts as a colour goal that a sphere named "Item" or a laser named "MainLaser" must reach. A
 * matching colour sets this instance's slot in the static on[] array, and once the first numbs
 * slots are all true, Effects plays particles, destroys objects or opens walls. Instances share
 * on[], animPlayed and number_static, so several goals in one scene cooperate, and whichever goal
 * completes the set fires its own effect lists. Start clears on[], and FixedUpdate slides wall01
 * while animPlayed is set. Much of the behaviour is keyed to the loaded scene index, and in the
 * scene named "level_editor" the slot and count come from number_static.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

//Котик мой, НЕ НАДО УПРАВЛЯТЬ ЭТИМ СКРИПТОМ ВРУЧНУЮ, пожалуйста.
//Скрипт уже настроен и переводить уровни и отвечать за них будет сам, ничего более тяжелого делать не надо :)

public class Levels : MonoBehaviour {

    //Переменная того, что этот уровень есть в мире
    public bool dont;
    //Переменная того, что для завершения нужно добить уровень
    public static bool to_finish;

    //Переменные, которые можно менять
    public GameObject levels;//Родительский объект уровней

    //Переменные для спец. активности
    public bool specialActivity;
    public string color;//Какой цвет брать, если он нужен в начале
    public int identify;//Для идентификации в общем массиве on[]
    public int number;//Добавочная переменная
    public int numbs;//На сколько надо больше переменных on[] (рассчитывается автоматически в EditorActivity)
    public GameObject[] massiveEffects;//Объекты с эффектами
    public GameObject[] destroyItems;//Объекты, которые надо уничтожить
    public GameObject wall01;//Стена, которая будет двигаться

    //Переменные для того, чтобы стены смещались не резко
    public float timer;
    //Камера
    public GameObject anim;
    //Остальное
    public static bool animPlayed;//Проигрывается ли анимация
    /// <summary>
    /// Last slot index handed out in the level editor; Start copies it into number, and Update sets
    /// numbs to one more than it.
    /// </summary>
    public static int number_static = -1;
    /// <summary>
    /// Eight slots shared by every goal in the scene; number picks this goal's slot, so number must
    /// stay within 0 to 7.
    /// </summary>
    public static bool[] on = new bool[8];//Массив активности, для того, чтобы стены смещались не резко
    // Use this for initialization
    void Start()
    {
        // A goal marked dont is taken out of its parent once and the flag is cleared; otherwise,
        // in the "level_loader" scene, it is placed under levels.
        if (dont)
        {
            //Перемещаем
            this.gameObject.transform.parent = null;
            //disable
            dont = false;
        }
        else if(!dont && Application.loadedLevelName == "level_loader")
        {
            //Перемещаем
            this.gameObject.transform.parent = levels.transform;
        }

        //Имя
        this.gameObject.name = "finish";

        if(Application.loadedLevelName == "level_editor")
        {
            // In the editor each new goal takes the current number_static as its slot.
            number = number_static;
        }

        // An optional child named "color" gets the material from Resources whose name equals
        // color, showing which colour this goal wants.
        if (transform.FindChild("color") != null)
        {
            this.transform.FindChild("color").GetComponent<Renderer>().material = Resources.Load(color) as Material;
        }

        // Every goal clears all eight slots on start, so no progress carries over from an earlier
        // scene through the static array.
        for (int i = 0; i < on.Length; i++)
        {
            if(on[i])
            {
                on[i] = false;
            }
        }
    }

    //Эффекты 
    public void Effects()
    {
        //Если это действие из общего случая
        if (!specialActivity)
        {
            // Each entry must carry a ParticleSystem.
            for (int i = 0; i < massiveEffects.Length; i++)//Проигрывание эффекта
            {
                massiveEffects[i].GetComponent<ParticleSystem>().Play();
            }
            for (int i = 0; i < destroyItems.Length; i++) //Убираем все, что надо
            {
                Destroy(destroyItems[i]);
            }
            // In scenes 6 and 7 this starts the wall01 slide in FixedUpdate; scene 7 also sets
            // numbs to 0, so none of the trigger checks can call Effects again.
            if (Application.loadedLevel == 6)
            {
                animPlayed = true;
            }
            else if (Application.loadedLevel == 7)
            {
                animPlayed = true;
                numbs = 0;
            }
        }
        else //Если это что-то спец. события
        {
            // Scene 8 clears specialActivity, so the next completed group takes the general path
            // above; the object named "GlassDetection" turns green and wall01 is hidden.
            if (Application.loadedLevel == 8)
            {
                specialActivity = false;
                GameObject.Find("GlassDetection").GetComponent<Renderer>().material = Resources.Load("green") as Material;
                wall01.active = false;
            }

            if (Application.loadedLevel == 2)
            {
                // In scene 2 the special path only stops the timer on the "TimeAction" object.
                GameObject.Find("TimeAction").GetComponent<TimeAction>().StopTimer();
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Only a sphere whose curColor equals this goal's color counts; other colours pass through
        // without effect.
        if (col.gameObject.name == "Item" && col.gameObject.GetComponent<Sphere>().curColor == color)
        {
            Debug.Log("" + this.gameObject.GetComponent<Levels>().color);

            //Если сфера нужного цвета
            on[number] = true;


            // Slots are filled from 0 upward: with numbs 3, goals numbered 0, 1 and 2 must all
            // hold matching items, and the one whose entry completes the set calls Effects. A
            // numbs outside 1 to 5 never fires here.
            if (Application.loadedLevel != 8)
            {
                if (numbs == 1 && on[0])
                {
                    Effects();
                }
                if (numbs == 2 && on[0] && on[1])
                {
                    Effects();
                }
                if (numbs == 3 && on[0] && on[1] && on[2])
                {
                    Effects();
                }
                if (numbs == 4 && on[0] && on[1] && on[2] && on[3])
                {
                    Effects();
                }
                if (numbs == 5 && on[0] && on[1] && on[2] && on[3] && on[4])
                {
                    Effects();
                }
            }
            else
            {
                // Scene 8 uses two groups: slots 0 to 4 and slots 5 to 7 each call Effects on
                // their own once all their goals are filled, and both only when numbs is 8.
                if (numbs == 8 && on[0] && on[1] && on[2] && on[3] && on[4])
                {
                    Effects();
                }
                if (numbs == 8 && on[5] && on[6] && on[7])
                {
                    Effects();
                }
            }
            // In scene 2 the glass named for the sphere's colour turns green; OnTriggerExit turns
            // it red again.
            if (Application.loadedLevel == 2)
            {
                if (col.gameObject.GetComponent<Sphere>().curColor == "green")
                {
                    GameObject.Find("glass1").GetComponent<Renderer>().material = Resources.Load("green") as Material;
                }
                if (col.gameObject.GetComponent<Sphere>().curColor == "purple")
                {
                    GameObject.Find("glass2").GetComponent<Renderer>().material = Resources.Load("green") as Material;
                }
            }


        }
    }

	void OnTriggerStay(Collider col)
	{
        // This runs on every physics step while the laser overlaps, so the slot stays set and
        // Effects can be called again on each step while the set is complete.
        if (col.gameObject.name == "MainLaser")
        {
            Debug.Log("Попал");
            //Если это лазер
            if (col.gameObject.GetComponent<MainLaser>().color == color)
            {
                // In scene 14 a matching laser hides wall01 directly; with specialActivity it also
                // disables the TimeAction component on "TimeActionoff".
                if (Application.loadedLevel == 14)
                {
                    Debug.Log("уровень");
                    if (!specialActivity)
                    {
                        Debug.Log("первый");
                        wall01.SetActive(false);
                    }
                    else if (specialActivity)
                    {
                        Debug.Log("второй");
                        GameObject.Find("TimeActionoff").GetComponent<TimeAction>().enabled = false;
                        wall01.SetActive(false);
                    }
                }
                Debug.Log("Цвет нужный");
                //Если лазер нужного цвета
                on[number] = true;


                // Same chain as in OnTriggerEnter, but applied in every scene, including 8.
                if (numbs == 1 && on[0])
                {
                    Effects();
                }
                if (numbs == 2 && on[0] && on[1])
                {
                    Effects();
                }
                if (numbs == 3 && on[0] && on[1] && on[2])
                {
                    Effects();
                }
                if (numbs == 4 && on[0] && on[1] && on[2] && on[3])
                {
                    Effects();
                }
                if (numbs == 5 && on[0] && on[1] && on[2] && on[3] && on[4])
                {
                    Effects();
                }
            }

            // In scene 15 the laser's second colour controls the wall: while it matches, wall01 is
            // hidden, and while a laser with any other second colour stays, wall01 is shown.
            if(col.gameObject.GetComponent<MainLaser>().secondcolor == color)
            {
                if (Application.loadedLevel == 15 && !specialActivity)
                {
                    wall01.SetActive(false);
                }
            }
            else
            {
                if (Application.loadedLevel == 15 && !specialActivity)
                {
                    wall01.SetActive(true);
                }
            }
        }
	}
	void OnTriggerExit(Collider col)
	{
        // Leaving clears this goal's slot, so a set that was already completed can be broken
        // again.
        if (col.gameObject.name == "Item" || col.gameObject.name == "MainLaser")
        {
            //Нет активности
            on[number] = false;

            // In scene 2, taking an item out while wall01 still stands restarts the timer.
            if (Application.loadedLevel == 2 && wall01.active)
            {
                GameObject.Find("TimeAction").GetComponent<TimeAction>().StartTimer();
            }

            // The glass for the colour that left goes back to red.
            if (Application.loadedLevel == 2 && col.gameObject.GetComponent<Sphere>().curColor == "green")
            {
                GameObject.Find("glass1").GetComponent<Renderer>().material = Resources.Load("red") as Material;
            }
            if (Application.loadedLevel == 2 && col.gameObject.GetComponent<Sphere>().curColor == "purple")
            {
                GameObject.Find("glass2").GetComponent<Renderer>().material = Resources.Load("red") as Material;
            }
        }

        // This check sits outside the name test, so in scenes 14 and 15 any collider leaving shows
        // wall01 again unless specialActivity is set.
        if (Application.loadedLevel == 14 || Application.loadedLevel == 15)
        {
            if (!specialActivity)
            {
                wall01.SetActive(true);
            }
        }
	}

    void Update()
    {

        // Debug aid: R logs the first five slots.
        if (Input.GetKeyDown(KeyCode.R))
        {
            Debug.Log(on[0]);
            Debug.Log(on[1]);
            Debug.Log(on[2]);
            Debug.Log(on[3]);
            Debug.Log(on[4]);
        }
        if (Application.loadedLevelName == "level_editor")
        {
            // In the editor the required count follows the highest slot handed out; for example,
            // number_static 2 gives numbs 3.
            numbs = number_static+1;
        }
        
    }
	void FixedUpdate()
	{
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so the slide lasts about 1.5 s of
        // game time. At a fixed step of 0.02 s that is about 76 steps, moving wall01 about 11.4
        // units in scene 2, 3.8 in scene 6 and 2.3 in scene 7.
        if (animPlayed)
        {
            if (Application.loadedLevel == 2)
            {
                timer += Time.deltaTime;
                wall01.transform.position += new Vector3(0.15f, 0, 0);
                if (timer > 1.5f)
                {
                    animPlayed = false;
                }
            }
            else if (Application.loadedLevel == 6)
            {
                timer += Time.deltaTime;
                wall01.transform.position += new Vector3(0.05f, 0, 0);
                if (timer > 1.5f)
                {
                    animPlayed = false;
                }
            }
            else if (Application.loadedLevel == 7)
            {
                timer += Time.deltaTime;
                wall01.transform.position += new Vector3(0.03f, 0, 0);
                if (timer > 1.5f)
                {
                    animPlayed = false;
                }
            }
        }
	}
}
