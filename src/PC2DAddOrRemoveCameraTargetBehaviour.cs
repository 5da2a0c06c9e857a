/*
 * Runtime behaviour for a timeline clip that adds or removes a ProCamera2D camera target; it holds
 * the target and the action, and when the graph starts it renames its clip to match the action.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using System;
using Com.LuisPedroFonseca.ProCamera2D;

[Serializable]
public class PC2DAddOrRemoveCameraTargetBehaviour : PlayableBehaviour
{
    public Transform cameraTarget;
    public PC2DAddOrRemoveCameraTarget action;

    public TimelineClip ClipReference { get; set; }
    /// <summary>
    /// Timeline stores the clip start as a double, which is cast to float here.
    /// </summary>
    public float ClipStartTime { get { return (float)ClipReference.start; } }

    public override void OnGraphStart(Playable playable)
    {            
        ClipReference.displayName = action == PC2DAddOrRemoveCameraTarget.Add ? "Add Camera Target" : "Remove Camera Target";

        base.OnGraphStart(playable);
    }
}
