/*
 * Holds an equipment item list replaced only through SetEquipmentItems, since the property's
 * setter is private.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SaveDataEquimentList : MonoBehaviour
{
    public List<Item> equipmentItems { get; private set; }

    public void SetEquipmentItems(List<Item> value) =>
        this.equipmentItems = value;

    public void UpdateList(List<Item> value)
    {
        for(var i = 0; i < value.Count; i++)
        {
            
        }
    }
}
