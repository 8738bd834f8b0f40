/*
 * Turns drag gestures and single-step requests into drum movement. Drags and steps set
 * _DrumOffset, a signed target measured in items: positive moves toward higher indexes through the
 * ScrollTop clip. Each frame, Update moves _DrumPosition toward the size of that target and scrubs
 * the matching Animator clip by it. Each time the position crosses a whole number, Update calls
 * StoreDrum.OnChangedSelectedElement. At either end of the list, movement is refused and the
 * Animator is sent back.
 */
using UnityEngine;

public class StoreDrumScrolling : MonoBehaviour
{
    private Animator _animator;

    private bool _IsDragging = false;

    private StoreDrum _drum;

    private Vector2 _CursorStartPosition = Vector2.zero;
    private Vector2 _CursorLastPosition = Vector2.zero;

    /// <summary>
    /// The smallest per-frame advance of _DrumPosition. GetRotationSpeed never returns less than
    /// this, and doubles its result while a drag is held.
    /// </summary>
    private float _scrollSpeed = 0.08f;

    /// <summary>
    /// _DrumPosition counts progress in items toward the size of _DrumOffset. The sign of
    /// _DrumOffset gives the direction.
    /// </summary>
    private float _DrumPosition = 0f;
    private float _DrumOffset = 0f;

