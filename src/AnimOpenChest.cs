using UnityEngine;

/// <summary>
/// Daily chest animations of MI_MenuOpenChest. States (layer 0): Idle (closed chest), Opening
/// (the chest opens and raises the prize card; its clip sends OnPrizeCardShowed), Opened.
/// </summary>
public class AnimOpenChest : MonoBehaviour
{
    Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    // сундук снова закрыт и ждёт нажатия
    public void AnimationResetToDefault()
    {
        animator.Play("Idle");
    }

    public void AnimationMoveChest()
    {
        animator.SetTrigger("Open");
    }

    // событие анимации: карта приза показана
    public void OnPrizeCardShowed()
    {
        MI_Menu.Link.OpenChest.OnPrizeCardShowed();
    }
}
