/*
 * Button handler that buys reserve ammo. If saveLoadManager's static gold covers dedeductGold, it
 * adds addBullets to the first Weapon found under weaponList and subtracts the cost.
 */
using UnityEngine;

public class ammoManager : MonoBehaviour
{

    public GameObject weaponList;
    public GameObject carriedGold;

    public int addBullets = 5;
    public int dedeductGold = 10;

    public void onClick()
    {
        if (saveLoadManager.gold >= dedeductGold)
        {
            weaponList.GetComponentInChildren<Weapon>().bulletsLeft += addBullets;
            Debug.Log("AddAmmo");
            saveLoadManager.gold -= dedeductGold;
        }
        else
        {
            Debug.Log("Not enough money!!!!");
        }
    }
}
