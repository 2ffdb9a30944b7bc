/*
 * Destroys its game object a set time after waking, optionally detaching children first so they
 * outlive it.
 */
using System;
using UnityEngine;

[Serializable]
public class TimedObjectDestructor : MonoBehaviour
{
    public TimedObjectDestructor()
    {
        timeOut = 1.0f;
    }

    public virtual void Awake()
    {
        // Schedules DestroyNow by name after timeOut seconds, which defaults to one second.
        Invoke("DestroyNow", timeOut);
    }

    public virtual void DestroyNow()
    {
        if (detachChildren)
        {
            transform.DetachChildren();
        }

        DestroyObject(gameObject);
    }

    public float timeOut;
    public bool detachChildren;

    public virtual void Main()
    {
    }
}
