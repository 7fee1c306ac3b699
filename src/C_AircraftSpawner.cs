/*
 * Moves one aircraft sprite across the background in an endless cycle. StartGame resets the timer
 * and calls RandomDirection, which picks a side, places and mirrors the aircraft and starts the
 * SpawnAircraft coroutine. That coroutine waits, eases the aircraft toward the far side for 13
 * seconds, swaps its sprite and calls RandomDirection again. StopSpawn ends the cycle.
 */
using UnityEngine;
using System.Collections;

public class C_AircraftSpawner : MonoBehaviour {

    [SerializeField] Transform mh_aircraft;
    [SerializeField] SpriteRenderer mh_spriteRenderer;

    [SerializeField] Sprite[] ms_spriteAircraft;

    [SerializeField][Range(0.1f,1f)] float _speed;
    private float _time;
    private Vector3 _direction;

   
    private int _randomDirection;

    public void StartGame () {

        _time = 0;
        RandomDirection();
    }

    private void RandomDirection()
    {
        // The string form is needed to stop a coroutine started by name, and it keeps a single
        // flight running.
        StopCoroutine ("SpawnAircraft");

        // Integer Range excludes the upper bound, so this is 0 (start at x 3, fly left, mirrored)
        // or 1 (start at x -3, fly right).
        _randomDirection = Random.Range (0, 2);

        switch (_randomDirection) {

            case 0:

                _direction = new Vector3 (-5, 0, -0.3f);
                mh_aircraft.localPosition = new Vector3(3,0,-0.3f);
                mh_aircraft.localScale = new Vector3 (-1, 1, 1);

                break;
            case 1:

                _direction = new Vector3 (5, 0, -0.3f);
                mh_aircraft.localPosition = new Vector3(-3,0,-0.3f);
                mh_aircraft.localScale = new Vector3 (1, 1, 1);

                break;
        }


        StartCoroutine ("SpawnAircraft");
    }

    public void StopSpawn () {

        C_Audio.f_StopOneShotBg ();

        StopCoroutine ("SpawnAircraft");
    }

    private IEnumerator SpawnAircraft ()
    {

        yield return new WaitForSeconds (Random.Range( 2.33f,5.5f));

        C_Audio.f_PlayOneShotBg (16,0.34f);

        while (true) {
            _time += Time.deltaTime;

            // Each frame Lerp covers a fraction _speed*deltaTime of the remaining gap, so the
            // aircraft slows near the target: with _speed 0.5 and deltaTime 0.02 it moves 1% per
            // frame, from x 3 toward -5 first to 2.92.
            mh_aircraft.localPosition = Vector3.Lerp (mh_aircraft.localPosition, _direction, _speed * Time.deltaTime);


            // _time grows only inside this loop, so the 13 seconds count from after the random
            // start delay.
            if (_time > 13) {
                mh_spriteRenderer.sprite = ms_spriteAircraft [Random.Range (0, ms_spriteAircraft.Length)];
                _time = 0;
                C_Audio.f_StopOneShotBg ();
                RandomDirection();
                break;
            }
            yield return null;
        }
    }



}
