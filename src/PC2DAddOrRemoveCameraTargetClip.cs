/*
 * Timeline clip asset for adding or removing a camera target. Each CreatePlayable builds a
 * playable from the serialized template, passes this asset's clip reference to the behaviour, and
 * resolves the exposed target Transform against the graph's scene bindings.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using System;

[Serializable]
public class PC2DAddOrRemoveCameraTargetClip : PlayableAsset, ITimelineClipAsset
{       
    public ExposedReference<Transform> cameraTarget;        
    public PC2DAddOrRemoveCameraTargetBehaviour template = new PC2DAddOrRemoveCameraTargetBehaviour();
           
    public TimelineClip ClipReference { get; set; }
    public ClipCaps clipCaps
    {
        get { return ClipCaps.None; }
    }

    public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
    {           
        var playable = ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>.Create(graph, template);
        PC2DAddOrRemoveCameraTargetBehaviour behaviour = playable.GetBehaviour();
        // ClipReference must already be set on this asset, because the behaviour's OnGraphStart
        // dereferences it to rename the clip.
        behaviour.ClipReference = ClipReference;                      
        
        behaviour.cameraTarget = cameraTarget.Resolve(graph.GetResolver());           

        return playable;
    }
}
