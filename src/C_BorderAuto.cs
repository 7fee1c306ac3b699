using UnityEngine;

/// <summary>
/// Puts its object at the left or right edge of the screen, whatever the screen's aspect, plus an
/// offset along x; y and z stay.
/// </summary>
public class C_BorderAuto : MonoBehaviour
{
    [SerializeField] private bool _right;
    [SerializeField] private float _offset;

    public void StartGame()
    {
        // Half the visible width of the orthographic camera.
        float _border = Camera.main.orthographicSize * Camera.main.aspect;
        if (!_right) _border = -_border;
        transform.position = new Vector3(_border + _offset, transform.position.y, transform.position.z);
    }
}
