using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 金币变动特效
/// </summary>
public class TeXiaoPrefab : MonoBehaviour
{
    public ParticleSystem thisParticleSystem;
    // Use this for initialization
    void Start()
    {
        thisParticleSystem.Play();
        // Destroyed after the system's duration so repeated money effects do not pile up.
        Destroy(gameObject, thisParticleSystem.main.duration);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
