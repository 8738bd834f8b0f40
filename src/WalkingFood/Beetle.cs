using UnityEngine;

namespace WalkingFood
{
    /// <summary>
    /// Walking food on objects tagged "Beetle"; killed, it drops as monster remains.
    /// </summary>
    public class Beetle : MonoBehaviour
    {
        public void OnDeath()
        {
            FoodManager.Link.SpawnMonsterRemains(transform.position, 0);
            gameObject.SetActive(false);
        }
    }
}
