/*
 * Spins a blade about its z axis and reverses the spin on each Clicked call. Any 2D trigger
 * contact plays the death clip, stores the touching object's position in the shared static
 * DeathCoord, destroys that object and sets restart.
 */
using UnityEngine;

public class BladeLogic : MonoBehaviour
{
    public bool restart = false;

    public static Vector3 DeathCoord;

    public AudioClip Rskrip1;
    public AudioClip Rskrip2;
    public AudioClip Lskrip1;
    public AudioClip Lskrip2;
    public AudioClip Death;
    public AudioSource Mainsource;

    /// <summary>
    /// Holds +1 or -1 and multiplies the rotation, so flipping it reverses the spin.
    /// </summary>
    private int direction = 1;
    public float speed = 1f;
    private AudioSource source;

    private void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
       
            Mainsource.PlayOneShot(Death);
            DeathCoord = other.transform.position;
            Destroy(other.gameObject);
            restart = true;

    }

    void Update()
    {   
        // Scaled by deltaTime, so with speed 1 the blade turns 10 degrees per second.
        transform.Rotate(Vector3.forward * (10f * speed) * Time.deltaTime*direction);
    }

    public void Clicked()
    {
        if (direction == 1) { 
            
            direction = -1;
            // The outer roll passes about 10% of the time and the inner roll picks the clip, so
            // Rskrip1 plays on about 1% of clicks and Rskrip2 on about 9%.
            if (SoundRandom())
            {
                if (SoundRandom())
                {
                    source.PlayOneShot(Rskrip1);
                }
                else { source.PlayOneShot(Rskrip2); }


            }

        }

        else
        {
            direction = 1;
            if (SoundRandom())
            {
                if (SoundRandom())
                {  
                    source.PlayOneShot(Lskrip1);
                }
                else { source.PlayOneShot(Lskrip2); }
                
                
            }



        }
    }


    //Sound Logic
    private bool SoundRandom()
    {   
            // Returns true about one time in ten.
            if (Random.Range(0f, 100f) < 10f)
            {          

               return true;
                
            }
            return false;   
    }


} //Blade Logic
