/*
 * Unity component with an empty Start hook, so attaching it adds no behaviour.
 */
using UnityEngine;

public class TCParticleSystem : MonoBehaviour
{
    void Start()
    {
        
    }
}
