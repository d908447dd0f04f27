/*
 * Each frame, aims an indicator from its parent toward the point under the pointer and stretches
 * Body to match the distance.
 */
using UnityEngine;

public class ShotIndicator : MonoBehaviour
{
  [SerializeField]
  GameObject Body;
  LayerMask touchMask = 4096;

  void Update()
  {
    RaycastHit hit;
    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    if (Physics.Raycast(ray, out hit, 200f, touchMask, QueryTriggerInteraction.Collide))
    {
      Vector3 hitPoint = hit.point;
      Vector3 targetPosition = hitPoint - transform.parent.position;
      transform.position = transform.parent.position + (targetPosition.normalized * 1.2f);
      transform.rotation = Quaternion.LookRotation(-targetPosition, Vector3.up);

      // Example: a hit 2 units away gives 2*10-12 = 8; at 1.2 units or closer the scale clamps to
      // 0.
      float zScale = Mathf.Clamp(Mathf.Abs(targetPosition.magnitude * 10f) - 12f, 0f, 200f);
      Vector3 bodyScale = Vector3.one;
      bodyScale.z = zScale;
      Body.transform.localScale = bodyScale;
    }
  }

}
