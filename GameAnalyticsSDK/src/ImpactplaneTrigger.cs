/*
 * Calls LooseLife(true, 1) on the player whose object enters this trigger, unless GetIsShielded
 * reports that the player is shielded.
 */
using UnityEngine;

public class ImpactplaneTrigger : MonoBehaviour
{

    void OnTriggerEnter(Collider otherobjs)
    {
        if (otherobjs.gameObject.tag.Contains("Player"))
        {
            if(otherobjs.GetComponent<Player>().GetIsShielded() == false)
            {
                otherobjs.GetComponent<Player>().LooseLife(true, 1);
            }
        }

    }
}
