// Does the engine's part: builds the play scene and turns typed actions into touches and clicks.
using System;
using UnityEngine;
using UnityEngine.UI;

// The first argument picks the weapon index handed to WeaponSwitch; with no arguments it is 0, and
// text that is not a whole number makes int.Parse throw.
var game = new Game(args.Length > 0 ? int.Parse(args[0]) : 0);
// The second argument sets the starting gold; gold is static, so it survives any number of Game
// instances.
saveLoadManager.gold = args.Length > 1 ? int.Parse(args[1]) : 0;
for (string line; (line = Console.ReadLine()) != null;)
{
    // Appending " 0.02" gives every action a default length of one frame: "touch" becomes
    // ["touch", "0.02"], while "touch 1" keeps 1 as its length and ignores the extra token. A
    // blank line becomes just ["0.02"] and is skipped by the length check.
    var action = (line + " 0.02").Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (action.Length < 2)
        continue;
    if (action[0] == "buy")
        game.ammoBox.onClick();
    if (action[0] == "menu")
        game.gameOver.OnClickMainMenu();
    if (action[0] == "back")
        game.shop.onBack();
    // Only the word "touch" holds a finger down. Every other word, including buy, menu and back,
    // still advances time with no touch. A length that is not a number makes float.Parse throw.
    game.Run(float.Parse(action[1]), action[0] == "touch");
    Console.WriteLine(game.Hud());
}

// The play scene, as the editor would set it.
public class Game
{
    public Weapon[] weapons;
    public Text loaded, carried, kills, hint;
    public GameObject tutorial;
    public ammoManager ammoBox;
    public sceneScriptGameOver gameOver;
    public shopManager shop;

    public Game(int selectedWeapon)
    {
        // Clearing the shared scene list keeps objects from an earlier Game from receiving frames
        // or being hit by raycasts.
        Engine.scene.Clear();
        var camera = Child("Main Camera");
        camera.AddComponent<Camera>();
        var holder = Child("Weapon Holder", camera);
        holder.AddComponent<WeaponSwitch>().selectedWeapon = selectedWeapon;
        weapons = new[] { Gun("Rifle", holder, 30, 60), Gun("Pistol", holder, 12, 24) };
        var zombie = Child("Zombie");
        zombie.tag = "AI";
        // Zombie and wall lie on the z axis, so a forward ray from the origin reaches the zombie
        // first: along = 10, sqrt(0.25 + 100 - 100) = 0.5, giving a distance of 9.5. The wall, at
        // distance 19.5, is hit only once the zombie is removed.
        zombie.AddComponent<EnemyHealth>().transform.position = new Vector3(0, 0, 10);
        zombie.AddComponent<Collider>();
        Child("Wall").AddComponent<Collider>().transform.position = new Vector3(0, 0, 20);

        // Indexes above 1 still bind the HUD labels to the pistol, although WeaponSwitch receives
        // the unclamped value.
        var weapon = weapons[Math.Min(selectedWeapon, 1)].gameObject;
        loaded = Label("Ammo");
        loaded.gameObject.AddComponent<AmmoCount>().weapon = weapon;
        carried = Label("Carried Ammo");
        carried.gameObject.AddComponent<CarriedBulletsAmmoCount>().weapon = weapon;
        kills = Label("Kills");
        kills.gameObject.AddComponent<killsManager>();
        tutorial = Child("Tutorial Canvas");
        hint = Label("Hint", tutorial);
        var timer = tutorial.AddComponent<TutorialTimer>();
        (timer.text, timer.canvas) = (hint, tutorial);

        ammoBox = Child("Ammo Box").AddComponent<ammoManager>();
        // The ammo box is given the holder, not a single gun, so it can act on whichever child
        // weapon is present.
        ammoBox.weaponList = holder;
        gameOver = Child("Game Over").AddComponent<sceneScriptGameOver>();
        shop = Child("Shop").AddComponent<shopManager>();
    }

    static GameObject Child(string name, GameObject parent = null)
    {
        var child = new GameObject(name);
        // A null parent leaves the object at the root, and the stub's SetParent accepts null.
        child.transform.SetParent(parent?.transform);
        return child;
    }

    static Text Label(string name, GameObject parent = null) => Child(name, parent).AddComponent<Text>();

    static Weapon Gun(string name, GameObject holder, int bulletsPerMag, int bulletsLeft)
    {
        var gun = Child(name, holder);
        // The stub's Animator uses this entry: 1.5 s after a "Reload" cross-fade it returns to
        // Idle and calls a method named Reload on every script of this gun.
        gun.AddComponent<Animator>().clips["Reload"] = (1.5f, "Reload");
        gun.AddComponent<AudioSource>();
        var weapon = gun.AddComponent<Weapon>();
        (weapon.bulletsPerMag, weapon.bulletsLeft) = (bulletsPerMag, bulletsLeft);
        weapon.muzzleflash = Child("Muzzle Flash", gun).AddComponent<ParticleSystem>();
        weapon.shootSound = new AudioClip { name = name + " Shot" };
        weapon.reloadSound = new AudioClip { name = name + " Reload" };
        weapon.hitParticles = Child("Hit Effect");
        weapon.bulletImpact = Child("Bullet Impact");
        weapon.bloodParticles = Child("Blood");
        return weapon;
    }

    /// <summary>
    /// The frame count is seconds / deltaTime rounded, so 0.1 s gives 5 frames and 1 s gives 50.
    /// The touch is held for every one of those frames.
    /// </summary>
    public void Run(float seconds, bool touching)
    {
        Input.touchCount = touching ? 1 : 0;
        for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
            Engine.Frame();
    }

    /// <summary>
    /// The ammo shows as loaded/carried, and the hint appears only while the tutorial canvas itself
    /// is active.
    /// </summary>
    public string Hud() => $"Ammo {loaded.text}/{carried.text} | {kills.text} | Gold {saveLoadManager.gold} | "
        + (tutorial.activeSelf ? hint.text : "(tutorial hidden)");
}
