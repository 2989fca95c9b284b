/*
 * Keeps the item names and their buttons in two lists filled side by side, and scores a point for
 * each drink of water.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public List<string> Inventory = new List<string>();
    public List<ItemButton> InventoryUI = new List<ItemButton>();

    public void DrinkWater(){
        ScoreManager.instance.points++;
    }
}
