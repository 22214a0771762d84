/*
 * Waits Timer seconds, then fades graphic a's alpha at Speed per second. Once it is fully
 * transparent, it sets the static CheckLogo and hides panel.
 */
using UnityEngine.UI;
using UnityEngine;

public class LogoLogic : MonoBehaviour
{
    public GameObject panel;

    public Graphic a;

    public float Speed = 1.0f;
    public float Timer = 3;

    public static bool CheckLogo;
    private void Update()
    {
        Color c = a.color;

        if(Timer < 0)
        {
            c.a -= Time.deltaTime * Speed;
            // Clamping lets alpha land exactly on 0, so the equality check below can fire.
            c.a = Mathf.Clamp(c.a, 0, 1);
            a.color = c;
            if (c.a == 0)
            {
                CheckLogo = true;
            }

        }
        else
        {
            Timer = Timer - Time.deltaTime;
        }
        

        if(CheckLogo == true)
        {
            panel.SetActive(false);
        }
        
    }

}