    /// <summary>
    /// Set by ScrollOnOneStep. While it is true, further step requests are ignored.
    /// </summary>
    private bool IsScrollToOneStep = false;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _drum = GetComponent<StoreDrum>();
    }

    // Начало scrolling
    public void OnBeginDrag()
    {
        _IsDragging = true;

        _DrumPosition = 0f;
        _CursorLastPosition = Vector2.zero;

        IsScrollToOneStep = false;

        // Anchors the drag at the cursor's local point inside this RectTransform, using the parent
        // Canvas camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(), Input.mousePosition, GetComponentInParent<Canvas>().worldCamera, out _CursorStartPosition);
    }

    // Конец scrolling
    public void OnEndDrag()
    {
        _IsDragging = false;
    }

    public void OnDrag()
    {
        Vector2 mouseCursorNowPosition;
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(gameObject.GetComponent<RectTransform>(), Input.mousePosition, GetComponentInParent<Canvas>().worldCamera, out mouseCursorNowPosition))
            return;

        // _CursorLastPosition stays zero until the first OnDrag after OnBeginDrag, so the reversal
        // check is skipped on that first call.
        if (_CursorLastPosition != Vector2.zero)
        {
            // Если курсором скроллили не в том направление, то обнуляем положение.. 
            // тобы начинать считать с обраного направления
            if (((mouseCursorNowPosition.y - _CursorLastPosition.y) > 0 && _DrumOffset < 0) ||
                ((mouseCursorNowPosition.y - _CursorLastPosition.y) < 0 && _DrumOffset > 0))
            {
                _CursorStartPosition = _CursorLastPosition;
                _DrumPosition = 0f;
            }
        }

        // Позиция курсора куда его уже перетянули
        Vector2 delta = mouseCursorNowPosition - _CursorStartPosition;

        // До какой точки скролить пока курсор перетягивается
        Vector2 drumOffset = CalculateOffset(delta);
        _DrumOffset = drumOffset.y;

        _CursorLastPosition = mouseCursorNowPosition;
    }

    private void OnDisable()
    {
        // Clears the motion state so a re-enabled drum does not resume an old scroll.
        _DrumOffset = 0f;
        _CursorStartPosition = Vector2.zero;
        _DrumPosition = 0f;
        IsScrollToOneStep = false;
    }

    public void ScrollOnOneStep(bool isDown)
    {
        // Ignores new step requests until the current one-step scroll crosses its item (a step past an end is dropped in Update).
        if (IsScrollToOneStep == true) { return; }

        // An offset of plus or minus 1 asks for exactly one item; isDown moves toward a lower
        // index.
        _DrumPosition = 0f;
        if (isDown == true)
        {
            _DrumOffset = -1f;
        }
        else
        {
            _DrumOffset = 1f;
        }

        IsScrollToOneStep = true;
    }

    private void Update()
    {
        // Выключаем анимацию возвращения назад
        _animator.SetFloat("Speed", 0f);

        // Records the whole-item count before this frame's advance, so a crossing of an integer
        // can be detected below.
        float lastPositionInFloat = Mathf.Floor(_DrumPosition);

        // Refuses to move below item 0 or past MaximumDrumElement - 1. It cancels any pending
        // single step and sends the Animator back if a scroll clip is playing.
        if ((_drum.GetActualSelectElement() == 0 && _DrumOffset < 0) || (_drum.GetActualSelectElement() == _drum.MaximumDrumElement - 1 && _DrumOffset > 0))
        {
            IsScrollToOneStep = false;

            if (IsScrolledDown() || IsScrolledTop())
            {
                ResetAllAnimation();
                _animator.SetTrigger("EndAnimation");
            }
        }
        else
        {
            // Осуществят роль скольжения по drum'у
            if (Mathf.Abs(_DrumOffset) > _DrumPosition)
            {
                // Eases toward the target. With an offset of 2.5 and a position of 0, the first
                // advance is 0.08 * 2.5 = 0.2, or 0.4 while dragging. Close to the target the
                // advance bottoms out at 0.08, so the position can end slightly past the target.
                _DrumPosition += GetRotationSpeed(Mathf.Abs(_DrumOffset) - _DrumPosition);
                PlayScrollAnimation();

                // Any movement clears this drum's try-on preview.
                _drum.DeselectTryOnElement(_drum.GetActualSelectElement());
            }
            else if (IsScrolledDown() || IsScrolledTop())
            {
                // While a drag is held, the clip is not reset, so the user can keep scrolling from
                // where it stands.
                if (_IsDragging == false)
                {
                    ResetAllAnimation();
                    _animator.SetTrigger("EndAnimation");
                }
            }

            // Если произошла смена целого значения с позиции
            if (Mathf.Floor(_DrumPosition) > lastPositionInFloat)
            {
                // Each frame whose advance crosses a whole number moves the selection one item in
                // the offset's direction.
                _drum.OnChangedSelectedElement(_DrumOffset > 0 ? 1 : -1);

                if (IsScrollToOneStep == true)
                {
                    // A single step stops at its first crossing and clears its state, so the next
                    // ScrollOnOneStep starts from zero.
                    IsScrollToOneStep = false;
                    _DrumOffset = 0f;
                    _DrumPosition = 0f;
                }
            }
        }
    }


    private void PlayScrollAnimation()
    {
        // Scrubs the clip with _DrumPosition as its normalized time, so one item of travel equals
        // one full pass of ScrollTop or ScrollDown.
        if (_DrumOffset > 0)
        {
            _animator.Play("ScrollTop", 0, _DrumPosition);
        }
        else if (_DrumOffset < 0)
        {
            _animator.Play("ScrollDown", 0, _DrumPosition);
        }
    }

    private float GetRotationSpeed(float difference)
    {
        float value = _scrollSpeed * difference;

        // The floor keeps the last part of the travel from slowing toward zero.
        if (value < _scrollSpeed) { value = _scrollSpeed; }

        if (_IsDragging == true)
        {
            value *= 2;
        }

        return value;
    }

    /// <summary>
    /// Each 40 local units of vertical drag counts as one item; dragging 100 units up gives an
    /// offset of 2.5.
    /// </summary>
    private Vector2 CalculateOffset(Vector2 delta)
    {
        Vector2 offset = delta;
        offset.y = offset.y / 40;

        return offset;
    }

    private bool IsScrolledTop()
    {
        return _animator.GetCurrentAnimatorStateInfo(0).IsName("ScrollTop");
    }

    private bool IsScrolledDown()
    {
        return _animator.GetCurrentAnimatorStateInfo(0).IsName("ScrollDown");
    }

    /// <summary>
    /// Restores the playback speed that Update sets to zero at the start of every frame. It also
    /// clears the scroll triggers and fires ReturnBack.
    /// </summary>
    private void ResetAllAnimation()
    {
        _animator.SetFloat("Speed", 1f);
        _animator.ResetTrigger("Scroll_Top");
        _animator.ResetTrigger("Scroll_Down");
        _animator.SetTrigger("ReturnBack");
    }
}
