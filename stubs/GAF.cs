// Stand-in for the GAF plug-in's GAF.Core.GAFBakedMovieClip, a baked Flash animation clip: its frame number goes up by one each frame.
using UnityEngine;

namespace GAF.Core
{
    public class GAFBakedMovieClip : MonoBehaviour
    {
        public uint currentFrameNumber { get; private set; } = 1;

        void Update() { currentFrameNumber++; }
    }
}
