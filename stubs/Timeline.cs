// Stand-in for UnityEngine.Playables and UnityEngine.Timeline, with the director as the engine plays
// it: Play builds the graph from each track's clips and starts it; each frame the director hands every
// track's mixer the weights of its clips, from their start and duration, and the track's bound object.
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Playables
{
    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(string id, out bool idValid);
    }

    public struct ExposedReference<T> where T : Object
    {
        public string exposedName;

        public T Resolve(IExposedPropertyTable resolver)
        {
            bool idValid;
            return resolver == null ? null : resolver.GetReferenceValue(exposedName, out idValid) as T;
        }
    }

    public struct FrameData { }

    public class PlayableGraph
    {
        internal PlayableDirector director;
        internal List<Playable> playables = new List<Playable>();

        public IExposedPropertyTable GetResolver() { return director; }
    }

    public class Playable
    {
        internal PlayableBehaviour behaviour;
        internal List<Playable> inputs = new List<Playable>();
        internal List<float> weights = new List<float>();

        public int GetInputCount() { return inputs.Count; }

        public Playable GetInput(int inputIndex) { return inputs[inputIndex]; }

        public float GetInputWeight(int inputIndex) { return weights[inputIndex]; }
    }

    public class ScriptPlayable<T> : Playable where T : PlayableBehaviour, new()
    {
        /// <summary>
        /// The behaviour is a copy of the template.
        /// </summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template)
        {
            var playable = new ScriptPlayable<T> { behaviour = template != null ? template.Clone() : new T() };
            graph.playables.Add(playable);
            return playable;
        }

        /// <summary>
        /// The input count is ignored here, unlike Unity, which creates the playable with that many
        /// inputs; here Play adds one input per clip afterwards.
        /// </summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount) { return Create(graph, null); }

        public T GetBehaviour() { return (T)behaviour; }
    }

    public class PlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable) { }

        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }

        internal PlayableBehaviour Clone() { return (PlayableBehaviour)MemberwiseClone(); }
    }

    public abstract class PlayableAsset
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public class PlayableDirector : MonoBehaviour, IExposedPropertyTable
    {
        public Timeline.TimelineAsset playableAsset;
        public double time;
        Dictionary<string, Object> references = new Dictionary<string, Object>();
        Dictionary<Timeline.TrackAsset, Object> bindings = new Dictionary<Timeline.TrackAsset, Object>();
        Dictionary<Timeline.TrackAsset, Playable> mixers = new Dictionary<Timeline.TrackAsset, Playable>();

        public void SetReferenceValue(string id, Object value) { references[id] = value; }

        public Object GetReferenceValue(string id, out bool idValid)
        {
            Object value;
            idValid = references.TryGetValue(id, out value);
            return value;
        }

        public void SetGenericBinding(Timeline.TrackAsset key, Object value) { bindings[key] = value; }

        public void Play()
        {
            var graph = new PlayableGraph { director = this };
            mixers.Clear();
            foreach (Timeline.TrackAsset track in playableAsset.GetOutputTracks())
            {
                Playable mixer = mixers[track] = track.CreateTrackMixer(graph, gameObject, track.clips.Count);
                foreach (Timeline.TimelineClip clip in track.clips)
                {
                    mixer.inputs.Add(clip.asset.CreatePlayable(graph, gameObject));
                    mixer.weights.Add(0);
                }
            }
            foreach (Playable playable in graph.playables)
                playable.behaviour.OnGraphStart(playable);
            time = 0;
        }

        void Update()
        {
            foreach (var pair in mixers)
            {
                for (int i = 0; i < pair.Key.clips.Count; i++)
                    pair.Value.weights[i] = time >= pair.Key.clips[i].start && time < pair.Key.clips[i].start + pair.Key.clips[i].duration ? 1 : 0;
                Object bound;
                bindings.TryGetValue(pair.Key, out bound);
                pair.Value.behaviour.ProcessFrame(pair.Value, new FrameData(), bound);
            }
            // Time advances on every Update, whether or not Play was called, and runs past the
            // timeline's end; a Unity director advances only while playing.
            time += Time.deltaTime;
        }
    }
}

namespace UnityEngine.Timeline
{
    public enum ClipCaps { None = 0 }

    /// <summary>
    /// The editor's hints for a track: the clips it takes and the object it is bound to.
    /// </summary>
    public class TrackClipTypeAttribute : System.Attribute
    {
        public TrackClipTypeAttribute(System.Type clipClass) { }
    }

    public class TrackBindingTypeAttribute : System.Attribute
    {
        public TrackBindingTypeAttribute(System.Type type) { }
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    public class TimelineClip
    {
        public double start;
        public double duration = 5;
        public string displayName;
        public PlayableAsset asset;
    }

    public abstract class TrackAsset
    {
        internal List<TimelineClip> clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() { return clips; }

        public TimelineClip CreateClip<T>() where T : PlayableAsset, new()
        {
            var clip = new TimelineClip { asset = new T(), displayName = typeof(T).Name };
            clips.Add(clip);
            return clip;
        }

        /// <summary>
        /// Abstract here, unlike Unity, where the default builds a plain playable with inputCount
        /// inputs.
        /// </summary>
        public abstract Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount);
    }

    public class TimelineAsset
    {
        List<TrackAsset> tracks = new List<TrackAsset>();

        public T CreateTrack<T>() where T : TrackAsset, new()
        {
            var track = new T();
            tracks.Add(track);
            return track;
        }

        public IEnumerable<TrackAsset> GetOutputTracks() { return tracks; }
    }
}
