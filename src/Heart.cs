/*
 * Hearts form a trail behind the rider. Each heart, when enabled, takes a sequence number from a
 * shared static count, floats up with a sideways wobble for one sine period, then follows the
 * object currently tagged HeartTail, passing that tag on to its own tail so the next heart follows
 * it. Every fifth heart below 30 starts a new row while the earlier hearts rise, heart 30 merges
 * the trail into heart 0, and later hearts vanish. On game over, the remaining hearts fly in order
 * to a UI destination and report a value through OnTransitionOut.
 */
using UnityEngine;
using System.Collections;

public class Heart : MonoBehaviour
{
    public delegate void DefaultAction();
    public static DefaultAction OnMerge;
    public static DefaultAction OnShiftUp = null;
    public delegate void TransitionOutAction(int heartValue);
    public static TransitionOutAction OnTransitionOut;

    /// <summary>
    /// The heart number at which the merge happens; numbers below it build rows, and numbers above
    /// it disappear after floating.
    /// </summary>
    const int MergeLargeHeart = 30;

    /// <summary>
    /// This heart's own tail object; whoever holds the HeartTail tag is the target the next new
    /// heart will follow.
    /// </summary>
    [SerializeField]
    private GameObject NewHeartTail;

    /// <summary>
    /// Counts the hearts initialized since the last reset, including ones since disabled, because
    /// it is never decremented.
    /// </summary>
    private static int HeartCount;
    private int heartNumber;
    /// <summary>
    /// The tail object this heart follows; for heart 0 this is the original tail in the scene,
    /// which the shift and merge steps re-tag.
    /// </summary>
    private GameObject heartTail;
    private Vector3 position;
    private float timer;
    private float zPosition;
    private float TwoPi;
    private Transform destination;
    /// <summary>
    /// A world-space height: FollowTail forces the target's y to this value, so each row sits at
    /// its own height.
    /// </summary>
    private float yOffset;

    private bool isTransitioningOut;
    private bool isAboutToDisappear;
    private bool isMerged;

    public static int TotalHearts
    {
        get { return HeartCount; }
    }

    private void OnEnable()
    {
        OnShiftUp += ShiftUp;
        OnMerge += Merge;
        StartGame.OnTransitionIn += ResetHeartCount;
        UserInterfaceCamera.OnActivateGameOverScreen += OnGameOver;

        // Initialize runs on every enable, so a heart reused from the pool gets a fresh number and
        // a new target.
        Initialize();
    }

    private void OnDisable()
    {
        OnShiftUp -= ShiftUp;
        OnMerge -= Merge;
        StartGame.OnTransitionIn -= ResetHeartCount;
        UserInterfaceCamera.OnActivateGameOverScreen -= OnGameOver;
    }

    private void ResetHeartCount()
    {
        HeartCount = 0;
    }

    private void Initialize()
    {
        heartNumber = HeartCount;
        HeartCount++;
        timer = 0;
        position = transform.position;
        zPosition = position.z;
        TwoPi = Mathf.PI * 2;
        yOffset = 1.0f;
        isMerged = false;
        isAboutToDisappear = false;

        // Up to the merge, each heart takes the tag from the current tail and hands it to its own
        // tail. After the merge, a heart only follows whatever holds the tag.
        if (heartNumber <= MergeLargeHeart)
        {
            heartTail = GameObject.FindGameObjectWithTag("HeartTail");
            heartTail.tag = "Untagged";
            NewHeartTail.tag = "HeartTail";

            destination = heartTail.transform;
        }
        else
        {
            heartTail = GameObject.FindGameObjectWithTag("HeartTail");
            destination = heartTail.transform;
        }

        // Clears coroutines left over from the last time this pooled heart was active.
        StopAllCoroutines();
    }

    private void Update()
    {
        if (isTransitioningOut)
        {
            return;
        }

        // The first phase lasts until the timer reaches 2π; after that the heart follows its
        // target.
        if (timer < TwoPi)
        {
            FloatUp();
        }
        else
        {
            FollowTail();
        }

        transform.position = position;
    }

