// Stand-in for Spine's SkeletonAnimation: a skeleton whose animation state the frame loop advances; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public Spine.AnimationState state = new Spine.AnimationState();

    /// <summary>The events keyed in this skeleton's animations, as its skeleton data would hold them (the view gives them).</summary>
    public List<Spine.EventKey> events = new List<Spine.EventKey>();

    /// <summary>Back to the set-up pose: no track plays; the state and its handlers stay.</summary>
    public void Reset() { state.ClearTracks(); }

    private void Update()
    {
        state.Keys = events;
        state.Update(Time.deltaTime);
    }
}
