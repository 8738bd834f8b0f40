using UnityEngine;

/// <summary>
/// Loot-box animations of MI_MenuOpenLootbox. The Animation* methods start the clips by trigger;
/// the On* methods are the clips' animation events and pass each step back to the menu
/// (MI_Menu.Link.OpenLootbox), which decides what plays next.
/// States read (layer 0): Idle (the default state), Moving, ShowCard, HideCard, Hided.
/// </summary>
public class AnimOpenLootbox : MonoBehaviour
{
    [System.NonSerialized]
    public Animator animator;

    // лутбокс открыт - клик вынимает карту
    [System.NonSerialized]
    public bool IsOpened;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    #region States
    public bool IsLootboxIdle()
    {
        return IsState("Idle");
    }

    public bool IsLootboxMoving()
    {
        return IsState("Moving");
    }

    public bool IsLootboxShowingCard()
    {
        return IsState("ShowCard");
    }

    public bool IsLootboxHideCard()
    {
        return IsState("HideCard");
    }

    public bool IsLootboxHided()
    {
        return IsState("Hided");
    }

    bool IsState(string state)
    {
        return animator.GetCurrentAnimatorStateInfo(0).IsName(state);
    }
    #endregion

    #region Animations
    public void AnimationMoveLootbox()
    {
        IsOpened = false;
        animator.SetTrigger("Move");
    }

    public void AnimationShowCard()
    {
        animator.SetTrigger("ShowCard");
    }

    public void AnimationHideLootbox()
    {
        IsOpened = false;
        animator.SetTrigger("HideLootbox");
    }

    public void AnimationHideCardDNA()
    {
        animator.SetTrigger("HideCardDNA");
    }

    public void AnimationHideCardLVLPoints()
    {
        animator.SetTrigger("HideCardLVLPoints");
    }

    public void AnimationHideCardSkinElement()
    {
        animator.SetTrigger("HideCardSkinElement");
    }

    public void AniamtionHideCardWeapon()
    {
        animator.SetTrigger("HideCardWeapon");
    }
    #endregion

    #region AnimationEvents
    // лутбокс доехал и открылся - первая карта
    public void OnLootboxStopMoving()
    {
        IsOpened = true;
        MI_Menu.Link.OpenLootbox.OnLootboxStopMoving();
    }

    public void OnPrizeCardShowed()
    {
        MI_Menu.Link.OpenLootbox.OnPrizeCardShowed();
    }

    public void OnPrizeCardHided()
    {
        MI_Menu.Link.OpenLootbox.OnPrizeCardHided();
    }

    // лутбокс спрятан и вернулся в покой
    public void OnLootboxtStartIdleAnimation()
    {
        MI_Menu.Link.OpenLootbox.OnLootboxtStartIdleAnimation();
    }

    public void OnStartMainIdleAnimation()
    {
        MI_Menu.Link.OpenLootbox.OnStartMainIdleAnimation();
    }
    #endregion
}
