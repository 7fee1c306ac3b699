/*
 * Gives every switch a random start state and ends the switch task, with particles and a sound,
 * when the on-count reaches 8.
 */
using UnityEngine;

public class C_TumblerController : MonoBehaviour
{
    [SerializeField]
    private C_CabinaController c_cabinaController;

    [SerializeField]
    private C_Tumbler[] c_tumbler;

    [SerializeField]
    private C_Particle c_particle;

    int _count;

    public void StartGame()
    {
        // Reset before the loop, because switches that start on call Count during it.
        _count = 0;

        for (int i = 0; i < c_tumbler.Length; i++)
        {
            // Only case 0 turns a switch on, so each starts on with a chance of 1 in 5.
            switch(Random.Range(0,5))
            {
                case 0:
                    c_tumbler[i].StartGame(true);
                    break;

                case 1:
                    c_tumbler[i].StartGame(false);
                    break;

                case 2:
                    c_tumbler[i].StartGame(false);
                    break;

                case 3:
                    c_tumbler[i].StartGame(false);
                    break;

                case 4:
                    c_tumbler[i].StartGame(false);
                    break;
            }
        }
    }

    public void Count()
    {
        _count++;

        // Fires on exactly 8, counting switches that started on and those clicked; later calls
        // pass 8 without firing again.
        if(_count == 8)
        {
            c_particle.NextPlayer();

            c_cabinaController.DiectivTumbler();

            C_Audio.f_PlayOneShot(13);

        }
    }
}
