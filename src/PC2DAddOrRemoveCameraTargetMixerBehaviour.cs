/*
 * Carries out the ProCamera2D target track. Each frame the mixer walks the track's clip inputs,
 * and each clip that has weight, has a target and has not yet acted adds or removes that target on
 * the bound camera exactly once.
 */
using UnityEngine;
using UnityEngine.Playables;
using System;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;

[Serializable]
public class PC2DAddOrRemoveCameraTargetMixerBehaviour : PlayableBehaviour
{
    /// <summary>
    /// Lives as long as the mixer, so a clip that stays weighted over many frames acts only on the
    /// first.
    /// </summary>
    List<PC2DAddOrRemoveCameraTargetBehaviour> doneClips = new List<PC2DAddOrRemoveCameraTargetBehaviour>();

    /// <summary>
    /// playerData is the ProCamera2D that the track is bound to. Each clip acts once, on its first
    /// frame with weight.
    /// </summary>
    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        // An unbound track, or one bound to something else, does nothing.
        ProCamera2D proCamera2D = playerData as ProCamera2D;
        if (proCamera2D == null)
            return;

        for (int i = 0; i < playable.GetInputCount(); i++)
        {
            var clip = ((ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>)playable.GetInput(i)).GetBehaviour();
            if (playable.GetInputWeight(i) <= 0 || clip.cameraTarget == null || doneClips.Contains(clip))
                continue;

            if (clip.action == PC2DAddOrRemoveCameraTarget.Add)
                proCamera2D.AddCameraTarget(clip.cameraTarget);
            else
                proCamera2D.RemoveCameraTarget(clip.cameraTarget);
            doneClips.Add(clip);
        }
    }
}
