/*
 * Holds one sphere of colour color01 or color02 on a pad. A sphere named "Item" that enters is
 * made kinematic, flagged as stay and platform, and released from the player's DragRigidbodies; it
 * is then eased toward currentobj for 0.75 s and parented to this object. busy and obj track the
 * held sphere. The sphere is released when it leaves the trigger while held, or when Update finds
 * it more than 1 unit from currentobj; release restores physics and clears the flags.
 */
using UnityEngine;

public class Place : MonoBehaviour {

    private float transform_timer;
    public bool transform1;

    public string color01;
    public string color02;

    public GameObject player;

    public GameObject obj;
    public GameObject currentobj;

    public bool busy;

    //При входе в триггер
    void OnTriggerEnter(Collider col)
    {
        //Если сфера
        if (col.gameObject.name == "Item")
        {
            //Если не используется и не находится на месте
            if (!busy && !col.gameObject.GetComponent<Sphere>().stay)
            {
                //Если сфера того цвета, который нужен или второй запасной цвет
                if (col.gameObject.GetComponent<Sphere>().curColor == "" + color01 || col.gameObject.GetComponent<Sphere>().curColor == "" + color02)
                {
                    // Reaching here needs a free pad, a sphere not already held and a colour equal
                    // to color01 or color02. Setting transform1 and zeroing the timer start the
                    // easing in Update.
                    transform1 = true;
                    transform_timer = 0;
                    //Выключаем гравитацию
                    col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    col.gameObject.GetComponent<Sphere>().stay = true;
                    player.GetComponent<DragRigidbodies>().drag = false;

                    busy = true;
                    col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    col.gameObject.GetComponent<Sphere>().platform = true;


                    obj = col.gameObject;
                }
            }
        }
    }

    //При выходе из триггера
    void OnTriggerExit(Collider col)
    {
        //Если сфера
        if (col.gameObject.name == "Item" && busy && col.gameObject.GetComponent<Sphere>().stay)
        {
            col.gameObject.GetComponent<Sphere>().stay = false;
            transform1 = false;
            obj.transform.parent = null;
            obj = null;

            busy = false;
            //Включаем гравитацию
            col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            col.gameObject.GetComponent<Sphere>().platform = false;
        }
    }

    void Update()
    {
        if (busy && obj.GetComponent<Sphere>().stay && transform1)
        {
            transform_timer += Time.deltaTime;
            if (transform_timer < 0.75f)
            {
                // Each frame covers a share of Time.deltaTime times 10.5 of the remaining gap,
                // about 0.175 at 60 frames per second, so the sphere closes in quickly without
                // reaching a fixed end point; parenting at 0.75 s ends the easing.
                obj.transform.position = Vector3.Lerp(obj.transform.position, currentobj.gameObject.transform.position, Time.deltaTime * 10.5f);
                obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, currentobj.gameObject.transform.rotation, Time.deltaTime * 10.5f);
            }
            else
            {
                obj.transform.parent = this.transform;
                transform_timer = 0;
                transform1 = false;
            }

        }
        if (obj != null)
        {
            // Pulling the sphere more than 1 unit from currentobj releases it the same way
            // OnTriggerExit does.
            if (Vector3.Distance(obj.transform.position, currentobj.transform.position) > 1f)
            {
                obj.GetComponent<Sphere>().stay = false;
                obj.GetComponent<Rigidbody>().isKinematic = false;
                obj.GetComponent<Sphere>().platform = false;
                obj.transform.parent = null;
                obj = null;
                busy = false;
                transform1 = false;

            }
        }
    }
}