    private void FloatUp()
    {
        // At 6 radians per second, the float lasts about 1.05 s and rises about 0.42 units, with a
        // 0.4 unit sideways wobble.
        timer += Time.deltaTime * 6;
        position.y += Time.deltaTime * 0.4f;
        position.z = zPosition + Mathf.Sin(timer) * 0.4f;

        if (timer >= TwoPi)
        {
            timer = TwoPi;
            // Heart 30 removes its own tail's tag before merging, so the merge step can re-tag the
            // original tail as the only target.
            if (heartNumber == MergeLargeHeart)
            {
                if (OnMerge != null)
                {
                    NewHeartTail.tag = "Untagged";
                    OnMerge();
                }
            }
            else if (heartNumber < MergeLargeHeart && heartNumber % 5 == 0 && heartNumber != 0)
            {
                // For hearts 5, 10, 15, 20 and 25, heart 0's handler re-tags the original tail
                // during the event. ResetHeartTail must come after it so this heart can find that
                // tail and start a new row at the lowest height.
                if (OnShiftUp != null)
                {
                    OnShiftUp();
                    ResetHeartTail();
                }
            }
            else if (heartNumber > MergeLargeHeart)
            {
                // Hearts past the merge float up, trail briefly and vanish after 3 seconds.
                StartCoroutine(SetInActive());
            }
        }
    }

    private void FollowTail()
    {
        timer += Time.deltaTime * 4;
        // The target keeps the tail's x and z but uses this heart's own row height.
        Vector3 calc = destination.position;
        calc.y = yOffset;
        Vector3 toDestination = (calc - position);
        // Beyond 1 unit the step is normalised, giving 12 units per second; closer in, the raw
        // offset is used, so the heart eases in.
        if (toDestination.sqrMagnitude > 1)
        {
            toDestination.Normalize();
        }
        position += toDestination * Time.deltaTime * 12;
        position.y += Mathf.Sin(timer) * 0.02f;

        // Turns toward the tail's facing at up to 80 degrees per second.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, heartTail.transform.rotation, Time.deltaTime * 80);
    }

    private void ShiftUp()
    {
        // Heart 0 gives the original tail back the tag so the shifting heart can find it.
        if (heartNumber == 0)
        {
            heartTail.tag = "HeartTail";
        }
        // Every heart except the newest one rises one unit, e.g. hearts 0 to 4 when heart 5
        // triggers.
        if (heartNumber < HeartCount - 1)
        {
            StartCoroutine(IncreaseHeight(1.0f));
        }
    }

    private void Merge()
    {
        // Heart 0 becomes the merged heart: it carries the score display, returns to height 1 and
        // grows to twice its size.
        if (heartNumber == 0)
        {
            isMerged = true;

            heartTail.tag = "HeartTail";
            // Moves the original tail back 1.5 units along its parent's z axis.
            heartTail.transform.localPosition += Vector3.forward * -1.5f;

            ScoreDisplay.Instance.transform.parent = transform;
            ScoreDisplay.Instance.transform.localPosition = new Vector3(0, 0, 0.25f);
            ScoreDisplay.Instance.transform.localEulerAngles = new Vector3(0, 180, 0);
            ScoreDisplay.Instance.transform.localScale = Vector3.one * 0.05f;

            // The increase is relative, so adding 1 minus yOffset lands on 1; from a yOffset of 3,
            // the change is -2.
            StartCoroutine(IncreaseHeight(1.0f - yOffset));
            StartCoroutine(ScaleUp());
        }
        else
        {
            // Every other heart, including heart 30, goes back to height 1, retargets and
            // disappears after 3 seconds.
            StartCoroutine(MergeHeart());
            StartCoroutine(IncreaseHeight(1.0f - yOffset));
        }
    }

