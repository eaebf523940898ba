/*
 * When the object named "FPSController" enters, the cube rises 0.05 units per frame until 3.4 s
 * have passed, and then this trigger object is destroyed; at 60 frames per second that is about
 * 204 frames, roughly 10 units.
 */
using UnityEngine;

public class Light6level : MonoBehaviour {

    public GameObject cube;
    public bool enter;

    public float timer;

    //При входе в триггер
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "FPSController")
        {
            enter = true;
        }
    }

    //Каждый кадр
    void Update()
    {
        if (enter)
        {
            timer += Time.deltaTime;

            //Анимация куба
            cube.transform.position += new Vector3(0,0.05f,0);

            //В конце убиваем все
            if (timer > 3.4f)
            {
                enter = false;
                Destroy(this.gameObject);
            }
        }
    }
}
