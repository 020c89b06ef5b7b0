// Stand-in for SmoothMoves, the bone animation plug-in. It is not the plug-in's code: a BoneAnimation
// here only keeps whether a clip is playing. Its user triggers come from the animation art, which is
// not here, so a placeholder animation has none and never calls the registered delegates.
using UnityEngine;

namespace SmoothMoves
{
    /// <summary>
    /// What a user trigger of an animation reports; tag names the trigger.
    /// </summary>
    public class UserTriggerEvent
    {
        public string tag;
    }

    public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

    public class BoneAnimation : MonoBehaviour
    {
        private UserTriggerDelegate userTriggers;
        private string playingClip;

        public void RegisterUserTriggerDelegate(UserTriggerDelegate callback)
        {
            userTriggers += callback;
        }

        public void Play(int clipIndex)
        {
            playingClip = "#" + clipIndex;
        }

        public void Play(string clipName)
        {
            playingClip = clipName;
        }

        public void Stop()
        {
            playingClip = null;
        }
    }
}
