using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static GameObject BuildLC12(Transform prefabs)
        {
            return Make(prefabs, "LC12");
        }
    }
}