    private IEnumerator IncreaseHeight(float heightIncrease)
    {
        float newYOffset = yOffset + heightIncrease;
        float yDifference = newYOffset - yOffset;

        // Each frame covers 2·dt of the remaining gap, about 2.3 s for a 1 unit change, then snaps
        // once within 0.01.
        while (Mathf.Abs(yDifference) > 0.01f)
        {
            yOffset += yDifference * Time.deltaTime * 2;
            yDifference = newYOffset - yOffset;
            yield return null;
        }

        yOffset = newYOffset;
    }

    private IEnumerator MergeHeart()
    {
        // Waiting one frame ensures heart 0's merge handler has re-tagged the original tail,
        // whatever the order in which the handlers run.
        yield return null;
        heartTail = GameObject.FindGameObjectWithTag("HeartTail");
        destination = heartTail.transform;
        StartCoroutine(SetInActive());
    }

    private IEnumerator ScaleUp()
    {
        Vector3 localScale = transform.localScale;
        Vector3 destinationScale = Vector3.one * 2;
        Vector3 difference = destinationScale - localScale;

        while (difference.sqrMagnitude > 0.01f)
        {
            // Eases toward a scale of 2 by 4·dt of the remaining gap each frame, snapping at the
            // end.
            localScale += difference * Time.deltaTime * 4;
            transform.localScale = localScale;
            difference = destinationScale - localScale;
            yield return null;
        }
        localScale = destinationScale;
        transform.localScale = localScale;
    }

    private IEnumerator SetInActive()
    {
        // The flag tells the game-over handler to hide this heart at once instead of flying it
        // out.
        isAboutToDisappear = true;
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }

    private void ResetHeartTail()
    {
        // Removing the tag from its own tail first keeps the search from finding this heart's own
        // tail again.
        NewHeartTail.tag = "Untagged";
        heartTail = GameObject.FindGameObjectWithTag("HeartTail");
        heartTail.tag = "Untagged";
        NewHeartTail.tag = "HeartTail";
        destination = heartTail.transform;
    }

    private void OnGameOver()
    {
        // Stops any pending fade, height or scale routines before the flight out.
        StopAllCoroutines();

        if (isAboutToDisappear)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.layer = 5; //set to UI so the camera can look at it
            // Targeting itself stops the heart from following any tail.
            destination = transform;
            StartCoroutine(TransitionToTotalHearts());
        }
    }

    private IEnumerator TransitionToTotalHearts()
    {
        yield return new WaitForSeconds(1);
        // Hearts leave one after another: heart 4 starts after 1 + 4 × 0.25 = 2 seconds.
        yield return new WaitForSeconds(heartNumber * 0.25f);
        isTransitioningOut = true;
        transform.parent = GameObject.FindGameObjectWithTag("GameOverHeartDestination").transform;
        Vector3 difference = Vector3.zero - transform.localPosition;

        Vector3 localEulerAngles = transform.localEulerAngles;
        // The angles are wrapped into the range -180 to 180, so easing toward zero takes the short
        // way round.
        if (localEulerAngles.x > 180)
        {
            localEulerAngles.x -= 360;
        }
        if (localEulerAngles.y > 180)
        {
            localEulerAngles.y -= 360;
        }
        if (localEulerAngles.z > 180)
        {
            localEulerAngles.z -= 360;
        }

        // Moves 3·dt of the remaining offset each frame and stops once within about 0.77 units,
        // where the squared distance is 0.6.
        while (difference.sqrMagnitude > 0.6f)
        {
            transform.localPosition += difference * Time.deltaTime * 3.0f;

            localEulerAngles += (Vector3.zero - localEulerAngles) * Time.deltaTime * 5;
            transform.localEulerAngles = localEulerAngles;

            difference = Vector3.zero - transform.localPosition;

            yield return null;
        }

        if (OnTransitionOut != null)
        {
            // The merged heart reports the whole score; every other heart counts as 1.
            if (isMerged)
            {
                OnTransitionOut(CurrentScore.Instance.Score);
            }
            else
            {
                OnTransitionOut(1);
            }
        }
        gameObject.SetActive(false);

    }

    private void OnDestroy()
    {
        // Resets the shared count so a fresh scene numbers hearts from 0 again.
        HeartCount = 0;
    }
}
