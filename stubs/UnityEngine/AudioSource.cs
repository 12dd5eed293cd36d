// Stand-in for UnityEngine.AudioSource: a sound on an object; there is no sound here, so playing it does nothing.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public void Play() { }
    }
}
