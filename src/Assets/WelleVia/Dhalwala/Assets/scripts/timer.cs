/*
 * Counts the shared timeLeft down by scaled frame time while GamePlay.GameStart is set, shows
 * whole seconds in this object's Text, and calls getMoreTimePanel once on reaching zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour
{
    public static int currentLevel;
    public static float timeLeft;

    void Update()
    {
        if (!GamePlay.GameStart || timeLeft <= 0)
        {
            return;
        }

        timeLeft -= Time.deltaTime;

        if (timeLeft <= 0)
        {
            timeLeft = 0;
            FindObjectOfType<GamePlay>().getMoreTimePanel();
        }

        GetComponent<Text>().text = "TIME : " + (int)timeLeft;
    }
}
