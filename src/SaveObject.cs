/*
 * Lets an object take part in a save. Start fills color from the component chosen by id. While
 * MainSave.saving is true, Update appends this object's position, id, rotation and color to the
 * four lists on the object named "Main", once per save. Objects with load set take no part in
 * saving or in deleteALL.
 */
using UnityEngine;
using UnityStandardAssets;

public class SaveObject : MonoBehaviour {
    
    public bool load;
    public string color;
    public string id;
    public GameObject mainsave;

    public bool saved;

    void Start()
	{
		// id is compared as text, so "" + 1 is "1". Ids 3 and 4 map ColorCrasher flags or a Sphere
		// type to a fixed word, and other cases leave color unchanged.
		if(id == "" + 1)
		{
			GetComponent<SaveObject>().color = GetComponent<Colorant>().color;
		}
		if(id == "" + 2)
		{
			GetComponent<SaveObject>().color = GetComponent<Door>().color;
		}
        if (id == "" + 3)
        {
            if (GetComponent<ColorCrasher>().first && !GetComponent<ColorCrasher>().second)
            {
                GetComponent<SaveObject>().color = "red";
            }
            else if (!GetComponent<ColorCrasher>().first && GetComponent<ColorCrasher>().second)
            {
                GetComponent<SaveObject>().color = "purple";
            }
            else if (GetComponent<ColorCrasher>().first && GetComponent<ColorCrasher>().second)
            {
                GetComponent<SaveObject>().color = "red_purple";
            }
        }
        if (id == "" + 4)
        {
            if (GetComponent<Sphere>().item_type == "sphere" || GetComponent<Sphere>().item_type == "bar")
            {
                GetComponent<SaveObject>().color = GetComponent<Sphere>().item_type;
            }
        }

    }
	
	public void Update()
	{
        // For id 6 the goal's colour, slot and count are packed as "color,number,numbs", for
        // example "red,2,3".
        if (id == "" + 6)
        {
            GetComponent<SaveObject>().color = GetComponent<Levels>().color + "," + GetComponent<Levels>().number + "," + GetComponent<Levels>().numbs;
        }

		// saved resets whenever saving is off, so each save round writes this object once.
		if(!MainSave.saving)
		{
			saved = false;
		}
		if(MainSave.saving == true && !saved && !load)
		{
			saved = true;

			// The four lists are appended in the same order, so one index refers to one object in
			// each; positions and Euler angles are stored as "x,y,z" text.
			mainsave = GameObject.Find("Main");// Объект сохранения

			//Разбираем вектор на компоненты и записываем значения
			mainsave.GetComponent<MainSave>().position.Add(this.transform.position.x + "," + this.transform.position.y + "," + this.transform.position.z);
			//Записываем информацию в Main
			mainsave.GetComponent<MainSave>().identify.Add("" + id);

			//Разбираем вектор на компоненты и записываем значения
            mainsave.GetComponent<MainSave>().rotation.Add(this.transform.rotation.eulerAngles.x + "," + this.transform.rotation.eulerAngles.y + "," + this.transform.rotation.eulerAngles.z);
			//Записываем информацию в Main
			mainsave.GetComponent<MainSave>().color.Add("" + color);
			//Завершаем сохранение
			MainSave.timer = -1;
		}

		if(MainSave.deleteALL == true && !load )
		{
			// A delete-all request destroys every object without load and sets the timer to -1.
			MainSave.timer = -1;
			Destroy(this.gameObject);
		}
	}
}
