using UnityEngine;

namespace Weapons
{
    // Вариант оружия как элемент барабана магазина.
    public class WeaponType : IDrumElement
    {
        public WeaponsManager.eType Type;
        public int ViewID;

        public WeaponType(WeaponsManager.eType type, int viewID)
        {
            Type = type;
            ViewID = viewID;
        }

        public StoreDrum.eElementStatus GetStatus()
        {
            return MI_Menu.Link.player.WeaponData.IsBought(Type, ViewID)
                ? StoreDrum.eElementStatus.Bought
                : StoreDrum.eElementStatus.NotBought;
        }

        public int GetDNACost()
        {
            return WeaponsManager.Link.Guns[(int)Type].Params[ViewID].Cost;
        }

        // Weapons are priced in DNA only: the buy dialog names only DNA and there is no remote LVL price.
        public int GetLVLPointsCost()
        {
            return 0;
        }

        public Sprite GetIcon()
        {
            return WeaponsManager.Link.Guns[(int)Type].Sprite[ViewID];
        }
    }
}
