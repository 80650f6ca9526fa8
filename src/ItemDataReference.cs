/*
 * Scene-wide list of item definitions; whichever instance last ran Awake becomes Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDataReference : MonoBehaviour
{
    public static ItemDataReference Instance;
    public void Awake()
    {
        Instance = this;
    }

    public List<ItemData> items = new List<ItemData>();
}
