/*
 * Builds a level from randomly chosen section prefabs laid 30 units apart along x, ends it with a
 * fixed end section, and keeps every piece so it can be destroyed later.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    public GameObject[] levelSections;
    public GameObject endSection;
	private List<GameObject> builtSections =  new List<GameObject>();
	private int lastSectionBuilt = 999;
	
	public void GenerateLevels(int levelLength)
	{
		// The loop runs levelLength+1 times so that the last index places the end section. For
		// levelLength 3, sections go at x 0, 30 and 60, and the end goes at 90.
		for (int i = 0; i < levelLength+1; i++)
		{
            if (i == levelLength)
            {
                GameObject temp = (GameObject)Instantiate(endSection, new Vector3((i * 30) , 0, 0), transform.rotation);
                builtSections.Add(temp);
            }
            else
            {
                int selection = Random.Range(0,levelSections.Length);		
                // Rerolls so the previous section is not repeated, except when there is only one
                // prefab, where rerolling could never succeed.
                while(selection == lastSectionBuilt && levelSections.Length > 1)
                    selection = Random.Range(0, levelSections.Length);
                lastSectionBuilt = selection;
                GameObject temp = (GameObject)Instantiate(levelSections[selection], new Vector3((i * 30) , 0, 0), transform.rotation);
                builtSections.Add(temp);
            }
		}	
	}
	
	public void DestroyOldLevel()
	{
		for (int i = 0; i < builtSections.Count; i++)
		{
			Destroy(builtSections[i]);
		}
	}
}
