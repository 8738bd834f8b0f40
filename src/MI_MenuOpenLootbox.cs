/*
 * Runs the lootbox opening screen. The player's lootbox data is bound once it exists, and a set of
 * flags turns each click into the next step: open a box, reveal a card, hide the card, and finally
 * hide the empty box. Animation callbacks (stop moving, card shown, card hidden, idle started)
 * feed back into the same methods, so the open-reveal-hide cycle is driven by both buttons and
 * animation events. Auto mode runs that cycle at a faster animator speed until no box is left.
 * Closing waits for the idle state before switching to another menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class MI_MenuOpenLootbox : MonoBehaviour, IMenu
{
    public Camera LootboxCamera;

    /// <summary>
    /// Sprites and text on the 3D card that shows the prize just drawn.
    /// </summary>
    [System.Serializable]
    public class PrizeCard
    {
        public SpriteRenderer Background;
        public SpriteRenderer Icon;
        public TextMeshPro Text;
    }

    public PrizeCard _PrizeCard;

    public MI_LooboxInfoDialog InfoDialog;

    /// <summary>
    /// Only its sharedMesh is swapped, to show the model of the next lootbox type, or nothing.
    /// </summary>
    public SkinnedMeshRenderer meshActionObject;//only readed
    public GameObject objActionObject;
    AnimOpenLootbox AnimatorActionObject;

    public Text txtInformationText;
    public Text txtDNAcount;
    public Text txtLVLPointscount;

    /// <summary>
    /// Set lazily by FirstOpen, not in Awake, because the player may not exist yet when this
    /// component wakes.
    /// </summary>
    internal LootboxData data;

    /// <summary>
    /// True when no box is open or the open box has run out of cards; together with
    /// isLootBoxHadCards it tells OpenLootbox whether to open a new box or hide the old one.
    /// </summary>
    bool isLootBoxEmpty = true;

    bool isLootBoxHadCards = false;
    /// <summary>
    /// True while a revealed card is on screen, so the next click hides that card instead of
    /// revealing another.
    /// </summary>
    bool isLootboxShowedCard = false;

    /// <summary>
    /// While set, manual clicks are ignored and the card callbacks chain through the cards by
    /// themselves.
    /// </summary>
    bool isAutoOpen = false;

    public Image imgButtonOpenLBOrNextCard;
    public Sprite sprButtonOpenLootbox;
    public Sprite sprButtonNextCardInLootbox;

    /// <summary>
    /// Target menu chosen by ClickOnCloseMenu and used by OnStartMainIdleAnimation: -1 means stay,
    /// 0 means store, and any other value means achievements.
    /// </summary>
    int nextMenuId = -1;

    public int OpenLootboxType; 

    /// <summary>
    /// Runs every frame but does work only once: after data is bound it returns early, so the mesh
    /// and counters are refreshed one time when the player becomes available.
    /// </summary>
    void FirstOpen()
    {
        if (MI_Menu.Link == null || MI_Menu.Link.player == null)
            return;


        if (data == null)
        {
            data = MI_Menu.Link.player.LootboxData;
            UpdateLootboxMesh();

            OnLVLUpdated();
            OnDNAUpdated();
        }
    }

    void Awake()
    {
        AnimatorActionObject = objActionObject.GetComponent<AnimOpenLootbox>();
    }

    private void Start()
    {
        UpdateLootboxMesh();
        txtInformationText.gameObject.SetActive(false);
    }

    private void Update()
    {
        FirstOpen();
    }

    /// <summary>
    /// Resets every flow flag, so each visit starts from the "open a new box" state and never
    /// resumes half-way through a box.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
        ChangeVisualLootboxStatus(true);
        LootboxCamera.gameObject.SetActive(true);

        OnLVLUpdated();
        OnDNAUpdated();

        nextMenuId = -1;

        isLootBoxEmpty = true;
        isLootBoxHadCards = false;

        isLootboxShowedCard = false;

        isAutoOpen = false;
    }

    /// <summary>
    /// Before the screen closes, the lootbox data is told to hand out the prizes still pending.
    /// </summary>
    public virtual void Hide()
    {
        gameObject.SetActive(false);
        ChangeVisualLootboxStatus(false);

        if(data!=null)
            data.GivePrizeAheadOfTime(); // Выдача призовых
        LootboxCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignored while the card is hiding or the box is hidden, so clicks cannot pile up during those
    /// animations.
    /// </summary>
    public void ClickOnOpenLootbox()
    {
        if (AnimatorActionObject.IsLootboxHideCard() == true)
            return;

        if (AnimatorActionObject.IsLootboxHided() == true)
            return;



        imgButtonOpenLBOrNextCard.sprite = sprButtonNextCardInLootbox;

        OpenLootbox();
    }

    public void ClickOnCloseMenu(int nextMenu)
    {
        nextMenuId = nextMenu;

        // Layers 0 and 1 are both forced to Idle; the idle callback then calls
        // OnStartMainIdleAnimation, which performs the menu switch.
        if (AnimatorActionObject.IsLootboxIdle() == false)
        {
            AnimatorActionObject.animator.Play("Idle");
            AnimatorActionObject.animator.Play("Idle", 1);
        }
        else
        {
            OnStartMainIdleAnimation();
        }
    }

    /// <summary>
    /// Each call moves the flow one step: hide the shown card, or hide an emptied box, or open the
    /// next box, or reveal a card from a box that is already open.
    /// </summary>
    public void OpenLootbox()
    {
        if (AnimatorActionObject.IsLootboxMoving() == true || AnimatorActionObject.IsLootboxShowingCard() == true)
            return;

        if (isAutoOpen == true)
            return;



        // Restores normal speed in case auto mode left it at 3.5.
        AnimatorActionObject.animator.speed = 1;

        if(isLootboxShowedCard == true)
        {
            OnPrizeCardStartHide();
            isLootboxShowedCard = false;

            return;
        }

        if(isLootBoxEmpty == true)
        {
            if (isLootBoxHadCards == true)
            {
                isLootBoxHadCards = false;
                HideLootbox();
            }
            else
            {
                // -1 means the player has no box of the selected type left, and then nothing
                // happens.
                int newType = data.GetNextLootbox(OpenLootboxType);//getting next type

                if(newType != -1)
                {
                    data.Open((LootboxManager.eType)newType); //open lootbox
                    SetLootboxMesh(newType);

                    isLootBoxEmpty = false;
                    // Turning the object off and on again resets its animator before the move
                    // animation starts.
                    AnimatorActionObject.gameObject.SetActive(false);
                    AnimatorActionObject.gameObject.SetActive(true);

                    AnimatorActionObject.AnimationMoveLootbox();
                }
            }

        }else if(isLootBoxEmpty == false && AnimatorActionObject.IsOpened == true)
        {
            ShowCard();
        }


    }

    /// <summary>
    /// Works only from idle and once per run; if there is a box, it opens it at 3.5x speed and
    /// starts the move animation, and from then on OnPrizeCardShowed and OnPrizeCardHided carry the
    /// loop.
    /// </summary>
    public void AutoOpenAllLootboxes()
    {
        if (AnimatorActionObject.IsLootboxIdle() == false)
            return;

        if (isAutoOpen == true)
            return;



        int newType = data.GetNextLootbox(OpenLootboxType);//getting next type

        if (newType != -1)
        {
            AnimatorActionObject.animator.speed = 3.5f;
            isAutoOpen = true;

            data.Open((LootboxManager.eType)newType); //open lootbox
            SetLootboxMesh(newType);

            AnimatorActionObject.gameObject.SetActive(false);
            AnimatorActionObject.gameObject.SetActive(true);

            AnimatorActionObject.AnimationMoveLootbox();
        }
    }

    public void HideLootbox()
    {
        AnimatorActionObject.AnimationHideLootbox();
    }

    /// <summary>
    /// The prize category comes from a PlayerPrefs value rather than from OpenLootboxType, so it
    /// has to be stored before this is called.
    /// </summary>
    public void ShowCard()
    {
        int prizeType = PlayerPrefs.GetInt("OpenLootbox_LootboxType");

        //случайным образом определяем тип приза
        LootboxManager.Link.GeneratePrize((LootboxManager.eType)prizeType);

        


        isLootboxShowedCard = true;
        // Remembers that this box gave out cards, so once it is empty the next click hides it
        // instead of opening another.
        isLootBoxHadCards = true;



        UpdateCardInfo();

        AnimatorActionObject.AnimationShowCard();
        data.TakeCardInOppenedLootbox();



        // The count is read after taking the card: if one was left, it is now 0 and the box is
        // marked empty.
        if (data.GetCountCardInOppenedLootbox() < 1)
        {
            isLootBoxEmpty = true;
        }
        else
        {
            isLootBoxEmpty = false;
        }
    }

    /// <summary>
    /// Fills the prize card from the manager's current prize. DNA and level points show their
    /// amount only when it is above 1. Skin and weapon prizes show progress capped at 10, so a
    /// value of 14 is shown as "10/10".
    /// </summary>
    public void UpdateCardInfo()
    {
        LootboxManager.ePrizeType type = LootboxManager.Link.GetActualPrizeType(); //от выданного приза получаем его тип

        if(type == LootboxManager.ePrizeType.DNA || type == LootboxManager.ePrizeType.LVLPoints)
        {
            _PrizeCard.Icon.sprite = LootboxManager.Link.sprPrizeIcon[(int)type];
            _PrizeCard.Background.sprite = LootboxManager.Link.sprPrizeBackground[(int)type];

            if (LootboxManager.Link.GetActualPrizeValue() > 1)
                _PrizeCard.Text.text = LootboxManager.Link.GetActualPrizeValue().ToString();
            else
                _PrizeCard.Text.text = string.Empty;
            _PrizeCard.Text.fontSize = 100;
            _PrizeCard.Text.alignment = TextAlignmentOptions.Center;
        }
        else if (type == LootboxManager.ePrizeType.SkinElement)
        {
            ActiveMonsterSkinElement skinElement = LootboxManager.Link.GetActualPrizeSkinElement();
            Sprite SpriteSkin = null;

            // Body, ForeLimbs and HindLimbs each have their own sprite list; every other part
            // falls back to the Misc list.
            switch (LootboxManager.Link.GetActualSkinPart()) //turning type SkinElement to Sprite element wich we will show in card
            {
                case MonsterSkin.eSkinElement.Body:
                    SpriteSkin = PrefabsMonsterSkin.Link.Skin[(int)skinElement.SkinCategory].TypeElement[(int)skinElement.SkinType].Body[skinElement.SkinIndex].Icon;
                    break;
                case MonsterSkin.eSkinElement.ForeLimbs:
                    SpriteSkin = PrefabsMonsterSkin.Link.Skin[(int)skinElement.SkinCategory].TypeElement[(int)skinElement.SkinType].ForeLimbs[skinElement.SkinIndex].Icon;
                    break;
                case MonsterSkin.eSkinElement.HindLimbs:
                    SpriteSkin = PrefabsMonsterSkin.Link.Skin[(int)skinElement.SkinCategory].TypeElement[(int)skinElement.SkinType].HindLimbs[skinElement.SkinIndex].Icon;
                    break;
                default:
                    SpriteSkin = PrefabsMonsterSkin.Link.Skin[(int)skinElement.SkinCategory].TypeElement[(int)skinElement.SkinType].Misc[skinElement.SkinIndex].Icon;
                    break;
            }


            int value = LootboxManager.Link.GetActualPrizeValue();
            if (value > 10)
                value = 10;

            _PrizeCard.Icon.sprite = SpriteSkin;
            _PrizeCard.Text.text = value.ToString() + "/10";
            // Background index 2 is used for skin parts and 3 for weapons.
            _PrizeCard.Background.sprite = LootboxManager.Link.sprPrizeBackground[(int)LootboxManager.ePrizeType.SkinElement];
            _PrizeCard.Text.fontSize = 60;
            _PrizeCard.Text.alignment = TextAlignmentOptions.Left;
        }
        else if(type == LootboxManager.ePrizeType.Weapon)
        {
            Weapons.WeaponType weapon = LootboxManager.Link.GetActualPrizeWeapon();
            Sprite weaponSprite = Weapons.WeaponsManager.Link.Guns[(int)weapon.Type].Sprite[weapon.ViewID];

            int value = LootboxManager.Link.GetActualPrizeValue();
            if (value > 10)
                value = 10;

            _PrizeCard.Icon.sprite = weaponSprite;
            _PrizeCard.Text.text = value.ToString() + "/10";
            _PrizeCard.Background.sprite = LootboxManager.Link.sprPrizeBackground[(int)LootboxManager.ePrizeType.Weapon];
            _PrizeCard.Text.fontSize = 60;
            _PrizeCard.Text.alignment = TextAlignmentOptions.Left;
        }
    }

    /// <summary>
    /// The chest subclass keeps its own model, so the mesh swap is skipped there.
    /// </summary>
    public void SetLootboxMesh(int type)
    {
        if (this is MI_MenuOpenChest)
            return;


        if (type == -1)
        {
            meshActionObject.sharedMesh = null;
        }
        else
        {
            meshActionObject.sharedMesh = LootboxManager.Link.meshLootbox[type];
        }
    }

    //updates current lootbox
    public void UpdateLootboxMesh()
    {
        if (this is MI_MenuOpenChest)
            return;

        if(data!=null)
        {
            int newID = data.GetNextLootbox(OpenLootboxType);
            SetLootboxMesh(newID);
        }
    }


    public void OnLootboxStopMoving()
    {
        ShowCard();
    }

    /// <summary>
    /// Each prize category has its own hide animation; a type with no case plays none.
    /// </summary>
    void OnPrizeCardStartHide()
    {
        LootboxManager.ePrizeType type = LootboxManager.Link.GetActualPrizeType(); //от выданного приза получаем его тип

        switch (type)
        {
            case LootboxManager.ePrizeType.DNA:
                {
                    AnimatorActionObject.AnimationHideCardDNA();
                    break;
                }
            case LootboxManager.ePrizeType.LVLPoints:
                {
                    AnimatorActionObject.AnimationHideCardLVLPoints();
                    break;
                }
            case LootboxManager.ePrizeType.SkinElement:
                {
                    AnimatorActionObject.AnimationHideCardSkinElement();
                    break;
                }
            case LootboxManager.ePrizeType.Weapon:
                {
                    AnimatorActionObject.AniamtionHideCardWeapon();
                    break;
                }
        }
    }
    /// <summary>
    /// In manual mode the hide simply moves the flow on. In auto mode it opens the next box once
    /// the current one is empty, ends the run when none are left, and otherwise reveals the next
    /// card straight away.
    /// </summary>
    public void OnPrizeCardHided()
    {
        if (isAutoOpen == false)
        {
            OpenLootbox();
        }
        else
        {
            if (isLootBoxEmpty == true)
            {
                int newType = data.GetNextLootbox(OpenLootboxType);//getting next type

                if (newType == -1)
                {
                    HideLootbox();
                    isAutoOpen = false;
                    isLootBoxHadCards = false;
                    return;
                }

                // The mesh is chosen from GetNextLootbox before Open, which matches the type read
                // just above.
                UpdateLootboxMesh();
                data.Open((LootboxManager.eType)newType); //open lootbox
                isLootBoxEmpty = false;
            }

            ShowCard();
        }
    }

    /// <summary>
    /// Returning to idle restores the "open" button sprite and shows the empty message when the
    /// player owns no boxes at all.
    /// </summary>
    public void OnLootboxtStartIdleAnimation()
    {
        //avoiding mesh issue
        UpdateLootboxMesh();

        imgButtonOpenLBOrNextCard.sprite = sprButtonOpenLootbox;

        if (data.IsPlayerHaveAnyLootbox() == false)
        {
            txtInformationText.text = "All your loot boxes are empty";
            txtInformationText.gameObject.SetActive(true);
        }
        else
        {
            txtInformationText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// In auto mode each card starts hiding as soon as it is shown, with no click needed.
    /// </summary>
    public virtual void OnPrizeCardShowed()
    {
        if(isAutoOpen == true)
        {
            OnPrizeCardStartHide();
            isLootboxShowedCard = false;
        }
    }

    void OnDNAUpdated()
    {
        txtDNAcount.text = MI_Menu.Link.player.PlayerData.GetPlayerDNA().ToString();
    }
    void OnLVLUpdated()
    {
        txtLVLPointscount.text = MI_Menu.Link.player.PlayerData.GetPlayerLVLPoints().ToString();
    }


    /// <summary>
    /// Subscribes to currency change events for as long as the menu is enabled; OnDisable removes
    /// both handlers.
    /// </summary>
    private void OnEnable()
    {
        FirstOpen();//for invoking follow functions

        UpdateLootboxMesh(); //update lootbox 

        GameInterfaceDelegates.OnDNAUpdated += OnDNAUpdated;
        GameInterfaceDelegates.OnLVLUpdated += OnLVLUpdated;
    }

    void OnDisable()
    {
        GameInterfaceDelegates.OnDNAUpdated -= OnDNAUpdated;
        GameInterfaceDelegates.OnLVLUpdated -= OnLVLUpdated;
    }

    //обновляет систему префабов + 3dRender
    public void ChangeVisualLootboxStatus(bool status)
    {
        AnimatorActionObject.gameObject.SetActive(status);
    }

    /// <summary>
    /// Clears the box model before the info dialog opens; both checks block this during an
    /// animation or an auto run.
    /// </summary>
    public void ClickOnOpenAllLootboxes()
    {
        if (AnimatorActionObject.IsLootboxIdle() == false)
            return;
        if (isAutoOpen == true)
            return;


        SetLootboxMesh(-1);
        InfoDialog.ShowDialog();
    }

    public void OnStartMainIdleAnimation()
    {
        // Because Show resets nextMenuId to -1, an idle animation that was not started by a close
        // request does nothing here.
        if(nextMenuId != -1)
       {
            if (nextMenuId == 0)
            {
                MI_Menu.Link.Store.Show();
                MI_Menu.Link.Store.ShowSkinPanelTab((int)MI_MenuStore.eDrumTab.Hats);
            }
            else
            {
                MI_Menu.Link.Achievements.Show();
            }

            AudioManager.Link.playButtonClick();

            Hide(); //closes current menu
        }
    }

    public void SetOpenLootboxType(int type)
    {
        OpenLootboxType = type;
    }

}
