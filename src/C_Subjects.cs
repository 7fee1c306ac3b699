/*
 * Controls one baggage item. StartGame parents it to the first holder, makes it fully transparent
 * and turns its collider off. ScanBaggage then fades and scales it in before enabling a collider
 * sized for its item id. Once that is done the item can be dragged. On release, a 3D raycast
 * decides whether it landed on the object named "Korzina": if so it is reparented to the second
 * holder and dropped to a depth supplied by the customs controller, and otherwise it drifts back
 * to startPos.
 */
using UnityEngine;
using System.Collections;

public class C_Subjects : MonoBehaviour
{
    [SerializeField] private C_TamognyController c_tamognyController;
    [SerializeField] private SpriteRenderer mh_spriteRenderer;
    [SerializeField] private BoxCollider2D mb_boxCollider;
    [SerializeField] private GameObject[] mh_parent;
    [SerializeField] private AnimationCurve _colorCurve;
    [SerializeField] private AnimationCurve _sizeCurve;
    [SerializeField] private AnimationCurve ac_zPosDone;
    [SerializeField] private AnimationCurve ac_yPosDone;
    public Vector3 startPos;
    public Vector3 startScale;
    private int m_itemId;
    public void StartGame(Sprite newSprite, int _itemId)
    {
       mb_boxCollider.enabled = false;
       transform.parent = mh_parent[0].transform;
       transform.localScale = startScale;
       mh_spriteRenderer.sprite = newSprite;
       mh_spriteRenderer.color = new Color(1, 1, 1, 0);
       transform.localPosition = startPos;
       m_itemId = _itemId;
    }

    private void SetSizeBoxCollider()
    {
        // Ids 0 to 11 each get their own size, and any other id keeps the size the collider
        // already had. For example, id 5 gives a narrow, tall box of 0.16 by 0.48.
        switch (m_itemId)
        {
            case 0:
                mb_boxCollider.size = new Vector2(0.26f,0.21f);
                break;
            case 1:
                mb_boxCollider.size = new Vector2(0.26f, 0.28f);
                break;
            case 2:
                mb_boxCollider.size = new Vector2(0.28f, 0.26f);
                break;
            case 3:
                mb_boxCollider.size = new Vector2(0.26f, 0.4f);
                break;
            case 4:
                mb_boxCollider.size = new Vector2(0.25f, 0.38f);
                break;
            case 5:
                mb_boxCollider.size = new Vector2(0.16f, 0.48f);
                break;
            case 6:
                mb_boxCollider.size = new Vector2(0.2f, 0.36f);
                break;
            case 7:
                mb_boxCollider.size = new Vector2(0.26f, 0.26f);
                break;
            case 8:
                mb_boxCollider.size = new Vector2(0.44f, 0.28f);
                break;
            case 9:
                mb_boxCollider.size = new Vector2(0.44f, 0.11f);
                break;
            case 10:
                mb_boxCollider.size = new Vector2(0.37f, 0.21f);
                break;
            case 11:
                mb_boxCollider.size = new Vector2(0.28f, 0.5f);
                break;
        }
    }

    public void ScanBaggage()
    {
        StopCoroutine("IEScan");
        StartCoroutine("IEScan");
    }

    private void OnMouseDrag()
    {
        StopCoroutine("IEReturn");
        var _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        _pos.z = 3f;
        transform.position = _pos;
        // The item is enlarged to 1.2 while held. OnMouseUp restores startScale on a miss, and
        // IEMove sets it to 1 after a drop in the basket.
        transform.localScale = new Vector3(1.2f, 1.2f, 1);
    }

    private void OnMouseUp()
    {
        // The collider stays off after a basket drop, so a placed item can't be picked up again.
        // Only the two miss branches turn it back on.
        mb_boxCollider.enabled = false;
        Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit _hit;
        if (Physics.Raycast(_ray, out _hit, 20f))
        {
            if (_hit.collider.gameObject.name == "Korzina")
            {
                C_Audio.f_PlayOneShot(38);
                transform.parent = mh_parent[1].transform;
                StartCoroutine("IEMove");
            }
            else
            {
                mb_boxCollider.enabled = true;
                transform.localScale = startScale;
                StopCoroutine("IEReturn");
                StartCoroutine("IEReturn");
            }
        }
        else
        {
            mb_boxCollider.enabled = true;
            transform.localScale = startScale;
            StopCoroutine("IEReturn");
            StartCoroutine("IEReturn");
        }
    }

    private IEnumerator IEScan()
    {
        var _step = 0f;
        while (_step < 1f)
        {
            _step += 0.5f * Time.deltaTime;
            mh_spriteRenderer.color = new Color(1, 1, 1, _colorCurve.Evaluate(_step));
            transform.localScale = new Vector3(_sizeCurve.Evaluate(_step), _sizeCurve.Evaluate(_step), 1);
            yield return null;
        }
        // The item becomes draggable only after the fade finishes, which takes about two seconds
        // since the step rises 0.5 per second. The collider size depends on the id stored by
        // StartGame.
        mb_boxCollider.enabled = true;
        SetSizeBoxCollider();
    }

    private IEnumerator IEMove()
    {
        var _step = 0f;
        transform.localScale = new Vector3(1, 1, 1);
        // A random x offset within ±0.1 keeps items from landing in exactly the same spot.
        transform.localPosition = new 
            Vector3(Random.Range(-0.1f, 0.1f), transform.localPosition.y, transform.localPosition.z);
        Keyframe _yPos = new Keyframe(0,transform.localPosition.y);
        // AddCount runs once per drop and returns a depth 0.0001 lower for each item, for example
        // -0.0101 for the first item after a reset. That depth becomes the end key of the z curve.
        Keyframe _zPos = new Keyframe(1, c_tamognyController.AddCount());
        ac_yPosDone.MoveKey(0,_yPos);
        ac_zPosDone.MoveKey(1,_zPos);
        C_Audio.f_PlayOneShot(35);
        while (_step < 1)
        {
            _step += 1.5f * Time.deltaTime;
            transform.localPosition = new Vector3(transform.localPosition.x, ac_yPosDone.Evaluate(_step), 
                ac_zPosDone.Evaluate(_step));
            yield return null;
        }
    }

    private IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(36);
        var _step = 0f;
        while (_step < 1)
        {
            _step += 0.3f*Time.deltaTime;
            // Each frame closes 3·deltaTime of the remaining gap, about 5% per frame at 60 fps.
            // The item therefore eases toward startPos for about 3.3 s rather than arriving at a
            // fixed time.
            transform.localPosition = Vector3.Lerp(transform.localPosition, startPos, 3 * Time.deltaTime);
            yield return null;
        }
    }
}
