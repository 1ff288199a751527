using UnityEngine;
using UnityEngine.UI;

public class killsManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the count survives scene loads until the app exits.
    /// </summary>
    public static int kills;
    Text text;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        text.text = "Kills "  + kills;
    }
}
