/*
 * Destroys its object lifeTime seconds after each time it is enabled.
 */
using UnityEngine;

public class TimeKiller : MonoBehaviour 
{
    public float lifeTime = 1;
    void OnEnable() 
    {
        Destroy(gameObject,lifeTime);
    }
}
