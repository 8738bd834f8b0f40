using UnityEngine;

namespace WalkingFood
{
    /// <summary>
    /// Walking food on objects tagged "Slider"; killed, it drops as monster remains.
    /// </summary>
    public class Slider : MonoBehaviour
    {
        public void OnDeath()
        {
            FoodManager.Link.SpawnMonsterRemains(transform.position, 0);
            gameObject.SetActive(false);
        }
    }
}
