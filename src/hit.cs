using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks colliders currently inside the attack trigger. The list itself is returned, so callers
/// see its live contents.
/// </summary>
public class hit : MonoBehaviour
{
    private List<Collider2D> colliders = new List<Collider2D>();

    public List<Collider2D> GetColliders()
    {
        return colliders;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // One entry per collider even if enter fires twice.
        if (!colliders.Contains(other))
        {
            colliders.Add(other);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        colliders.Remove(other);
    }

    // Update is called once per frame
    void Update()
    {
     
    }
}
