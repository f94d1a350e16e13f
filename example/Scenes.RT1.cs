using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static GameObject BuildRT1(Transform prefabs)
        {
            return Make(prefabs, "RT1");
        }
    }
}
