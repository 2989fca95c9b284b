/*
 * Aims and throws the selected inventory item. Update keeps this object over the player at its own
 * height and turns the indicator to follow the joystick. Press shows the aim sprite, dimmed when
 * the inventory is empty. Shoot spawns the item's prefab with a linked icon and pushes it along
 * the indicator. Release removes the item from the inventory and selects the next one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShootController : MonoBehaviour
{

    /// <summary>
    /// "nil" marks no selection; Shoot does nothing while this value is held.
    /// </summary>
    public string selected_item = "nil";

    public float force;
    public FloatingJoystick joystick;
    public Transform indicator;
    public Transform container;

    public Transform player;

    public GameObject Mask_prefab;

    public GameObject IconMask_prefab;

    public Transform Icon_container;

    public GameObject Selector;

    public Sprite aim_sprite;
    public Sprite blockedaim_sprite;

    public Onboarding onboarding;

    public GameObject selected_item_button;

    void Update(){
        Vector3 temp = player.position;
        temp.y = transform.position.y;
        transform.position = temp;

        float x = joystick.Horizontal;
        float y = joystick.Vertical;

        // A centered joystick keeps the last rotation instead of snapping to angle zero.
        if (x != 0 || y != 0)
        {
            float rotation = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
            // Atan2 gives zero degrees for pushing right, so subtracting 90 lines up indicator.up;
            // pushing up gives 90 degrees and a z rotation of 0.
            indicator.localRotation = Quaternion.Euler(90,0,rotation-90);
        }

    }

    public void Shoot(){
        if (player.GetComponent<Player>().Inventory.Count > 0){
            if (selected_item != "nil"){
                GameObject projectile;
                // The regular prefab table is tried first; when it has no entry, the usable table
                // is used, and the icon lookup works the same way.
                if (Controller.instance.GetPrefab(selected_item))
                    projectile = Controller.instance.GetPrefab(selected_item);
                else
                    projectile = Controller.instance.GetUsablePrefab(selected_item);

                GameObject icon;
                if (Controller.instance.GetIcon(selected_item))
                    icon = Controller.instance.GetIcon(selected_item);
                else
                    icon = Controller.instance.GetUsableIcon(selected_item);
                GameObject bullet = Instantiate(projectile, container);
                bullet.transform.position = indicator.Find("_source").position;
                // Force is applied once along indicator.up, and the launch point is the
                // indicator's _source child.
                bullet.GetComponent<Rigidbody>().AddForce(indicator.up * force);
                GameObject newicon = Instantiate(icon, Icon_container);
                // The icon and the projectile are linked both ways, and each optional item
                // component also receives the icon so that Usable can remove it on use.
                newicon.GetComponent<Hover>().Init(bullet, 0.0f);
                bullet.GetComponent<Grabable>().Init(newicon);
                if (bullet.GetComponent<Consumable>() != null){
                    bullet.GetComponent<Consumable>().Init(newicon);
                }
                if (bullet.GetComponent<Usable>() != null){
                    bullet.GetComponent<Usable>().Init(newicon);
                }
                if (bullet.GetComponent<Mask>() != null){
                    bullet.GetComponent<Mask>().Init(newicon);
                }
                AudioManager.instance.Play("swoosh");
            }
        }
    }


    public void Press(){
        if (player.GetComponent<Player>().Inventory.Count > 0){
            indicator.GetComponent<SpriteRenderer>().sprite = aim_sprite;
            Selector.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        }
        else{
            indicator.GetComponent<SpriteRenderer>().sprite = blockedaim_sprite;
            Selector.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.2f);
        }
        indicator.GetComponent<SpriteRenderer>().enabled = true;
        Selector.SetActive(true);

        if (onboarding != null){
            onboarding.Onboard("hide shoot joystick");
        }
    }

    public void Release(){
        if (player.GetComponent<Player>().Inventory.Count > 0){
            // Release empties the current slot: the item name, its ItemButton entry and the
            // button's parent object are all removed.
            player.GetComponent<Player>().Inventory.Remove(selected_item);
            player.GetComponent<Player>().InventoryUI.Remove(selected_item_button.GetComponent<ItemButton>());
            Destroy(selected_item_button.transform.parent.gameObject);
            selected_item = "nil";
            if (player.GetComponent<Player>().Inventory.Count > 0){
                // Pressing the first remaining button selects it, so another throw can follow.
                player.GetComponent<Player>().InventoryUI[0].Press();
            }
        }
        indicator.GetComponent<SpriteRenderer>().enabled = false;
        Selector.SetActive(false);
    }

}
