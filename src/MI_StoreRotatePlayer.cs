/*
 * Rotates the player model in the store by dragging: pressing the panel records the pointer's
 * viewport position, Update turns the body around Y by the horizontal movement while the pointer
 * is held, and releasing stops it. Vector3.zero marks "not dragging".
 */
using UnityEngine;

public class MI_StoreRotatePlayer : MonoBehaviour
{
    private Vector3 _firstTouchPosition;
    private Vector3 _lastPosition;
    private Player _player;
    private float _scrollSpeed = 300;

    void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void OnClickDownToPanel()
    {
        _firstTouchPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        _lastPosition = _firstTouchPosition;
    }

    public void OnClickUpToPanel()
    {
        _firstTouchPosition = Vector3.zero;
    }

    void Update()
    {
        if (_firstTouchPosition != Vector3.zero)
        {
            Vector3 touchPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            float nowOffsetX = touchPosition.x - _lastPosition.x;
            // A drag of 0.1 viewport width aims 30 degrees lower on Y. At 60 fps the Lerp factor
            // is about 10, which Lerp clamps to 1, so the body snaps to the target.
            _player.bodyTransform.rotation = Quaternion.Lerp(_player.bodyTransform.rotation, Quaternion.Euler(0f, _player.bodyTransform.eulerAngles.y - (nowOffsetX * _scrollSpeed), 0), Time.deltaTime * 2 * _scrollSpeed);
            _lastPosition = touchPosition;
        }
    }
}
