// Stand-in for Unity's LayerMask: the built-in layer names.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        /// <summary>
        /// Only the built-in names resolve here; Unity also finds layers named in the project's
        /// settings.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < builtIn.Length; i++)
                if (builtIn[i] != null && builtIn[i] == layerName) return i;
            return -1;
        }
    }
}
