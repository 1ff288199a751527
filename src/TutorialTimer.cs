/*
 * Runs a one-time tutorial: Start is a coroutine that shows the canvas, changes the message after
 * timed waits, and then hides the canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialTimer : MonoBehaviour
{
    public Text text;
    public GameObject canvas;

    IEnumerator Start()
    {
        canvas.SetActive(true);
        text.text = "Welcome to Last Man Alive! Here are some things you should know!";
        yield return new WaitForSeconds(10f);
        text.text = "First, Zombies can spawn from ANYWHERE. So always keep a look out! Tap anywhere to shoot!";
        yield return new WaitForSeconds(10f);
        text.text = "Second, the ammo box is on your LEFT on the ground! Click on the image on the ammo box to top up your ammo! It's 10 gold per 5 bullets!";
        // The last message stays up longest, so the canvas is hidden 35 seconds after Start (10 +
        // 10 + 15).
        yield return new WaitForSeconds(15f);
        canvas.SetActive(false);
    }
}
