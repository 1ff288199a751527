/*
 * Tests drive the scene through Game.Run and check bullets, kills, HUD text, gold, tutorial state
 * and console lines, which are captured by redirecting Console output. Each test builds a fresh
 * class instance, so the constructor resets the static kill count, swaps in a new writer and
 * builds the scene with the rifle selected.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    readonly StringWriter output = new();
    Game game;
    Weapon rifle, pistol;

    public GameTests()
    {
        Console.SetOut(output);
        killsManager.kills = 0;
        Start(0);
    }

    void Start(int selectedWeapon)
    {
        game = new Game(selectedWeapon);
        // One untouched frame runs Awake and Start before any test acts.
        game.Run(Time.deltaTime, false);
        (rifle, pistol) = (game.weapons[0], game.weapons[1]);
    }

    void ShootUntil(int bulletsLoaded)
    {
        while (rifle.currentBullets > bulletsLoaded)
            game.Run(Time.deltaTime, true);
    }

    [Fact]
    public void FiveHitsKillTheZombieThenShotsHitTheWall()
    {
        // Stopping at 26 loaded means four shots have hit the zombie and left it alive. The fifth
        // shot, at 25, kills it, and one more frame lets the count reach the label.
        ShootUntil(26);
        Assert.Equal(0, killsManager.kills);
        ShootUntil(25);
        game.Run(Time.deltaTime, false);
        Assert.Equal("Kills 1", game.kills.text);
        output.GetStringBuilder().Clear();
        ShootUntil(24);
        Assert.Contains("Instantiate Hit Effect", output.ToString());
        Assert.DoesNotContain("Instantiate Blood", output.ToString());
    }

    [Fact]
    public void EmptyMagazineReloadsWhenTheClipEnds()
    {
        rifle.currentBullets = 0;
        // 0.1 s is 5 frames of touching on an empty magazine.
        game.Run(0.1f, true);
        Assert.Contains("Sound Rifle Reload", output.ToString());
        // 1.5 s matches the Reload clip length set in Game.Gun, so the reload finishes within this
        // run.
        game.Run(1.5f, false);
        Assert.StartsWith("Ammo 30/30 ", game.Hud());

        (rifle.currentBullets, rifle.bulletsLeft) = (12, 60);
        rifle.Reload();
        // 12 loaded plus 18 taken from 60 gives 30 loaded and 42 left.
        Assert.Equal((30, 42), (rifle.currentBullets, rifle.bulletsLeft));
        (rifle.currentBullets, rifle.bulletsLeft) = (0, 5);
        rifle.Reload();
        Assert.Equal(5, rifle.currentBullets);
        (rifle.currentBullets, rifle.bulletsLeft) = (0, 0);
        output.GetStringBuilder().Clear();
        game.Run(2, true);
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void HeldTouchFiresAtMostOncePerFireRate()
    {
        game.Run(1, true);
        // One second is 50 frames.
        Assert.InRange(rifle.currentBullets, 20, 22);
        Assert.Equal(30 - rifle.currentBullets, output.ToString().Split("Fired").Length - 1);
    }

    [Fact]
    public void AmmoBoxSellsFiveBulletsForTenGoldToTheActiveWeapon()
    {
        saveLoadManager.gold = 25;
        Start(1);
        game.ammoBox.onClick();
        // Each click costs 10 gold for 5 bullets: 24 + 5 = 29 and 25 - 10 = 15. Only the second of
        // the next two clicks can be paid for, and the rifle is untouched.
        Assert.Equal((29, 15), (pistol.bulletsLeft, saveLoadManager.gold));
        game.ammoBox.onClick();
        game.ammoBox.onClick();
        Assert.Equal((34, 5, 60), (pistol.bulletsLeft, saveLoadManager.gold, rifle.bulletsLeft));
    }

    [Fact]
    public void WeaponSwitchActivatesOnlyTheSelectedChild()
    {
        Start(1);
        Assert.Equal((false, true), (rifle.gameObject.activeSelf, pistol.gameObject.activeSelf));
        Start(2);
        // Index 2 matches no child, so both weapons are inactive.
        Assert.Equal((false, false), (rifle.gameObject.activeSelf, pistol.gameObject.activeSelf));
    }

    [Fact]
    public void TutorialShowsThreeHintsThenHides()
    {
        foreach (var hint in new[] { "Welcome", "First", "Second" })
        {
            Assert.StartsWith(hint, game.hint.text);
            game.Run(10, false);
        }
        game.Run(5, false);
        Assert.False(game.tutorial.activeSelf);
    }

    [Fact]
    public void MenuButtonsLoadMainMenu()
    {
        game.gameOver.OnClickMainMenu();
        game.shop.onBack();
        // Two matching lines split the output into three parts.
        Assert.Equal(3, output.ToString().Split("LoadScene MainMenu").Length);
    }
}
