using UnityEngine;

/// <summary>
/// Loot-box animations of MI_MenuOpenLootbox. The Animation* methods start the clips by trigger;
/// the On* methods are the clips' animation events and pass each step back to the menu
/// (MI_Menu.Link.OpenLootbox), which decides what plays next.
/// States (layer 0): Idle, Moving, ShowCard, CardShowed, HideCard, Hided.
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

    // Лутбокс показан (или перезапущен выключением/включением) - аниматор с состояния по умолчанию
    void OnEnable()
    {
        animator.Play("Idle");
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
        // Idle входит на обоих слоях; после первого события меню уже закрыто, а спрятанному
        // объекту события анимации не приходят
        if (!gameObject.activeInHierarchy)
            return;

        MI_Menu.Link.OpenLootbox.OnStartMainIdleAnimation();
    }
    #endregion
}
