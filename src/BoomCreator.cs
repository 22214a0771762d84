/*
 * Spawns the boom prefab once at BladeLogic.DeathCoord through static Boom(). Once a Boom-tagged
 * object has existed for two seconds, it raises vsrivTimer and destroys that object.
 */
using UnityEngine;

public class BoomCreator : MonoBehaviour
{
    public GameObject vsriv;
    public static GameObject boom;
    public static bool checkvsriv = true;
    public static bool vsrivTimer = false;
    public float Timer = 2f;

    private void Start()
    {
        boom = vsriv;
    }
    private void Update()
    {
        if (GameObject.FindGameObjectWithTag("Boom"))
        {
            Timer -= Time.deltaTime;
        }
        else Timer = 2f;

        // Timer goes back to 2 in any frame with no tagged object, so each boom gets a fresh
        // countdown.
        if(Timer <= 0)
        {
            vsrivTimer = true;
            Destroy(GameObject.FindGameObjectWithTag("Boom"));
        }
    }
    public static void Boom()
    {
        checkvsriv = false;
        Instantiate(boom,BladeLogic.DeathCoord,Quaternion.identity);
    }

}
