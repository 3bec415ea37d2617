/*
 * Runs a spinning life pickup: the first object tagged Player to enter its trigger gets HitLife
 * called once, and then the pickup plays its sound, spins eight times faster and is destroyed,
 * never to reappear.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class Lifes : MonoBehaviour
{
    public AudioClip lifesound;
    private AudioSource audiognl;

    public float rotationSpeed = 100;
    private float destroytime = 0.75f;
    private bool lockimpct = true;

    // Start is called before the first frame update
    void Start()
    {
        audiognl = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider otherobjs)
    {
        // This assumes that any object whose tag contains Player also has a Player component.
        if (otherobjs.gameObject.tag.Contains("Player"))
            impactPlayer (otherobjs.GetComponent<Player>());
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
    }


    public void impactPlayer(Player thePlayer)
    {
        if (lockimpct)
        {
            thePlayer.HitLife();
            // The flag is cleared right after HitLife, so later entries during the 0.75 second
            // delay do nothing.
            lockimpct = false;
            if (lifesound != null && GameData.sharedInstance.GetSoundONOFF())
            {
                audiognl.clip = lifesound;
                audiognl.Play();
            }
            rotationSpeed *= 8;
            Destroy(gameObject, destroytime);
        }
    }
}
