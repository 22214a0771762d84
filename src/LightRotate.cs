/*
 * Turns the object 10 times speed degrees each frame, so its turn rate follows the frame rate.
 */
using UnityEngine;

public class LightRotate : MonoBehaviour
{
    public float speed = 1f;

    void Update()
    {   
        transform.Rotate(Vector3.forward * (10f * speed));
    }
}
