/*
 * A flip-book animation that shows one frame object at a time and moves to the next every
 * FrameDuration seconds, wrapping back to the first.
 */
using UnityEngine;

public class ModelAnimation : MonoBehaviour
{
    [SerializeField]
    private float FrameDuration = 0.1f;
    [SerializeField]
    private GameObject[] AnimationFrames;

    private float timer;
    private int frame;

    private void Awake()
    {
        // Only the first frame is switched on here; the other frames are left as set in the scene.
        AnimationFrames[frame].SetActive(true);
    }

    private void Update()
    {
        timer += Time.deltaTime;
        // The timer resets to zero when a frame changes, so any leftover time is dropped.
        if (timer > FrameDuration)
        {
            AnimationFrames[frame].SetActive(false);
            timer = 0;
            frame++;
            if (frame >= AnimationFrames.Length)
            {
                frame = 0;
            }
            AnimationFrames[frame].SetActive(true);
        }
    }
}
