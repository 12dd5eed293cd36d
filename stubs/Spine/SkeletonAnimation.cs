// Stand-in for Spine's SkeletonAnimation: a skeleton whose animation state the frame loop advances; nothing is drawn.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public Spine.AnimationState state = new Spine.AnimationState();

    /// <summary>Back to the set-up pose: no track plays; the state and its handlers stay.</summary>
    public void Reset() { state.ClearTracks(); }

    private void Update() { state.Update(Time.deltaTime); }
}
