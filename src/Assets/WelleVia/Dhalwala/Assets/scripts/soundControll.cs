/*
 * sound_ unpauses all audio; muteSound flips AudioListener.pause, muting and unmuting in turn.
 */
using UnityEngine;

public class soundControll : MonoBehaviour
{
    public void sound_()
    {
        AudioListener.pause = false;
    }

    public void muteSound()
    {
        AudioListener.pause = !AudioListener.pause;
    }
}
