/*
 * In the editor only, copies the inspector values into the player every frame: the three
 * improvement sliders go to its improve params, and the three skin element selections go onto
 * body, fore limbs and hind limbs. A context-menu command fires the worm's Eat trigger and the
 * player's DeathInWorm trigger, then pauses the editor.
 */
using UnityEngine;

public class PlayerDebugger : MonoBehaviour {

    // ACCESSIBLE VIA DEBUG
    public Player player;

    // Variables
    [Range(0,100)]
    public int imprSpeed;

    [Range(0, 100)]
    public int imprDamage;

    [Range(0, 100)]
    public int imprHealth;


    // For animation
    public ActiveMonsterSkinElement ForeLimbs;
    public ActiveMonsterSkinElement Body;
    public ActiveMonsterSkinElement HindLimbs;

    public Animator WormAnim;
    public Animator PlayerAnim;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        // Outside the editor nothing is applied, so in builds the player keeps its own values.
        if (Application.isEditor) {
            player.ImproveParam.SetImproveParam(ImproveParams.ImproveParamTypes.Damage, imprDamage);
            player.ImproveParam.SetImproveParam(ImproveParams.ImproveParamTypes.MaxHealth, imprHealth);
            player.ImproveParam.SetImproveParam(ImproveParams.ImproveParamTypes.Speed, imprSpeed);
            player.Skin.PutOnBody(Body.SkinCategory, Body.SkinType, Body.SkinIndex);
            player.Skin.PutOnForeLimbs(ForeLimbs.SkinCategory, ForeLimbs.SkinType, ForeLimbs.SkinIndex);
            player.Skin.PutOnHindLimbs(HindLimbs.SkinCategory, HindLimbs.SkinType, HindLimbs.SkinIndex);
        }
    }
    [ContextMenu("Play anim")]
    public void PlayerAnimation() {
        WormAnim.SetTrigger("Eat");
        PlayerAnim.speed = 1;
        PlayerAnim.SetTrigger("DeathInWorm");

        UnityEngine.Debug.Break();
    }
}
