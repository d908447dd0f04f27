/*
 * A PlayerRampage that cycles through mesh frames while moving and shows the first frame when
 * standing still. A crash attack plays a scream at a random pitch and nudges the yaw randomly.
 */
using UnityEngine;

public class GrumpyGoat : PlayerRampage
{
    [SerializeField]
    private float FrameDuration = 0.1f;
    [SerializeField]
    private Mesh[] AnimationFrames;

    [SerializeField]
    private AudioClip GoatScream;

    private float timer;
    private int frame;

    private MeshFilter myMeshFilter;

    protected override void Awake()
    {
        base.Awake();
        myMeshFilter = GetComponent<MeshFilter>();
        // frame is 0 at this point, so AnimationFrames needs at least one entry.
        myMeshFilter.mesh = AnimationFrames[frame];
    }

    protected override void StandStill()
    {
        base.StandStill();
        myMeshFilter.mesh = AnimationFrames[0];
    }

    protected override void OnCrashAttack()
    {
        base.OnCrashAttack();

        AudioManager.Instance.PlayAudioClip(GoatScream, Random.Range(0.9f, 1.3f), 0.5f);
        // rotation comes from the base class; each crash adds a random yaw between -15 and 15
        // degrees.
        rotation.y += Random.Range(-15f, 15f);
    }

    protected override void Update()
    {
        base.Update();

        if (isStandStill)
        {
            return;
        }

        timer += Time.deltaTime;
        // The timer resets to zero instead of subtracting, so leftover time is dropped; at 60 fps
        // with the default 0.1, a frame lasts about 7 updates.
        if (timer > FrameDuration)
        {
            myMeshFilter.mesh = AnimationFrames[frame];
            timer = 0;
            frame++;
            if (frame >= AnimationFrames.Length)
            {
                frame = 0;
            }
            myMeshFilter.mesh = AnimationFrames[frame];
        }
    }
}
