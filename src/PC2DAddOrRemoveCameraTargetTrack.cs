using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using System;

[Serializable]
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
