namespace Weapons
{
    // Параметры варианта оружия (удалённые настройки <eType>_Damage, _Cost, _ImpactOn*).
    public class WeaponParams
    {
        public float Damage;
        public int Cost;
        public int ImpactOnMaxHealth;
        public int ImpactOnSpeed;
        public int ImpactOnDamage;
    }
}
