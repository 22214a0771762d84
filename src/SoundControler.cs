/*
 * Toggles Waves and Sound together. checkSound starts false, so the first click hides both.
 */
using UnityEngine;

public class SoundControler : MonoBehaviour
{
    public GameObject Waves;
    public GameObject Sound;
    private bool checkSound;
    public void ClickSound() 
    {
        Waves.SetActive(checkSound);
        Sound.SetActive(checkSound);
        checkSound = !checkSound;
    }
}
