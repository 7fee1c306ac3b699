/*
 * Animates the driving scene for about twenty seconds: road pieces slide down at a steadily rising
 * speed, and two rows of lane markers drift sideways ever faster. Each marker jumps back to a
 * fixed start point once it passes a boundary. StartGame zeroes the speed and drift before
 * starting the loop; both are public fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Road : MonoBehaviour
{
    [SerializeField]
    private Transform[] mh_road;
    [SerializeField]
    private Transform[] mh_polosaLeft;
    [SerializeField]
    private Transform[] mh_polosaRight;

    /// <summary>
    /// Units per second for the road pieces; grows by 0.2 each second, reaching about 4 by the end
    /// of the loop.
    /// </summary>
    public float _speed;

    /// <summary>
    /// Sideways shift added to each marker once per frame; it falls by 0.006 per second, so after
    /// 10 s every frame moves the markers 0.06 in negative local x.
    /// </summary>
    public float _stepX;

    public void StartGame()
    {
        _speed = 0;
        _stepX = 0.0f;

        StartCoroutine("IERoadMuve");
    }

    IEnumerator IERoadMuve()
    {
        float _step = 0;

        while(_step < 1f)
        {
            // 0.05 per second, so the loop lasts about 20 s and then leaves everything where it
            // stopped.
            _step += 0.05f * Time.deltaTime;
            
            _speed += 0.2f * Time.deltaTime;

            _stepX -= 0.006f * Time.deltaTime;

            // Translate uses the piece's own axes, so it moves down in local space.
            mh_road[0].Translate(Vector3.down * _speed * Time.deltaTime);
            mh_road[1].Translate(Vector3.down * _speed * Time.deltaTime);

            // Indexes 0 to 6 are written directly, so both marker arrays need at least seven
            // entries; _stepX is added without a deltaTime factor.
            mh_polosaLeft[0].localPosition = new Vector3(mh_polosaLeft[0].localPosition.x + _stepX, mh_polosaLeft[0].localPosition.y, 0);
            mh_polosaLeft[1].localPosition = new Vector3(mh_polosaLeft[1].localPosition.x + _stepX, mh_polosaLeft[1].localPosition.y, 0);
            mh_polosaLeft[2].localPosition = new Vector3(mh_polosaLeft[2].localPosition.x + _stepX, mh_polosaLeft[2].localPosition.y, 0);
            mh_polosaLeft[3].localPosition = new Vector3(mh_polosaLeft[3].localPosition.x + _stepX, mh_polosaLeft[3].localPosition.y, 0);
            mh_polosaLeft[4].localPosition = new Vector3(mh_polosaLeft[4].localPosition.x + _stepX, mh_polosaLeft[4].localPosition.y, 0);
            mh_polosaLeft[5].localPosition = new Vector3(mh_polosaLeft[5].localPosition.x + _stepX, mh_polosaLeft[5].localPosition.y, 0);
            mh_polosaLeft[6].localPosition = new Vector3(mh_polosaLeft[6].localPosition.x + _stepX, mh_polosaLeft[6].localPosition.y, 0);

            mh_polosaRight[0].localPosition = new Vector3(mh_polosaRight[0].localPosition.x + _stepX, mh_polosaRight[0].localPosition.y, 0);
            mh_polosaRight[1].localPosition = new Vector3(mh_polosaRight[1].localPosition.x + _stepX, mh_polosaRight[1].localPosition.y, 0);
            mh_polosaRight[2].localPosition = new Vector3(mh_polosaRight[2].localPosition.x + _stepX, mh_polosaRight[2].localPosition.y, 0);
            mh_polosaRight[3].localPosition = new Vector3(mh_polosaRight[3].localPosition.x + _stepX, mh_polosaRight[3].localPosition.y, 0);
            mh_polosaRight[4].localPosition = new Vector3(mh_polosaRight[4].localPosition.x + _stepX, mh_polosaRight[4].localPosition.y, 0);
            mh_polosaRight[5].localPosition = new Vector3(mh_polosaRight[5].localPosition.x + _stepX, mh_polosaRight[5].localPosition.y, 0);
            mh_polosaRight[6].localPosition = new Vector3(mh_polosaRight[6].localPosition.x + _stepX, mh_polosaRight[6].localPosition.y, 0);

            for (int i = 0; i < mh_polosaLeft.Length; i++)
            {
                // Bounds are checked in world x: a left marker past -2.3 returns to world point
                // 0.497, 0.96, 9.95, and a right marker past 2.3 returns to the same point with x
                // at -0.497.
                if (mh_polosaLeft[i].position.x < -2.3f)
                {
                    mh_polosaLeft[i].position = new Vector3(0.497f, 0.96f, 9.95f);
                }
            }

            for (int i = 0; i < mh_polosaRight.Length; i++)
            {
                if (mh_polosaRight[i].position.x > 2.3f)
                {
                    mh_polosaRight[i].position = new Vector3(-0.497f, 0.96f, 9.95f);
                }
            }

            yield return null;
        }
    }
}
