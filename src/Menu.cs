/*
 * Drives the main menu and the in-game pause and settings panel. Awake restores volume from the
 * PlayerPrefs key "1" and keeps the "level" progress at 1 or more, and Start restores the
 * colour-blindness filter from the "colorblind" key. UI buttons call the public methods to switch
 * panels, load scenes by index, change the filter and save settings. Update applies the volume
 * every frame, toggles the pause state on Escape while can is true, freezes time while settings is
 * active and colours unlocked level icons. The "level" key holds the highest unlocked scene index
 * and decides which levels can be opened.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

    //Время speedrun
    public GameObject speedrun_text_obj;
    private bool speedrun_text_bool;
    public GameObject tut;
    //checker
    public GameObject[] imgs;

    public GameObject coloblind;

    //Объект времени переката
    public GameObject speedrun_obj;
    public float speedrun_timer;


    public Color green;
    /// <summary>
    /// Escape toggles the pause panel only while this is true.
    /// </summary>
    public bool can;
    //Скрипты для отключения и включения
    public GameObject player;
    public GameObject cursor;
    public GameObject cam;
    public GameObject slider;

    //Объекты
    public GameObject settings;
    public GameObject main;
    public GameObject levels;
    public GameObject levels2;
    public GameObject levels3;
    public GameObject levels_run;
    public GameObject levels2_run;
    public GameObject levels3_run;

    //Громкость
    public float volume;

    /// <summary>
    /// While true, Update recolours the level icons in one pass.
    /// </summary>
    public bool check;

    //В самом начале
    void Start()
    {
        // An empty or unknown value matches no branch and leaves SimulateColorBlindness.type as it
        // was.
        string m = PlayerPrefs.GetString("colorblind");
       
        //Выставляем модификатор
        if (m == ("Tritanopia"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Tritanopia;
        }
        else if (m == ("Protanopia"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Protanopia;
        }
        else if (m == ("NormalVision"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.NormalVision;
        }
        else if (m == ("Deuteranopia"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Deuteranopia;
        }
        else if (m == ("Protanomaly"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Protanomaly;
        }
        else if (m == ("Deuteranomaly"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Deuteranomaly;
        }
        else if (m == ("Tritanomaly"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Tritanomaly;
        }
        else if (m == ("Achromatopsia"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Achromatopsia;
        }
        else if (m == ("Achromanomaly"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Achromanomaly;
        }
    }

    /// <summary>
    /// Awake runs before Start, so volume and progress are read before the filter is restored.
    /// </summary>
    void Awake()
    {

        //Если надо записывать speedrun
        if (PlayerPrefs.GetInt("speedrun") == 1)
        {
            // Speedrun timing starts from zero only when the "speedrun" key is 1.
            speedrun_timer = 0f;
            speedrun_obj = GameObject.Find("speedrun_obj");
        }

        if (Application.loadedLevel == 0)
        {
            Cursor.visible = true;
            Screen.lockCursor = false;
        }

        // PlayerPrefs.GetFloat returns 0 for a missing key, so on a first run the listener stays
        // silent until a volume is saved.
        AudioListener.volume = 0;

        //Цвета в новом инте
        check = true;



        Debug.Log(PlayerPrefs.GetInt("level"));

        //Громкость
        volume = PlayerPrefs.GetFloat("1");

        AudioListener.volume = volume;

        // Progress 0 means nothing has been saved yet; raising it to 1 unlocks the first level.
        if (PlayerPrefs.GetInt("level") == 0)
        {
            PlayerPrefs.SetInt("level", 1);
        }
    }
    public void Speedrun()
    {
        // The speedrun panel opens only at progress 16. Otherwise the text is made visible with
        // alpha 1, and Update in scene 0 lowers the alpha by 0.005 per frame, so the text fades
        // out after 200 frames.
        if (PlayerPrefs.GetInt("level") == 16)
        {
            levels_run.SetActive(true);
        }
        else
        {
            speedrun_text_obj.GetComponent<Text>().color = new Color(5, 5, 5, 1);
        }
    }
    //Редактор
    public void LevelEditor()
    {
        // The editor is loaded as scene index 11.
        Application.LoadLevel(11);
    }

    //В меню
    public void ToMainMenu()
    {
        Application.LoadLevel(0);
    }

    //Кнопка Игра
    public void Play()
    {
        main.SetActive(false);
        levels.SetActive(true);
    }

    //Кнопка Закрыть в выборе уровня
    public void Close()
    {
        levels.SetActive(false);
        main.SetActive(true);
    }

    //Кнопка дальше
    public void Next()
    {
        // Paging only moves between levels and levels2.
        if (levels.active)
        {
            levels.SetActive(false);
            levels2.SetActive(true);
        }
    }

    //Кнопка назад
    public void Previous()
    {
        if (levels2.active)
        {
            levels.SetActive(true);
            levels2.SetActive(false);
        }
    }

    public void ColorblindSettings()
    {
        // Flips the colour-blindness panel on or off.
        if (coloblind.active)
        {
            //Выключаем

            coloblind.active = false;
        }
        else
        {
            //Включаем

            coloblind.active = true;
        }
    }

    //Кнопка новая игра
    public void NewGame()
    {
        //Возвращаем на первый уровень
        PlayerPrefs.SetInt("level", 1);
        //Загружаем его
        Application.LoadLevel(1);
    }

    public void Steam()
    {
        Application.OpenURL("http://store.steampowered.com/app/375320");
    }

    //При выборе режима игры
    public void OnClicked(Button button)
    {
        //Определяем номер кнопки
        int number = int.Parse(button.name);

        //Если этот уровень пройден - загружаем его
        if (PlayerPrefs.GetInt("level") >= number)
        {
            // Button names must be integers, or int.Parse throws. With progress 3, buttons "1" to
            // "3" load their scene, and higher ones do nothing.
            Application.LoadLevel(number);
        }

    }

    //При выборе режима
    public void ChangeMod(Button button)
    {
        // The button name is stored and read back, so it must equal one of the enum names below
        // for the filter to change.
        PlayerPrefs.SetString("colorblind", button.name);

        //Модификатор цвета
        if (PlayerPrefs.GetString("colorblind") == ("Tritanopia"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Tritanopia;
        }
        else if (PlayerPrefs.GetString("colorblind") == ("Protanopia"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Protanopia;
        }
        else if (PlayerPrefs.GetString("colorblind") == ("NormalVision"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.NormalVision;
        }
        else if (PlayerPrefs.GetString("colorblind") == ("Deuteranopia"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Deuteranopia;
        }
        else if (PlayerPrefs.GetString("colorblind") == ("Protanomaly"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Protanomaly;
        }
        else if (PlayerPrefs.GetString("colorblind") == ("Deuteranomaly"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Deuteranomaly;
        }
        else if (PlayerPrefs.GetString("colorblind") == ("Tritanomaly"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Tritanomaly;
        }
        else if (PlayerPrefs.GetString("colorblind") == ("Achromatopsia"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Achromatopsia;
        }
        else if (PlayerPrefs.GetString("colorblind") == ("Achromanomaly"))
        {
            SimulateColorBlindness.type = SimulateColorBlindness.ColorBlindnessType.Achromanomaly;
        }

        // After a choice, all panels close and the main menu returns.
        settings.SetActive(false);
        levels.SetActive(false);
        levels2.SetActive(false);
        levels3.SetActive(false);
        main.SetActive(true);
     }

    //В кнопке настроек
    public void Settings()
    {
        //Делаем видимым
        settings.SetActive(true);
        //Сразу выставляем громкость, которая была до этого
        slider.GetComponent<Slider>().value = volume;

        //Если в главном меню - отключаем меню
        if (Application.loadedLevel == 0)
        {
            // In a level the game stays visible behind settings; main is hidden only in scene 0.
            main.SetActive(false);
        }
    }

    //При выборе выхода
    public void Quit()
    {
        Application.Quit();
    }



    //Громкость изменяем этим
    public void AudioChange(float newVolume)
    {
        // The value is only stored here; Update applies it to AudioListener each frame, and
        // SaveSettings or Escape writes it to the "1" key.
        volume = newVolume;
    }
    //Каждый кадр
    public void Update()
    {
        //Выключаем время спидрана
        if (Application.loadedLevel == 0)
        {
            // The speedrun text is faded only in scene 0.
            Text speed_text = speedrun_text_obj.GetComponent<Text>();
            speed_text.color -= new Color(0, 0, 0, 0.005f);
        }

        //Обновляем громкость
        AudioListener.volume = volume;

        //Если откывается/закрывается меню
        if (Input.GetKeyDown(KeyCode.Escape) && can)
        {
            // Each Escape flips blur, mouse lock, player control, cursor and settings together, so
            // they stay in step only if they start in step; SaveSettings sets the resumed state
            // outright.
            slider.GetComponent<Slider>().value = volume;
            //Записываем последнюю громкость
            PlayerPrefs.SetFloat("1", volume);
            //Отключаем скрипты, убираем и выставляем
            cam.GetComponent<Blur>().enabled = !cam.GetComponent<Blur>().enabled;
            cam.GetComponent<MouseLock>().enabled = !cam.GetComponent<MouseLock>().enabled;
            player.GetComponent<FirstPersonController>().enabled = !player.GetComponent<FirstPersonController>().enabled;
            cursor.active = !cursor.active;
            settings.active = !settings.active;
        }

        //Если не меню и выключен мышь, убираем
        if (Application.loadedLevel != 0 && !cam.GetComponent<MouseLock>().enabled)
        {
            // MouseLock hides and locks the cursor every frame while it is enabled, so once it is
            // off in a level the cursor is shown and freed here.
            Cursor.visible = true;
            Screen.lockCursor = false;
        }

        //checker
        if (check)
        {
            // In this pass, every icon whose name, parsed as an integer, is at most the progress
            // turns green. check then becomes false, so later frames skip the loop.
            for (int i = 0; i < imgs.Length; i++)
            {
                //Если число соответст нашему
                int number = int.Parse(imgs[i].name);
                if (PlayerPrefs.GetInt("level") >= number)
                {
                    check = false;
                    imgs[i].GetComponent<Image>().color = green;
                }
            }
        }



        //Время ставим
        if (settings.active)
        {
            // A time scale of 0 stops physics and deltaTime-based motion while settings is open.
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }

        // H toggles the tutorial object.
        if (Input.GetKeyDown(KeyCode.H))
        {
            tut.active = !tut.active;
        }
    }

    //Кнопка призначити!
    public void SaveSettings()
    {
        settings.SetActive(false);

        //Записываем последнюю громкость
        PlayerPrefs.SetFloat("1", volume);

        //Если в главном меню - ставим меню
        if (Application.loadedLevel == 0)
        {
            main.SetActive(true);
        }

        //Если не в главном меню - отключаем скрипты и ставим
        if (Application.loadedLevel != 0)
        {
            // Leaving settings in a level restores play directly: blur off, mouse lock and player
            // control on.
            cam.GetComponent<Blur>().enabled = false;
            cam.GetComponent<MouseLock>().enabled = true;
            player.GetComponent<FirstPersonController>().enabled = true;
            cursor.active = true;
            settings.active = false;
        }
    }
}
