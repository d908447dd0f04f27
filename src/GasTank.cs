/*
 * Spinning fuel pickup. On the first player contact it raises OnGasTankCollected and flies into
 * the object tagged EnergyBar, shrinking on the way. It then spawns a particle effect there and
 * deactivates. It also deactivates once the main camera is 20 units past it. On disable it moves
 * back under the energy pool's object.
 */
using UnityEngine;
using System.Collections;

public class GasTank : MonoBehaviour
{
    public delegate void DefaultAction();
    public static event DefaultAction OnGasTankCollected;

    private const float screenDistance = 20f;
    private GameObject player;
    private bool isCollected;

    [SerializeField]
    private GameObject EnergyPop;

    private void OnEnable()
    {
        // Resets state for reuse, since the collection animation shrinks the scale toward zero.
        isCollected = false;
        transform.localScale = Vector3.one * 0.75f;
    }

    private void OnDisable()
    {
        // Invoke with zero delay defers the reparent until after the current deactivation, instead
        // of doing it inside OnDisable.
        Invoke("ReturnToPool", 0.0f);
    }

    private void ReturnToPool()
    {
        transform.parent = ObjectPools.CurrentObjectPool.EnergyPool.gameObject.transform;
    }

    private void Update()
    {
        // Turns 180 degrees per second about y, half a turn each second.
        transform.Rotate(0f, Time.deltaTime * 180f, 0f);

        if (Camera.main.transform.position.z > transform.position.z + screenDistance)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isCollected)
        {
            isCollected = true;
            StartCoroutine(TransitionToEnergyBar());
            if (OnGasTankCollected != null)
            {
                OnGasTankCollected();
            }
        }
    }

    private IEnumerator TransitionToEnergyBar()
    {
        GameObject energyBar = GameObject.FindGameObjectWithTag("EnergyBar");

        if (energyBar == null)
        {
            yield break;
        }

        // Reparenting keeps the world position, so the local position becomes the offset from the
        // bar, which the loop drives to zero.
        transform.parent = energyBar.transform;

        Vector3 localScale = transform.localScale;
        Vector3 localPosition = transform.localPosition;
        Vector3 direction = localPosition - Vector3.zero;

        // Each frame removes 10 × deltaTime of the remaining offset and shrinks the scale by 5 ×
        // deltaTime of itself. The loop ends once the squared distance is under 0.05, roughly 0.22
        // units.
        while (direction.sqrMagnitude > 0.05f)
        {
            localScale += (Vector3.zero - localScale) * Time.deltaTime * 5f;
            transform.localScale = localScale;
            localPosition -= direction * Time.deltaTime * 10f;
            direction = localPosition - Vector3.zero;
            transform.localPosition = localPosition;
            yield return null;
        }

        transform.localPosition = Vector3.zero;

        GameObject clone = Instantiate(EnergyPop, transform.position, transform.rotation);
        clone.transform.parent = energyBar.transform;
        // The effect is parented to the bar so it follows it, and it is rotated -90 degrees about
        // x.
        clone.transform.rotation = Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f));

        gameObject.SetActive(false);
    }
}
