// Stand-in for Unity's UnityEngine.Audio and UnityEngine.Rendering: the code only names them in using lines.

namespace UnityEngine.Audio
{
    internal static class Placeholder
    {
    }
}

namespace UnityEngine.Rendering
{
    internal static class Placeholder
    {
    }
}
