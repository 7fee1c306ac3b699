using UnityEngine;
using System.Collections;

/// <summary>
/// The washcloth in the aircraft-washing stage. Dragged over the aircraft it leaves soap bubbles
/// along its path, and once all of them are out it leaves and hands over to the shower.
/// </summary>
public class C_WashclothInstrument : MonoBehaviour
{
    /// <summary>
    /// The bubbles read their grow and pulse curves from here.
    /// </summary>
    public static C_WashclothInstrument mc_this;
    public AnimationCurve ac_scaleCurve;
    public AnimationCurve ac_scaleWork;

    [SerializeField] private C_WashingAircraft c_washingAircraft;
    [SerializeField] private C_Arrows c_arrows;
    [SerializeField] private C_Particle c_particle;
    [SerializeField] private C_Buble[] c_buble;
    [SerializeField] private Sprite[] ms_buble;
    [SerializeField] private GameObject mh_aircraft;
    [SerializeField] private AnimationCurve ac_xPosStart;
    [SerializeField] private AnimationCurve ac_scaleStart;
    [SerializeField] private AnimationCurve ac_scaleDone;
    [SerializeField] private AnimationCurve ac_returnX;
    [SerializeField] private AnimationCurve ac_returnY;
    [SerializeField] private BoxCollider mh_boxCollider;
    [SerializeField][Range(0, 2)] private float _distance;
    private Vector3 _pos;
    private Vector3 _lastPos;
    private int _count;

    public void StartGame()
    {
        mc_this = this;
        transform.localPosition = new Vector3(0.23f, 0.4f, -3.1f);
        transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        mh_boxCollider.enabled = true;
        _count = 0;
        for (int i = 0; i < c_buble.Length; i++)
        {
            c_buble[i].StartGame();
        }
        StartCoroutine("IEActivInstrument");
    }

    private void OnMouseDown()
    {
        StopCoroutine("IEReturn");
        c_arrows.DiectivArrow();
        C_Audio.f_PlayOneShot(26);
        // The first bubble comes once the cloth has moved _distance from where it was picked up.
        _lastPos = transform.position;
    }

    private void OnMouseDrag()
    {
        _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        _pos.z = 4;
        transform.position = _pos;
        if (_count < c_buble.Length)
        {
            if (Vector3.Distance(_pos, _lastPos) > _distance)
            {
                // Bubbles sit half a unit behind the cloth, so the cloth stays drawn over them.
                c_buble[_count].ActivBuble(new Vector3(_pos.x, _pos.y, _pos.z + 0.5f),
                    ms_buble[Random.Range(0, ms_buble.Length)]);
                C_Audio.f_PlayOneShot(53);
                _lastPos = _pos;
                _count++;
            }
        }
    }

    private void OnMouseUp()
    {
        StartCoroutine("IEReturn");
    }

    private IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(26);
        Keyframe _xPos = new Keyframe(0, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        float _step = 0f;
        while (_step < 1)
        {
            _step += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step),
                ac_returnY.Evaluate(_step), -3.1f);
            yield return null;
        }
        // As with the sponge, the finish is checked only after a return, once every bubble is out.
        if (_count == c_buble.Length)
        {
            C_Audio.f_PlayOneShot(13);
            c_particle.NextPlayer();
            StartCoroutine("IEDone");
        }
    }

    private IEnumerator IEActivInstrument()
    {
        var _step = 0f;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.4f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step),
                ac_scaleStart.Evaluate(_step), 1);
            yield return null;
        }
        Keyframe _xPos = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        c_arrows.ActivArrow(mh_aircraft);
    }

    private IEnumerator IEDone()
    {
        // The collider goes off so the cloth cannot be picked up again while it slides out.
        mh_boxCollider.enabled = false;
        c_washingAircraft.NextInstrument();
        var _step = 1f;
        while (_step > 0f)
        {
            _step -= 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.4f, -3.1f);
            transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step),
                ac_scaleDone.Evaluate(_step), 1);
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
