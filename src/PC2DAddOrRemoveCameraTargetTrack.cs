using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using System;
using Com.LuisPedroFonseca.ProCamera2D;

[Serializable]
[TrackClipType(typeof(PC2DAddOrRemoveCameraTargetClip))]
[TrackBindingType(typeof(ProCamera2D))]
public class PC2DAddOrRemoveCameraTargetTrack : TrackAsset
{
    /// <summary>
    /// Runs before the clips' CreatePlayable, so each clip hands its TimelineClip to its behaviour.
    /// </summary>
    public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
    {
        foreach (TimelineClip clip in GetClips())
        {
            ((PC2DAddOrRemoveCameraTargetClip)clip.asset).ClipReference = clip;
        }

        return ScriptPlayable<PC2DAddOrRemoveCameraTargetMixerBehaviour>.Create(graph, inputCount);
    }
}
