/*
 * Counts ClickFirst taps. The first tap flips this object horizontally, and the second hides t and
 * sets the static Check_First_Tap, after which further calls do nothing.
 */
using UnityEngine;
public class FirstTap : MonoBehaviour
{
    public static bool Check_First_Tap;
    public GameObject t;

    private int Tap_Count;

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickFirst()
    {
        if (Check_First_Tap != true)
        {
            Vector3 theScale = transform.localScale;
            Tap_Count += 1;
            if (Tap_Count == 1)
            {
                // Negating the x scale mirrors the object.
                theScale.x *= -1;
            }
            else if (Tap_Count >= 2)
            {
                t.SetActive(false);
                Check_First_Tap = true;
            }
            transform.localScale = theScale;
        }
    }
}
