/*
 * On Awake, passes each listed prefab with sizePerPool and true to the Pool constructor. The
 * created Pool objects are not stored here.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolSetup : WizardBehaviour
{
    public int sizePerPool;
    public List<GameObject> poolablePrefabs = new List<GameObject>();
    void Awake()
    {
        for (int i = 0; i < poolablePrefabs.Count; i++)
        {
            new Pool(poolablePrefabs[i], sizePerPool, true);   
        } 
    }
}
