/*
 * Drives the bolt task: after sliding in, the screwdriver can be grabbed and moved with the mouse,
 * and a beam cast from mh_luch must stay on an object tagged Bolt for over a second before Work
 * moves it to that bolt and plays the turning animation. DoneWork, called from outside, counts the
 * bolt and sends the tool back to rest through IEReturn; after the fifth bolt IEReturn reports to
 * the cabin controller and slides the tool away before deactivating it. _activ gates Update, and
 * the return curves take their end key from IEActivGame and their start key from each release
 * point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Screwdriver : MonoBehaviour
{
    [SerializeField]
    private C_CabinaController c_cabinaController;
    [SerializeField]
    private C_Bolt[] c_bolt;
    [SerializeField]
    private C_Arrows c_arrows;
    [SerializeField]
    private C_Particle c_particle;

    [SerializeField]
    private GameObject[] mh_bolt;
    [SerializeField]
    private GameObject mh_startParent;
    [SerializeField]
    private GameObject mh_workParent;
    [SerializeField]
    private Transform mh_luch;

    [SerializeField]
    private BoxCollider mh_boxCollider;
    [SerializeField]
    private SpriteRenderer mh_cverloSpriteRenderer;
    [SerializeField]
    private Sprite[] ms_cverloSprite;

    [SerializeField]
    private AnimationCurve ac_moveStart;
    [SerializeField]
    private AnimationCurve ac_startScale;
    [SerializeField]
    private AnimationCurve ac_scaleDone;
    [SerializeField]
    private AnimationCurve ac_returnX;
    [SerializeField]
    private AnimationCurve ac_returnY;
    /// <summary>
    /// Rebuilt by each Work call from the Keyframe fields below, running from the current local
    /// position at time 0 to the bolt target at time 1.
    /// </summary>
    AnimationCurve ac_workX;
    AnimationCurve ac_workY;

    C_Bolt _bolt;

    /// <summary>
    /// Only the values change per use; the times stay 0 and 1.
    /// </summary>
    Keyframe _startX = new Keyframe(0, 1);
    Keyframe _startY = new Keyframe(0, 1);
    Keyframe _donetX = new Keyframe(1, 1);
    Keyframe _donetY = new Keyframe(1, 1);

    Vector3 _pos;

    float _step;
    /// <summary>
    /// Seconds the beam has spent on bolts during the current hold.
    /// </summary>
    float _time;

    bool _activ;
    /// <summary>
    /// Set when a click lands on the screwdriver itself; only then does holding the button move it.
    /// </summary>
    bool _used;

    /// <summary>
    /// Bolts finished; at 5 further input is ignored and the tool leaves.
    /// </summary>
    int _count;

    public void StartGame()
    {
        transform.parent = mh_startParent.transform;
        transform.localPosition = new Vector3(0.23f, -0.08f, -3.1f);
        transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        _activ = false;
        _time = 0;
        _count = 0;
        // Re-arms every bolt for a new round.
        for (int i = 0; i < c_bolt.Length; i++)
        {
            c_bolt[i].ActivBolt();
        }

        mh_boxCollider.size = new Vector3(0.65f, 0.5f, 0.1f);
        mh_boxCollider.center = new Vector3(-0.1f, 0.1f, 0);

        StartCoroutine("IEActivGame");
    }

    public void Work(float x, float y)
    {
        StopAllCoroutines();
        GetComponent<BoxCollider>().enabled = false;
        _used = false;
        _activ = false;

        // Reparenting before reading localPosition makes the curve start from where the tool sits
        // in the new parent's space, so there is no jump.
        transform.parent = mh_workParent.transform;

        _startX.value = transform.localPosition.x;
        _startY.value = transform.localPosition.y;
        // Targets come from Update as the bolt's local position offset by 0.45 in x and -0.03 in
        // y.
        _donetX.value = x;
        _donetY.value = y;

        ac_workX = new AnimationCurve(_startX, _donetX);
        ac_workY = new AnimationCurve(_startY, _donetY);
       
        StartCoroutine("IEWork");
    }

    /// <summary>
    /// Completes one bolt; IEWork does not call this itself.
    /// </summary>
    public void DoneWork()
    {
        _count++;

        transform.parent = mh_startParent.transform;

        _activ = true;
        GetComponent<BoxCollider>().enabled = true;
        
        StartCoroutine("IEReturn");
    }

    void Update()
    {
        if (_activ)
        {
            if (Input.GetMouseButtonDown(0))
            {
               if(_count < 5)
                {
                    c_arrows.DiectivArrow();

                    // Interrupts any return in progress so the tool can be caught mid-flight.
                    StopAllCoroutines();

                    Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                    RaycastHit hit;

                    if (Physics.Raycast(_ray, out hit, 100f))
                    {
                        if (hit.collider.gameObject == gameObject)
                        {
                            C_Audio.f_PlayOneShot(26);
                            _used = true;
                            // The collider stays off while the tool is held and comes back when
                            // IEReturn ends.
                            GetComponent<BoxCollider>().enabled = false;
                        }
                    }
                }
            }

            if (Input.GetMouseButton(0))
            {
                if (_count < 5 && _used)
                {
                    _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    _pos.z = 7f;
                    transform.position = _pos;

                    Ray _luch = new Ray(mh_luch.position, mh_luch.forward);

                    RaycastHit nut;

                    if (Physics.Raycast(_luch, out nut, 100f))
                    {
                        if (nut.collider.gameObject.CompareTag("Bolt"))
                        {
                            _time += 1 * Time.deltaTime;

                            // More than one second of aim, added up over frames of this hold,
                            // starts the work.
                            if (_time > 1)
                            {
                                _bolt = nut.collider.gameObject.GetComponent<C_Bolt>();

                                Work(nut.transform.localPosition.x + 0.45f, nut.transform.localPosition.y - 0.03f);

                                _time = 0;
                            }


                        }
                    }
                    else
                    {
                        // Only a beam that hits nothing resets the timer; hitting an object
                        // without the Bolt tag leaves the time gathered so far.
                        _time = 0;
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                // Any release while active restarts the return, whether or not the tool was
                // grabbed.
                if (_count < 5)
                {
                    _used = false;
                    StopCoroutine("IEReturn");
                    StartCoroutine("IEReturn");
                }
            }
        }
         
    }

    IEnumerator IEActivGame()
    {
        _step = 0;

        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;

            transform.localPosition = new Vector3(ac_moveStart.Evaluate(_step), -0.08f, -3.1f);

            transform.localScale = new Vector3(ac_startScale.Evaluate(_step), ac_startScale.Evaluate(_step), 1);

            yield return null;
        }

        // The slide-in end becomes key 1 of the return curves, so every return ends here.
        Keyframe _xPos = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1, transform.localPosition.y);

        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);

        _activ = true;

        c_arrows.ActivArrow(mh_bolt);
    }

    IEnumerator IEReturn()
    {
        Keyframe _xPos = new Keyframe(0, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);

        // Key 0 is the release point; at 2 per second the trip takes about 0.5 s.
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);

        _step = 0;

        C_Audio.f_PlayOneShot(26);

        while (_step < 1)
        {
            _step += 2 * Time.deltaTime;

            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step),  ac_returnY.Evaluate(_step), 0);

            yield return null;
        }

        // Reaches 5 only through DoneWork, which runs just before this coroutine starts.
        if (_count == 5)
        {
            C_Audio.f_PlayOneShot(13);

            c_particle.NextPlayer();

            c_cabinaController.DoneWorkInstrument();

            _step = 1;

            while (_step > 0)
            {
                // 0.8 per second plays the slide-in curve backward over about 1.25 s while
                // ac_scaleDone sets the size.
                _step -= 0.8f * Time.deltaTime;

                transform.localPosition = new Vector3(ac_moveStart.Evaluate(_step), -0.08f, -3.1f);

                transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1);

                yield return null;
            }

            gameObject.SetActive(false);
        }

        GetComponent<BoxCollider>().enabled = true;
        _activ = true;
    }

    IEnumerator IEWork()
    {
        _step = 0;

        float _idSprite = 0;

        // The bolt is told at the start of the turn, before the one-second move.
        _bolt.UsedBolt();

        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;

            transform.localPosition = new Vector3(ac_workX.Evaluate(_step), ac_workY.Evaluate(_step), -0.5f);

            // The frame index advances 8 per second and wraps once it passes 2, so the cast yields
            // sprites 0, 1 and 2 and the array needs at least three.
            _idSprite += 8 * Time.deltaTime;
            if(_idSprite > 2)
            {
                _idSprite = 0;
            }

            mh_cverloSpriteRenderer.sprite = ms_cverloSprite[(int)_idSprite];

            yield return null;
        }
    }
}
