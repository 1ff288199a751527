/*
 * Each frame, writes the referenced weapon's reserve count, Weapon.bulletsLeft, to the Text that
 * Awake takes from this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarriedBulletsAmmoCount : MonoBehaviour
{
    public GameObject weapon;
    private Text ammoText;

    void Awake()
    {
        ammoText = GetComponent<Text>();
    }

    void Start()
    {

    }

    void Update()
    {
        ammoText.text = weapon.GetComponent<Weapon>().bulletsLeft.ToString();
    }
}
