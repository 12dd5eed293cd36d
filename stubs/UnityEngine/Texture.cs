// Stand-in for UnityEngine.Texture: art is not shipped, so a texture is a blank placeholder that has only its name.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
