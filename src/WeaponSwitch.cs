/*
 * At Start, enables the direct child whose position matches selectedWeapon and disables every
 * other child.
 */
using UnityEngine;

public class WeaponSwitch : MonoBehaviour
{

    public int selectedWeapon;

    // Use this for initialization
    void Start()
    {
        selectWeapon();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void selectWeapon()
    {
        int i = 0 ; 
        foreach (Transform weapon in transform)
        {
            if(i == selectedWeapon)
            
                weapon.gameObject.SetActive(true);
            
            else

                weapon.gameObject.SetActive(false);
            

        // The counter follows child order, so selectedWeapon 1 enables the second child. An index
        // outside the range disables all children.
        i = i + 1;

            
        }
    }

   
}
