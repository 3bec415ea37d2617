/*
 * Runs a spinning pickup: when an object whose tag contains Player enters its trigger, it plays a
 * sound, spins faster and calls the player's HitCoin, then hides itself and later reappears. The
 * lockimpct flag stops a second impact from restarting the sequence until the coroutine restores
 * the coin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[RequireComponent (typeof (AudioSource))]
public class Coins : MonoBehaviour
{
    private int coinprice = 1;
    private float rotationSpeed;
    public float rotationSpeedDefault = 100;
    private float destroytime = 0.5f;
    private bool lockimpct = true;
    public AudioClip coinsound;
    private AudioSource audiognl;
    public MeshRenderer myMesh;
    public GameObject shineEffect;

    // Start is called before the first frame update
    void Start()
    {
        audiognl = GetComponent<AudioSource>();
        rotationSpeed = rotationSpeedDefault;
    }


    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
    }

    void OnTriggerEnter(Collider otherobjs)
    {
        if (otherobjs.gameObject.tag.Contains("Player")) {
            impactPlayer ();
            otherobjs.GetComponent<Player>().HitCoin();
        }
    }

    public void impactPlayer()
    {
        if (lockimpct)
        {
            lockimpct = false;
            if (coinsound != null && GameData.sharedInstance.GetSoundONOFF())
            {
                audiognl.clip = coinsound;
                audiognl.Play();
            }

            // With the default of 100, the coin spins at 1000 degrees per second until it hides.
            rotationSpeed *= 10;
            // The coroutine is started by name, so this string must match the coroutine method.
            StartCoroutine("DeaActivateThenActivate");
        }
    }

    IEnumerator DeaActivateThenActivate()
    {
        yield return new WaitForSeconds(destroytime);

        myMesh.enabled = false;
        shineEffect.SetActive(false);
        GetComponent<Collider>().enabled = false;

        // With destroytime at 0.5, the coin stays visible for half a second, then stays hidden
        // with its collider off for 10 seconds before it can be hit again.
        yield return new WaitForSeconds(destroytime * 20);
        rotationSpeed = rotationSpeedDefault;
        lockimpct = true;
        myMesh.enabled = true;
        shineEffect.SetActive(true);
        GetComponent<Collider>().enabled = true;
    }
}
