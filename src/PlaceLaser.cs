/*
 * Links a sphere holder to a MainLaser. An Item entering with a main colour sets the laser's own
 * colour and requests a repaint, and any Item leaving turns the laser white. In scene 14 a green
 * sphere is also accepted and sets the shown colour as well.
 */
using UnityEngine;

public class PlaceLaser : MonoBehaviour {

    public GameObject mainlaser;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "Item")
        {
            if (col.gameObject.GetComponent<Sphere>().curColor == "red"  || 
                col.gameObject.GetComponent<Sphere>().curColor == "blue" || 
                col.gameObject.GetComponent<Sphere>().curColor == "yellow")
            {
                mainlaser.GetComponent<MainLaser>().secondcolor = col.gameObject.GetComponent<Sphere>().curColor;
                mainlaser.GetComponent<MainLaser>().secondcheck = true;
                mainlaser.GetComponent<MainLaser>().check = true;
                // Switching the box collider off and on makes it re-enter overlapping triggers, so
                // a meeting with another beam is checked again with the new colour.
                mainlaser.GetComponent<BoxCollider>().enabled = false;
                mainlaser.GetComponent<BoxCollider>().enabled = true;
            }

            if (col.gameObject.GetComponent<Sphere>().curColor == "green" && Application.loadedLevel == 14)
            {
                mainlaser.GetComponent<MainLaser>().secondcolor = col.gameObject.GetComponent<Sphere>().curColor;
                mainlaser.GetComponent<MainLaser>().color = col.gameObject.GetComponent<Sphere>().curColor;
                mainlaser.GetComponent<MainLaser>().secondcheck = true;
                mainlaser.GetComponent<MainLaser>().check = true;
                mainlaser.GetComponent<BoxCollider>().enabled = false;
                mainlaser.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Any Item leaving counts, whatever its colour; raising secondcheck asks for a whole-beam
        // repaint in white.
        if (col.gameObject.name == "Item")
        {
            mainlaser.GetComponent<MainLaser>().secondcolor = "white";
            mainlaser.GetComponent<MainLaser>().color = "white";
            mainlaser.GetComponent<MainLaser>().secondcheck = true;
        }
    }
}
