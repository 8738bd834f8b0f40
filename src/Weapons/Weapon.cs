using UnityEngine;

namespace Weapons
{
    /// <summary>
    /// The weapon a monster holds, on its child tagged "Weapon": shows the mesh of the chosen gun
    /// and variant, and gives the gun's impact on the monster's params.
    /// </summary>
    public class Weapon : MonoBehaviour
    {
        private WeaponsManager.eType _type;
        private int _viewID;

        public void ChangeWeaponType(WeaponsManager.eType type, int viewID)
        {
            _type = type;
            _viewID = viewID;

            Mesh mesh = WeaponsManager.Link.Guns[(int)type].Mesh[viewID];
            MeshFilter meshFilter = GetComponent<MeshFilter>();
            if (meshFilter != null)
            {
                meshFilter.sharedMesh = mesh;
            }

            SkinnedMeshRenderer skinnedMesh = GetComponent<SkinnedMeshRenderer>();
            if (skinnedMesh != null)
            {
                skinnedMesh.sharedMesh = mesh;
            }

            SetVisible(true);
        }

        /// <summary>
        /// The gun's impact for Damage, MaxHealth or Speed; other params get none.
        /// </summary>
        public int GetImpactParam(MonsterSkin.ImpactParams param, int weaponType, int viewID)
        {
            WeaponParams weaponParams = WeaponsManager.Link.Guns[weaponType].Params[viewID];
            switch (param)
            {
                case MonsterSkin.ImpactParams.Damage:
                    return weaponParams.ImpactOnDamage;
                case MonsterSkin.ImpactParams.MaxHealth:
                    return weaponParams.ImpactOnMaxHealth;
                case MonsterSkin.ImpactParams.Speed:
                    return weaponParams.ImpactOnSpeed;
            }

            return 0;
        }

        public WeaponsManager.eType GetWeaponType()
        {
            return _type;
        }

        public int GetWeaponViewID()
        {
            return _viewID;
        }

        public void HideWeapon()
        {
            SetVisible(false);
        }

        private void SetVisible(bool isVisible)
        {
            Renderer weaponRenderer = GetComponent<Renderer>();
            if (weaponRenderer != null)
            {
                weaponRenderer.enabled = isVisible;
            }
        }
    }
}
