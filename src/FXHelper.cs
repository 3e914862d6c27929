/*
 * Makes a pooled particle effect copy another object's position and rotation each frame. It stops
 * when an ammo reset event names that object, then stops emitting, waits one particle lifetime and
 * returns itself to the pool.
 */
using UnityEngine;
using System.Collections;

public class FXHelper : MonoBehaviour {
    ParticleSystem ps;
    GameObject tarObj;
    bool canFollow;
    /// <summary>
    /// Restored on ammo reset because the second FollowObject overload may change the simulation
    /// space.
    /// </summary>
    ParticleSystemSimulationSpace origSpace;

    void Awake()
    {
        ps = GetComponent<ParticleSystem>();
        origSpace = ps.simulationSpace;
    }

    void OnEnable()
    {
        SingleShootAmmo.ammoReset += HandleammoReset;
    }

    void OnDisable()
    {
        SingleShootAmmo.ammoReset -= HandleammoReset;
    }

    void HandleammoReset(GameObject obj)
    {
        if (tarObj == obj)
        {
            canFollow = false;
            ps.simulationSpace = origSpace;
        }
    }

    public void FollowObject(GameObject obj)
    {
        tarObj = obj;
        canFollow = true;
        if (ps != null)
            ps.Play();
        StartCoroutine(Follow(obj));
    }

    public void FollowObject(GameObject obj, ParticleSystemSimulationSpace psSpace)
    {
        if(ps != null)
        {
            ps.simulationSpace = psSpace;
        }
        FollowObject(obj);
    }

    /// <summary>
    /// The loop ends only when canFollow is cleared by HandleammoReset.
    /// </summary>
    IEnumerator Follow(GameObject obj)
    {
        while(canFollow)
        {
            transform.position = obj.transform.position;
            transform.rotation = obj.transform.rotation;
            yield return null;
        }
        StartCoroutine(EndLife());
    }

    IEnumerator EndLife()
    {
        if (ps != null)
        {
            ps.Stop();
            // Waiting one start lifetime lets already emitted particles fade before the object is
            // pooled.
            yield return new WaitForSeconds(ps.startLifetime);
        }        
        canFollow = false;
        Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
    }
}
