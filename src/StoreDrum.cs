/*
 * Runs a vertical "drum" of store items held in dataElement; _actualDrumStep is the selected
 * index, and the Middle cell shows it. StoreDrumScrolling calls OnChangedSelectedElement with +1
 * or -1. That call repaints the cell icons, recomputes each visible cell's worn, bought, available
 * or locked state and the cost labels, hides cells past either end of the list, and shows discount
 * cards for the selection. An item counts as available once the item before it is bought, so items
 * unlock in list order. TryOnElement previews the selected skin part or weapon on the player, and
 * a shared GameInterfaceDelegates event makes every other drum drop its own preview first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StoreDrum : MonoBehaviour
{
    /// <summary>
    /// Purchase state returned by IDrumElement.GetStatus; the bought, available and discount checks
    /// below compare against it.
    /// </summary>
    public enum eElementStatus : int
    {
        NotBought = 0,
        Bought,
    }

    #region Sprites
    /// <summary>
    /// Icon put into cells that have no item behind them, above the first item or past the last.
    /// </summary>
    public Sprite sprEmpty;

    /// <summary>
    /// Cell backgrounds per item state; EmptyElement and hidden extra cells are also reset to
    /// sprBackBought.
    /// </summary>
    public Sprite sprBackBought;
    public Sprite sprBackAvailable;
    public Sprite sprBackUnAvailable;
    #endregion

    Player _player;

    /// <summary>
    /// Indexes into Cell. First through Last are the five visible slots, and Middle (2) holds the
    /// selection. SetColorAdditionalCells tints AdditionalTop and AdditionalDown by the items three
    /// places above and below the selection.
    /// </summary>
    public enum eDrumElement : int
    {
        First = 0,
        AboveMiddle,
        Middle,
        UnderMiddle,
        Last,
        AdditionalTop,
        AdditionalDown
    }

    /// <summary>
    /// Needs at least seven entries, because SetColorAdditionalCells indexes up to AdditionalDown
    /// (6).
    /// </summary>
    public DrumElement[] Cell;

    /// <summary>
    /// Index into dataElement of the selected item. OnChangedSelectedElement and
    /// SetActualSelectElement do not clamp it; StoreDrumScrolling stops steps below 0 and past
    /// MaximumDrumElement - 1.
    /// </summary>
    private int _actualDrumStep;

    #region CostStrings
    public Text txtCostDNA;

    public GameObject objCostLVLPoints;
    public Text txtCostLVLPoints;
    #endregion

    public List<IDrumElement> dataElement = new List<IDrumElement>();
    /// <summary>
    /// Used as the item count by ResetEmptyCells and by the end-of-list check in
    /// StoreDrumScrolling. It is set apart from dataElement.Count.
    /// </summary>
    public int MaximumDrumElement = 1;

    /// <summary>
    /// True while the selected item is previewed on the player. TryOnElement sets it and
    /// DeselectTryOnElement clears it.
    /// </summary>
    private bool _isTryOn;

    private bool _isScrollByClick;

    private void Awake()
    {
        // Needs an object tagged Player that has a Player component when Awake runs.
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        // At Awake the selection is still 0, so Middle shows item 0 and the two cells above it get
        // sprEmpty.
        AcceptDrumSprites(0);

        // Every drum subscribes. When one drum starts a preview, the others clear theirs through
        // DeselectSelectedTryOnElement.
        GameInterfaceDelegates.OnDrumSelectElement += DeselectSelectedTryOnElement;
    }

    /// <summary>
    /// Maps each cell to an item as cell index minus Middle plus _actualDrumStep. With selection 4,
    /// First (0) shows item 2, Middle shows item 4 and Last (4) shows item 6. Any index outside
    /// dataElement gets sprEmpty.
    /// </summary>
    public void AcceptDrumSprites(int selectElement = 0)
    {
        int offset = _actualDrumStep;

        for (int drumElement = 0; drumElement < Cell.Length; drumElement++)
        {
            // Cells without an Image are left as they are.
            if (Cell[drumElement].img == null) { continue; }

            int parseElementID = drumElement - (int)eDrumElement.Middle + offset;
            if (parseElementID >= 0 && parseElementID < dataElement.Count)
            {
                Cell[drumElement].img.sprite = dataElement[parseElementID].GetIcon();
            }
            else
            {
                Cell[drumElement].img.sprite = sprEmpty;
            }
        }
    }

    /// <summary>
    /// Called each time the scroll position crosses a whole item. The selection must move before
    /// the icons and states are repainted, because UpdateElementData finds an item's cell from the
    /// current selection.
    /// </summary>
    public void OnChangedSelectedElement(int step)
    {
        _actualDrumStep += step;
        AcceptDrumSprites(_actualDrumStep);

        for (int element = 0; element < dataElement.Count; element++)
        {
            // Items outside the visible window are skipped inside UpdateElementData, after its
            // cell index check.
            UpdateElementData(element);
        }

        // Runs after the per-item loop so that cells with no item behind them end up hidden,
        // whatever the loop painted there.
        ResetEmptyCells();
        SetColorAdditionalCells();

        // Raised only after all cells are refreshed, so listeners read the new selection and
        // costs.
        if (GameInterfaceDelegates.OnDrumChangedElement != null)
        {
            GameInterfaceDelegates.OnDrumChangedElement(this);
        }

        if (_isScrollByClick)
        {
            _isScrollByClick = false;
        }

        UpdateDiscountInfo();
    }

    /// <summary>
    /// Shows discount cards on the Middle cell for the selected skin part or weapon. Each card is
    /// worth 10%, so 3 cards show "-30%" and a count of 3. For other item types the Middle cell's
    /// discount widgets are left as they were. dataElement must contain the selected index.
    /// </summary>
    private void UpdateDiscountInfo()
    {
        int actualSelectElement = GetActualSelectElement();

        if (dataElement[actualSelectElement] is MonsterSkinElement)
        {
            MonsterSkinElement msElement = (MonsterSkinElement)dataElement[actualSelectElement];

            // --------------------------------------------------------------------
            // Получаем кол-во предметов в скидке -------------------------------
            ActiveMonsterSkinElement ActiveElement = new ActiveMonsterSkinElement(
                                                                    msElement.Category,
                                                                    msElement.Type,
                                                                    msElement.Identifier);
            // The discount is looked up by part type plus a category, type and identifier key
            // built from the selected item.
            int discount = _player.LootboxData.GetSkinElementDiscount(msElement.PartType, ActiveElement);
            // --------------------------------------------------------------------

            if (discount > 0 && !_player.Skin.IsElementBought(msElement.PartType, msElement.Category, msElement.Type, msElement.Identifier))
            {
                Cell[(int)eDrumElement.Middle].objCards.SetActive(true);
                Cell[(int)eDrumElement.Middle].txtDiscount.gameObject.SetActive(true);
                Cell[(int)eDrumElement.Middle].txtDiscount.text = "-" + (discount * 10).ToString() + "%";
                Cell[(int)eDrumElement.Middle].txtCardsCount.text = discount.ToString();
            }
            else
            {
                Cell[(int)eDrumElement.Middle].objCards.SetActive(false);
                Cell[(int)eDrumElement.Middle].txtDiscount.gameObject.SetActive(false);
            }
        }
        else if (dataElement[actualSelectElement] is Weapons.WeaponType)
        {
            Weapons.WeaponType wpElement = (Weapons.WeaponType)dataElement[actualSelectElement];

            int discount = _player.LootboxData.GetWeaponDiscount(wpElement.Type, wpElement.ViewID);

            if (discount > 0 && wpElement.GetStatus() == eElementStatus.NotBought)
            {
                Cell[(int)eDrumElement.Middle].objCards.SetActive(true);
                Cell[(int)eDrumElement.Middle].txtDiscount.gameObject.SetActive(true);
                Cell[(int)eDrumElement.Middle].txtDiscount.text = "-" + (discount * 10).ToString() + "%";
                Cell[(int)eDrumElement.Middle].txtCardsCount.text = discount.ToString();
            }
            else
            {
                Cell[(int)eDrumElement.Middle].objCards.SetActive(false);
                Cell[(int)eDrumElement.Middle].txtDiscount.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// First cell that has an item behind it. With selection 0 it is 2 (Middle), with selection 1
    /// it is 1, and from selection 2 onward it is 0.
    /// </summary>
    public int GetFirstCellIndex()
    {
        int index = (int)eDrumElement.Middle - GetActualSelectElement();

        if (index < 0) { index = 0; }
        return index;
    }

    /// <summary>
    /// Paints one item's cell by priority: worn, then bought, then available, then locked. When the
    /// item is the selection, it also fills the cost labels. The cell is item minus selection plus
    /// Middle, so item 5 with selection 4 lands in cell 3 (UnderMiddle). Items past the last cell
    /// return without painting anything.
    /// </summary>
    public void UpdateElementData(int elementID)
    {
        int cellID = elementID + (int)eDrumElement.Middle - GetActualSelectElement();

        // Items above the window are clamped onto cell 0. OnChangedSelectedElement visits items in
        // ascending order, so the last one painted there is the item at selection - 2, which
        // belongs in that cell.
        if (cellID < 0) { cellID = 0; }
        if (cellID >= Cell.Length) { return; }

        IDrumElement actualElement = dataElement[elementID];

        if (IsElementWeared(elementID))
        {
            WearedElement(cellID);
        }
        else if (IsElementBought(elementID))
        {
            BoughtElement(cellID);
        }
        else if (IsElementAvailable(elementID))
        {
            AvailableElement(cellID);
        }
        else
        {
            UnAvailableElement(cellID);
        }


        // The DNA label shows the undiscounted GetDNACost. The discounted price comes from
        // GetDNACostActualSelectedElement.
        if (elementID == GetActualSelectElement())
        {
            txtCostDNA.text = actualElement.GetDNACost().ToString();

            // The level-point row is optional. A cost of zero hides both its text and its
            // container.
            if (txtCostLVLPoints != null)
            {
                txtCostLVLPoints.text = actualElement.GetLVLPointsCost().ToString();

                if (actualElement.GetLVLPointsCost() > 0)
                {
                    txtCostLVLPoints.gameObject.SetActive(true);
                    objCostLVLPoints.gameObject.SetActive(true);
                }
                else
                {
                    txtCostLVLPoints.gameObject.SetActive(false);
                    objCostLVLPoints.gameObject.SetActive(false);
                }
            }
        }

        // Called once per item, so during OnChangedSelectedElement these refreshes repeat for
        // every element.
        ResetEmptyCells();
        UpdateDiscountInfo();
    }

    /// <summary>
    /// Works as a toggle: calling it while a preview is active clears the preview. Otherwise it
    /// announces the selection, dresses the player with the selected skin part or switches the
    /// weapon, outlines the Middle cell and raises OnDrumSelectedElement.
    /// </summary>
    public void TryOnElement()
    {
        int actualSelectElement = GetActualSelectElement();

        // Если конструктор уже применен для этого элемента, 
        // то снимаем применение для всех элементов
        if (_isTryOn)
        {
            DeselectTryOnElement(actualSelectElement);
        }
        else
        {
            if (GameInterfaceDelegates.OnDrumSelectElement != null)
            {
                // Raised before the item is applied, so other drums clear their previews first.
                // This drum ignores its own event in DeselectSelectedTryOnElement.
                GameInterfaceDelegates.OnDrumSelectElement(this);
            }

            // Если в списке что то есть и это наследник от MonsterSkinElement
            if (dataElement[actualSelectElement] is MonsterSkinElement)
            {
                MonsterSkinElement monsterSkinElement = (MonsterSkinElement)dataElement[actualSelectElement];

                MonsterSkin.eSkinCategory category = monsterSkinElement.Category;
                MonsterSkin.eSkinType type = monsterSkinElement.Type;
                int skinIndex = monsterSkinElement.Identifier;
                

                switch (monsterSkinElement.PartType)
                {
                    case MonsterSkin.eSkinElement.Body:
                        _player.Skin.PutOnBody(category, type, skinIndex, true);
                        break;
                    case MonsterSkin.eSkinElement.ForeLimbs:
                        _player.Skin.PutOnForeLimbs(category, type, skinIndex, true);
                        break;
                    case MonsterSkin.eSkinElement.HindLimbs:
                        _player.Skin.PutOnHindLimbs(category, type, skinIndex, true);
                        break;
                    case MonsterSkin.eSkinElement.Misc:
                        _player.Skin.PutOnMisc(category, type, skinIndex, true);
                        break;
                }
            }
            else if (dataElement[actualSelectElement] is Weapons.WeaponType)
            {
                Weapons.WeaponType weaponElement = (Weapons.WeaponType)dataElement[actualSelectElement];
                _player.Weapon.ChangeWeaponType(weaponElement.Type, weaponElement.ViewID);
            }

            // For items that are neither skin parts nor weapons, only this flag, the outline and
            // the event below take effect.
            _isTryOn = true;

            // The Middle cell's object must carry an Outline component.
            Cell[(int)eDrumElement.Middle].obj.GetComponent<Outline>().enabled = true;

            if (GameInterfaceDelegates.OnDrumSelectedElement != null)
            {
                GameInterfaceDelegates.OnDrumSelectedElement(this);
            }
        }
    }

    /// <summary>
    /// Handler for OnDrumSelectElement. It skips the drum that raised the event and clears any
    /// preview on every other drum.
    /// </summary>
    private void DeselectSelectedTryOnElement(StoreDrum drum)
    {
        if (drum == this) { return; }

        DeselectTryOnElement(GetActualSelectElement());
    }

    /// <summary>
    /// Does nothing unless a preview is active. For a skin part, it empties that part's try-on slot
    /// by setting SkinIndex to -1 and rebuilds the skin. StoreDrumScrolling calls this every frame
    /// while the drum slides, so any scroll ends the preview.
    /// </summary>
    public void DeselectTryOnElement(int elementID)
    {
        if (_isTryOn)
        {
            if (dataElement[elementID] is MonsterSkinElement)
            {
                MonsterSkinElement monsterSkinElement = (MonsterSkinElement)dataElement[elementID];

                _player.Skin.TryOnSkinElement[(int)monsterSkinElement.PartType].SkinIndex = -1;
                _player.Skin.UpdateSkin(true);
            }

            Cell[(int)eDrumElement.Middle].obj.GetComponent<Outline>().enabled = false;

            _isTryOn = false;

            if (GameInterfaceDelegates.OnDrumDeselectedElement != null)
            {
                GameInterfaceDelegates.OnDrumDeselectedElement(this);
            }
        }
    }

    /// <summary>
    /// Hides cells that have no item. Near the top, every cell before GetFirstCellIndex is emptied.
    /// Near the bottom, with MaximumDrumElement as the count, selection Max - 2 empties Last and
    /// selection Max - 1 empties UnderMiddle and Last. For example, with MaximumDrumElement 10 and
    /// selection 9, cells 3 and 4 are hidden.
    /// </summary>
    private void ResetEmptyCells()
    {
        if (GetFirstCellIndex() > 0)
        {
            for (int drumElement = 0; drumElement < GetFirstCellIndex(); drumElement++)
            {
                EmptyElement(drumElement);
            }
        }

        // Сбрасываем все пустые клетки
        if (GetActualSelectElement() == MaximumDrumElement - 2)
        {
            EmptyElement((int)eDrumElement.Last);
        }
        else if (GetActualSelectElement() == MaximumDrumElement - 1)
        {
            EmptyElement((int)eDrumElement.UnderMiddle);
            EmptyElement((int)eDrumElement.Last);
        }
    }

    private bool IsCellEmpty(int cellID)
    {
        if (Cell[cellID].img.sprite == null || Cell[cellID].img.sprite == sprEmpty)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tints the two extra cells by the items at selection - 3 and selection + 3, using the same
    /// bought, available and locked backgrounds as the visible cells. A cell whose index falls
    /// outside dataElement is hidden, and its background is reset to sprBackBought. For example,
    /// selection 1 hides AdditionalTop, because index -2 does not exist.
    /// </summary>
    public void SetColorAdditionalCells()
    {
        // Showing AdditionalTop cell
        Cell[(int)eDrumElement.AdditionalTop].obj.SetActive(true);

        // Если данного предмета не существует, то скрываем окно
        if (!IsElementExist(GetActualSelectElement() - 3))
        {
            Cell[(int)eDrumElement.AdditionalTop].backimg.sprite = sprBackBought;
            Cell[(int)eDrumElement.AdditionalTop].obj.SetActive(false);
        }
        // If enable back color
        else if (IsElementBought(GetActualSelectElement() - 3))
        {
            Cell[(int)eDrumElement.AdditionalTop].backimg.sprite = sprBackBought;
        }
        else if (IsElementAvailable(GetActualSelectElement() - 3))
        {
            Cell[(int)eDrumElement.AdditionalTop].backimg.sprite = sprBackAvailable;
        }
        else
        {
            Cell[(int)eDrumElement.AdditionalTop].backimg.sprite = sprBackUnAvailable;
        }

        // Showing AdditionalDown
        Cell[(int)eDrumElement.AdditionalDown].obj.SetActive(true);

        // Если данного предмета не существует, то скрываем окно
        if (!IsElementExist(GetActualSelectElement() + 3))
        {
            Cell[(int)eDrumElement.AdditionalDown].backimg.sprite = sprBackBought;
            Cell[(int)eDrumElement.AdditionalDown].obj.SetActive(false);
        }
        // Иначе смотрим его статус и включаем back цвет
        else if (IsElementBought(GetActualSelectElement() + 3))
        {
            Cell[(int)eDrumElement.AdditionalDown].backimg.sprite = sprBackBought;
        }
        else if (IsElementAvailable(GetActualSelectElement() + 3))
        {
            Cell[(int)eDrumElement.AdditionalDown].backimg.sprite = sprBackAvailable;
        }
        else
        {
            Cell[(int)eDrumElement.AdditionalDown].backimg.sprite = sprBackUnAvailable;
        }
    }

    /// <summary>
    /// Checks the full range 0 to Count - 1. The status helpers below check only the upper bound.
    /// </summary>
    private bool IsElementExist(int elementID)
    {
        if (elementID < 0 || elementID >= dataElement.Count) { return false; }
        return true;
    }

    /// <summary>
    /// Negative indexes are not handled here; SetColorAdditionalCells calls IsElementExist first,
    /// and UpdateElementData passes only list indexes.
    /// </summary>
    internal bool IsElementBought(int elementID)
    {
        if (elementID >= dataElement.Count) { return false; }

        if (dataElement[elementID].GetStatus() == eElementStatus.Bought)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// An item counts as worn only if it is bought and in use. A skin part is in use when the
    /// player's skin wears it. An ability is in use when its list index equals the selected
    /// ability's numeric value. A weapon is in use when its Type and ViewID match the selected
    /// weapon. No other item type is ever worn.
    /// </summary>
    internal bool IsElementWeared(int elementID)
    {
        if (elementID >= dataElement.Count) { return false; }

        if (dataElement[elementID] is MonsterSkinElement)
        {
            MonsterSkinElement msElement = (MonsterSkinElement)dataElement[elementID];

            MonsterSkin.eSkinCategory category = msElement.Category;
            MonsterSkin.eSkinType type = msElement.Type;
            MonsterSkin.eSkinElement partType = msElement.PartType;
            int index = msElement.Identifier;

            // Compares against MonsterSkinElement's own status enum, not StoreDrum.eElementStatus.
            if (msElement.Status == MonsterSkinElement.eElementStatus.Bought)
            {
                if (_player.Skin.IsElementWear(partType, category, type, index))
                {
                    return true;
                }
            }
        }
        else if (dataElement[elementID] is AbilitiesElement)
        {
            AbilitiesElement Ability = (AbilitiesElement)dataElement[elementID];

            if (Ability.Status == eElementStatus.Bought)
            {
                // Abilities must sit in dataElement in the same order as the selectedAbility enum
                // values.
                if ((int)_player.Abilities.selectedAbility == elementID)
                {
                    return true;
                }
            }
        }
        else if (dataElement[elementID] is Weapons.WeaponType)
        {
            Weapons.WeaponType weaponElement = (Weapons.WeaponType)dataElement[elementID];

            if (weaponElement.GetStatus() == eElementStatus.Bought)
            {
                if (_player.WeaponData.GetSelectedWeapon().Type == weaponElement.Type 
                    && _player.WeaponData.GetSelectedWeapon().ViewID == weaponElement.ViewID)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Items unlock in sequence. Item 0, and any negative index, is always available, and item n
    /// becomes available once item n - 1 is bought. For example, if only item 2 is bought, item 3
    /// is available and item 4 is not.
    /// </summary>
    internal bool IsElementAvailable(int elementID)
    {
        if (elementID < 1) { return true; }
        if (elementID >= dataElement.Count) { return false; }
        if (dataElement[elementID - 1].GetStatus() == eElementStatus.Bought)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes 10% off per discount card for skin parts and weapons, then rounds. A cost of 125 with
    /// 3 cards gives 125 - 37.5 = 87.5, and Mathf.RoundToInt rounds that half to the even value 88.
    /// Other item types pay the full GetDNACost.
    /// </summary>
    internal int GetDNACostActualSelectedElement()
    {
        int actualSelectElement = GetActualSelectElement();

        if (dataElement[actualSelectElement] is MonsterSkinElement)
        {
            MonsterSkinElement msElement = (MonsterSkinElement)dataElement[actualSelectElement];

            // --------------------------------------------------------------------
            // Получаем кол-во предметов в скидке -------------------------------
            ActiveMonsterSkinElement ActiveElement = new ActiveMonsterSkinElement(
                                                                    msElement.Category,
                                                                    msElement.Type,
                                                                    msElement.Identifier);
            int discount = _player.LootboxData.GetSkinElementDiscount(msElement.PartType, ActiveElement);
            // --------------------------------------------------------------------

            return Mathf.RoundToInt(dataElement[actualSelectElement].GetDNACost() - dataElement[actualSelectElement].GetDNACost() * (discount / 10f));
        }
        else if (dataElement[actualSelectElement] is Weapons.WeaponType)
        {
            Weapons.WeaponType wpElement = (Weapons.WeaponType)dataElement[actualSelectElement];

            int discount = _player.LootboxData.GetWeaponDiscount(wpElement.Type, wpElement.ViewID);

            return Mathf.RoundToInt(dataElement[actualSelectElement].GetDNACost() - dataElement[actualSelectElement].GetDNACost() * (discount / 10f));
        }

        return dataElement[actualSelectElement].GetDNACost();
    }

    internal int GetLVLPointsCostActualSelectedElement()
    {
        int actualSelectElement = GetActualSelectElement();
        return dataElement[actualSelectElement].GetLVLPointsCost();
    }

    /// <summary>
    /// Reports whether this drum currently has a preview applied.
    /// </summary>
    public bool IsSelectedAnyElement()
    {
        if (_isTryOn) { return true; }
        return false;
    }

    public int GetActualSelectElement()
    {
        return _actualDrumStep;
    }

    /// <summary>
    /// Sets the selection without repainting. Nothing on screen changes until a later call such as
    /// AcceptDrumSprites or OnChangedSelectedElement.
    /// </summary>
    public void SetActualSelectElement(int value)
    {
        _actualDrumStep = value;
    }

    #region Анимации
    /// <summary>
    /// Each state helper returns early when the cell has no lock marker (WearedElement checks the
    /// active marker instead), so cells without markers are left untouched.
    /// </summary>
    public void UnAvailableElement(int cellID)
    {
        if (Cell[cellID].objLocked == null) { return; }

        Cell[cellID].objLocked.SetActive(true);
        Cell[cellID].objActived.SetActive(false);

        Cell[cellID].backimg.sprite = sprBackUnAvailable;

        Cell[cellID].obj.SetActive(true);
    }

    public void AvailableElement(int cellID)
    {
        if (Cell[cellID].objLocked == null) { return; }

        Cell[cellID].objLocked.SetActive(false);
        Cell[cellID].objActived.SetActive(false);

        Cell[cellID].backimg.sprite = sprBackAvailable;

        Cell[cellID].obj.SetActive(true);
    }

    public void BoughtElement(int cellID)
    {
        if (Cell[cellID].objLocked == null) { return; }

        Cell[cellID].objLocked.SetActive(false);
        Cell[cellID].objActived.SetActive(false);

        Cell[cellID].backimg.sprite = sprBackBought;

        Cell[cellID].obj.SetActive(true);
    }

    /// <summary>
    /// A worn cell uses the bought background plus the active marker.
    /// </summary>
    public void WearedElement(int cellID)
    {
        if (Cell[cellID].objActived == null) { return; }

        Cell[cellID].objLocked.SetActive(false);
        Cell[cellID].objActived.SetActive(true);

        Cell[cellID].backimg.sprite = sprBackBought;

        Cell[cellID].obj.SetActive(true);
    }

    /// <summary>
    /// Hides the cell and resets its markers and background, so the cell looks neutral when it next
    /// becomes visible.
    /// </summary>
    public void EmptyElement(int cellID)
    {
        if (Cell[cellID].objLocked == null) { return; }

        Cell[cellID].objLocked.SetActive(false);
        Cell[cellID].objActived.SetActive(false);

        Cell[cellID].obj.SetActive(false);

        Cell[cellID].backimg.sprite = sprBackBought;
    }
    #endregion
}
