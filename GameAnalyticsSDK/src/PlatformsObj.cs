/*
 * Fills the level with pickups and obstacles by first clearing earlier spawns by tag, then asking
 * each Floor-tagged platform's randomizers and each LifePlatform-tagged platform to spawn. The
 * platform lists are gathered once in Start, so createObjs must not run before Start, and
 * platforms added later are not included.
 */
using UnityEngine;

public class PlatformsObj : MonoBehaviour
{
    private GameObject[] floorplatforms;
    private GameObject[] lifesplatforms;

    private GameObject[] listboxspikes;
    private GameObject[] listgear;
    private GameObject[] listpropeller;

    // Start is called before the first frame update
    void Start()
    {
        getPlatforms();
    }


    void getPlatforms()
	{
		floorplatforms = GameObject.FindGameObjectsWithTag ("Floor");
        lifesplatforms = GameObject.FindGameObjectsWithTag("LifePlatform");
	}

	public void createObjs()
	{
        // With no floors, the method returns before clearing, so earlier spawns stay in place.
        if (floorplatforms.Length <= 0)
            return;

        int i = 0;
        // Clearing first keeps repeated calls from stacking objects on the same platforms.
        destroyObjs();
        for (i = 0; i < floorplatforms.Length; i++) {
			// A platform may carry either randomizer, both or neither, and each one present spawns
			// independently.
			ObstacleOrCoinRandomizer objcr = floorplatforms [i].GetComponent<ObstacleOrCoinRandomizer> ();
			if (objcr) {
				objcr.createObjs ();
			}
			FloorcapsuleObj objcp = floorplatforms [i].GetComponent<FloorcapsuleObj> ();
			if (objcp) {
				objcp.createObjs ();
			}
		}

        for (i = 0; i < lifesplatforms.Length; i++)
        {
            LifePlatform objcl = lifesplatforms[i].GetComponent<LifePlatform>();
            if (objcl)
            {
                objcl.CreateLife();
            }
        }

        listObjs ();

    }

    void listObjs()
    {
        listboxspikes = GameObject.FindGameObjectsWithTag("BoxSpikesA0");
        listgear = GameObject.FindGameObjectsWithTag("Gear");
        listpropeller = GameObject.FindGameObjectsWithTag("Propeller");
    }

    /// <summary>
    /// Removes every object that carries one of these five tags, so spawned prefabs must use
    /// exactly these tags to be cleared; Unity performs the removal at the end of the frame.
    /// </summary>
    public void destroyObjs()
    {
        int i = 0;

        GameObject[] taggedObjs = GameObject.FindGameObjectsWithTag("Coin");
        if (taggedObjs.Length > 0)
        {
            for (i = 0; i < taggedObjs.Length; i++)
            {
                Destroy(taggedObjs[i]);
            }
        }

        taggedObjs = GameObject.FindGameObjectsWithTag("BoxSpikesA0");
        if (taggedObjs.Length > 0)
        {
            for (i = 0; i < taggedObjs.Length; i++)
            {
                Destroy(taggedObjs[i]);
            }
        }

        taggedObjs = GameObject.FindGameObjectsWithTag("Gear");
        if (taggedObjs.Length > 0)
        {
            for (i = 0; i < taggedObjs.Length; i++)
            {
                Destroy(taggedObjs[i]);
            }
        }

        taggedObjs = GameObject.FindGameObjectsWithTag("Propeller");
        if (taggedObjs.Length > 0)
        {
            for (i = 0; i < taggedObjs.Length; i++)
            {
                Destroy(taggedObjs[i]);
            }
        }

        taggedObjs = GameObject.FindGameObjectsWithTag("Life");
        if (taggedObjs.Length > 0)
        {
            for (i = 0; i < taggedObjs.Length; i++)
            {
                Destroy(taggedObjs[i]);
            }
        }
    }
}
