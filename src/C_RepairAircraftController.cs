using UnityEngine;

/// <summary>
/// Runs the aircraft repair (stage 3): the hint arrows point at this object, and one tap on it finishes
/// the stage.
/// </summary>
public class C_RepairAircraftController : MonoBehaviour
{
    [SerializeField] private C_GameMananger c_gameMananger;
    [SerializeField] private C_Arrows c_arrows;
    [SerializeField] private C_Particle c_particle;
    [SerializeField] private BoxCollider mh_boxCollider;

    /// <summary>
    /// The stage that a tap opens.
    /// </summary>
    protected virtual int NextStage => 4;

    /// <summary>
    /// Blocks taps until ActivGame switches the collider on.
    /// </summary>
    public void StartGame()
    {
        mh_boxCollider.enabled = false;
    }

    public void ActivGame()
    {
        c_arrows.ActivArrow(gameObject);
        mh_boxCollider.enabled = true;
    }

    private void OnMouseDown()
    {
        c_arrows.DiectivArrow();

        // Switching the collider off stops a second tap from calling NextLevel again.
        mh_boxCollider.enabled = false;

        c_particle.DoneLevel();
        C_Audio.f_PlayOneShot(14);
        c_gameMananger.NextLevel(NextStage);
    }

    public void DiectivGame()
    {
        StopAllCoroutines();
    }
}
