using UnityEngine;

/// <summary>
/// The car's explosion, switched on by CarScript.Explode: plays its effect and its sound.
/// </summary>
public class Explosion : MonoBehaviour
{
    public ParticleSystem effect;
    public AudioSource sound;

    public void StartExplode()
    {
        effect.Play();
        sound.Play();
    }
}
