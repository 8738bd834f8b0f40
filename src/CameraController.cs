/*
 * Keeps the camera above the tagged Player and casts a ray from the main camera toward the player
 * every rayFreq seconds. When the ray hits an object tagged TransperentObstacle, that object gets
 * the transparent material. The last swapped object gets the main material back once the ray hits
 * something else or nothing. lastHitObject holds the one object currently swapped.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    private Transform trsPlayerTarget;
    private Transform trsCamera;

    public float cameraDistance;
    
    const float rayFreq = 0.1f;
    float rayTimer;

    public Material[] MainMaterial = new Material[2];
    enum materialType {Main, Transperent}
    GameObject lastHitObject;

    void Start()
    {
        trsPlayerTarget = GameObject.FindWithTag("Player").transform;
        trsCamera = gameObject.transform;
    }

    void LateUpdate()
    {
        if (trsPlayerTarget == null)
        {
            return;
        }

        // Only x and z follow the player, z shifted by cameraDistance; the camera keeps its own
        // height.
        Vector3 newpos = new Vector3(trsPlayerTarget.position.x, trsCamera.position.y, trsPlayerTarget.position.z + cameraDistance);

        trsCamera.position = newpos;

        //действия с препяттсвиями
        if (MainMaterial.Length > 0)
        {

            // The ray runs at most once per 0.1 s rather than every frame; the timer is reset
            // after each cast.
            rayTimer -= Time.deltaTime;
            if (rayTimer <= 0)
            {
                rayTimer = rayFreq;


                Vector3 vect = Helper.GenerateDirectionFromPosition(Camera.main.transform.position,  trsPlayerTarget.position);

                RaycastHit hit;
                if (Physics.Raycast(Camera.main.transform.position, vect, out hit))
                {
                    //все препятствия с прозрачностью ставим на стандартный материал
                    ResetLastHitObjectMaterial(hit.collider.gameObject);

                    //если объект перед камерой - препятствие с прозрачностью, то
                    if ((hit.collider.tag == "TransperentObstacle") && (hit.collider.gameObject != lastHitObject))
                    {
                        Debug.Log("Hide obstacle");

                        lastHitObject = hit.collider.gameObject;

                        //меняем материал препятствия
                        MeshRenderer mrdr = lastHitObject.GetComponent<MeshRenderer>();
                        // The whole materials array becomes one transparent material. The reset
                        // puts back MainMaterial's Main entry, not the object's former materials.
                        mrdr.materials = new Material[] { MainMaterial[(int)materialType.Transperent] };
                    }
                }
                else
                {
                    ResetLastHitObjectMaterial(null);
                }
            }
        }
    }

    void ResetLastHitObjectMaterial(GameObject actualHit)
    {
        if (lastHitObject == null) return;
        // While the ray still hits the same object, it stays transparent.
        if (actualHit == lastHitObject)  return;        
        else
        {
            MeshRenderer mrdr = lastHitObject.GetComponent<MeshRenderer>();
            mrdr.materials = new Material[] { MainMaterial[(int)materialType.Main] };

            lastHitObject = null;
        }
    }
}
