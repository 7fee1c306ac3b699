using UnityEngine;

/// <summary>
/// The effects: a burst played where something was done, and the next-traveller and done-level
/// effects.
/// </summary>
public class C_Particle : MonoBehaviour
{
    [SerializeField] private ParticleSystem mh_particle;
    [SerializeField] private ParticleSystem mh_nextPlayer;
    [SerializeField] private ParticleSystem mh_doneLevel;

    /// <summary>
    /// The burst is moved to pos at depth z before it plays.
    /// </summary>
    public void ActivParticle(Vector3 pos, float z)
    {
        mh_particle.transform.position = new Vector3(pos.x, pos.y, z);
        mh_particle.Play();
    }

    public void NextPlayer()
    {
        mh_nextPlayer.Play();
    }

    public void DoneLevel()
    {
        mh_doneLevel.Play();
    }
}
