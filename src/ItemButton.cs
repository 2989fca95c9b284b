/*
 * Pressing hands this slot's item name and its own object to the shoot controller as the current
 * selection.
 */
using UnityEngine;

public class ItemButton : MonoBehaviour
{
    public string item;
    public ShootController shootController;

    public void Press(){
        shootController.selected_item = item;
        shootController.selected_item_button = gameObject;
    }
}
