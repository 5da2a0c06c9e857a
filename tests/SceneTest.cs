using System;
using System.IO;
using Billing;
using PelsaDex.JumpyTetris;
using UnityEngine;
using Xunit;

// The engine stand-in is one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test gets the scene as play/ builds it, and reads what the stand-ins log.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        protected readonly Scene scene = Scene.Build();
        readonly StringWriter log = new StringWriter();
        readonly TextWriter standardError = Console.Error;

        protected SceneTest()
        {
            Console.SetError(log);
        }

        public void Dispose()
        {
            Console.SetError(standardError);
            Store.paid = false;
        }

        protected Character character { get { return scene.character; } }
        protected PuzzleTile brick { get { return scene.inputControl.swipeListener as PuzzleTile; } }

        /// <summary>
        /// The lines logged since the last call.
        /// </summary>
        protected string Log()
        {
            string text = log.ToString();
            log.GetStringBuilder().Clear();
            return text;
        }

        protected void Play(float seconds)
        {
            scene.Command("play");
            Host.Run(seconds);
        }

        protected void Place(Transform transform, float x, float y)
        {
            transform.position = new Vector3(x, y, transform.position.z);
        }

        /// <summary>
        /// Lifts the character to a height, then drops it into the lava.
        /// </summary>
        protected void ClimbAndDie(float height)
        {
            Place(character.transform, 0, 0.3f + height);
            Host.Step();
            Place(character.transform, -3.2f, -1.2f);
            Host.Step();
        }

        protected bool ScreenIn(string screen)
        {
            return scene.canvasAnimator.GetBool(screen + "_in");
        }
    }
}
