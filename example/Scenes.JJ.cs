using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static GameObject BuildJJ(Transform prefabs)
        {
            return Make(prefabs, "JJ");
        }
    }
}
